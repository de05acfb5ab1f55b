using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The first mission's walkthrough: hints shown one after another through the HUD's highlight,
/// while the camera's arrow points at the first object of tutorialList that still exists.
/// </summary>
public class Tutorial01Contoller : ITutorialContoller
{
	public List<GameObject> tutorialList = new List<GameObject>();

	public override void Init()
	{
		enabled = true;
	}
}
