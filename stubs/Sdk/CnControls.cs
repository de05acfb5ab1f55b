// Stand-in for the CN Controls input asset (CnControls): virtual axes registered by name and read back.
using System.Collections.Generic;

namespace CnControls;
public class VirtualAxis
{
	public string Name { get; set; }
	public float Value { get; set; }

	public VirtualAxis(string name) { Name = name; }
}

public static class CnInputManager
{
	static readonly Dictionary<string, List<VirtualAxis>> axes = new Dictionary<string, List<VirtualAxis>>();

	public static void RegisterVirtualAxis(VirtualAxis virtualAxis)
	{
		if (virtualAxis == null) return;
		List<VirtualAxis> list;
		if (!axes.TryGetValue(virtualAxis.Name, out list))
		{
			list = new List<VirtualAxis>();
			axes[virtualAxis.Name] = list;
		}
		if (!list.Contains(virtualAxis)) list.Add(virtualAxis);
	}

	public static void UnregisterVirtualAxis(VirtualAxis virtualAxis)
	{
		if (virtualAxis == null) return;
		List<VirtualAxis> list;
		if (axes.TryGetValue(virtualAxis.Name, out list))
		{
			list.Remove(virtualAxis);
			if (list.Count == 0) axes.Remove(virtualAxis.Name);
		}
	}

	internal static void Reset() { axes.Clear(); }

	public static float GetAxis(string axisName)
	{
		List<VirtualAxis> list;
		// An unregistered name gives 0 here, where CnControls falls back to Unity's Input axis of
		// that name.
		if (!axes.TryGetValue(axisName, out list)) return 0f;
		foreach (VirtualAxis axis in list)
			if (axis.Value != 0f) return axis.Value;
		return 0f;
	}
}
