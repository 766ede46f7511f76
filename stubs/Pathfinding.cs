// Stand-in for the Pathfinding namespace of a third-party asset: RandomColor.cs names it and calls nothing in it.
namespace Pathfinding {
	class Unused { }
}
