// Stand-in for the Dordevel audio device (Dordevel.SoundManager): Play and Stop by name, logged.
using UnityEngine;

namespace Dordevel;
public static class SoundManager
{
	public static void Play(string name, bool loop = false, bool oneShot = false)
	{
		Debug.Log("[sound] Play " + name);
	}

	public static void Play(string name, Vector3 position, bool loop = false, bool oneShot = false)
	{
		Debug.Log("[sound] Play " + name);
	}

	public static void Stop(string name)
	{
		Debug.Log("[sound] Stop " + name);
	}
}
