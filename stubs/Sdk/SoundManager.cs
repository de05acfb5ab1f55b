// Stand-in for the Dordevel audio device (Dordevel.SoundManager): Play and Stop by name, logged.
using UnityEngine;

namespace Dordevel;
public static class SoundManager
{
	static readonly System.Collections.Generic.HashSet<string> playing = new System.Collections.Generic.HashSet<string>();

	public static void Play(string name, bool loop = false, bool oneShot = false)
	{
		playing.Add(name);
		Debug.Log("[sound] Play " + name);
	}

	public static void Play(string name, Vector3 position, bool loop, bool oneShot)
	{
		playing.Add(name);
		Debug.Log("[sound] Play " + name);
	}

	public static void Stop(string name)
	{
		if (playing.Remove(name)) Debug.Log("[sound] Stop " + name);
	}
}
