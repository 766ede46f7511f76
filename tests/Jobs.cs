using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Jobs {
	[Fact]
	public void Menu () {
		Host.Start ("Menu");
	}
}
