/*
 * Overrides Button's DoActionUp with an empty body, so that action does nothing here.
 */
using UnityEngine;

public class MovesTelescop : Button {

	protected override void DoActionUp()
    {

    }
  }
