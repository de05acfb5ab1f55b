// Stand-in for UnityEngine.Animation (legacy): nothing is animated.
namespace UnityEngine;
public class Animation : Behaviour
{
	public bool Play() { return true; }

	public void Stop() { }
}
