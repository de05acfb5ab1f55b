// Stand-in for UnityEngine.Animation (legacy): remembers which clip plays; nothing is animated.
using System.Collections.Generic;

namespace UnityEngine;
public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

public class AnimationClip : Object
{
	public float length = 1f;
	public float frameRate = 60f;
	public bool legacy = true;
	public WrapMode wrapMode;
}

public class Animation : Behaviour
{
	public AnimationClip clip;
	public bool playAutomatically = true;
	public WrapMode wrapMode;
	public List<string> clipNames = new List<string>();
	private string _playing;

	public bool isPlaying { get { return _playing != null; } }

	public string playingClip { get { return _playing; } }

	public bool IsPlaying(string name) { return _playing != null && _playing == name; }

	public bool Play() { return Play(clip != null ? clip.name : (clipNames.Count > 0 ? clipNames[0] : "")); }

	public bool Play(PlayMode mode) { return Play(); }

	public bool Play(string animation)
	{
		_playing = animation ?? "";
		return true;
	}

	public bool Play(string animation, PlayMode mode) { return Play(animation); }

	public void CrossFade(string animation) { Play(animation); }
	public void CrossFade(string animation, float fadeLength) { Play(animation); }
	public AnimationState PlayQueued(string animation) { if (_playing == null) Play(animation); return null; }

	public void Stop() { _playing = null; }

	public void Stop(string name)
	{
		if (_playing == name) _playing = null;
	}

	public void Rewind() { }
	public void Rewind(string name) { }
	public void Sample() { }

	public void AddClip(AnimationClip clip, string newName)
	{
		if (!clipNames.Contains(newName)) clipNames.Add(newName);
	}

	public void RemoveClip(string clipName) { clipNames.Remove(clipName); }

	public int GetClipCount() { return clipNames.Count; }
}

public class AnimationState
{
	public string name;
	public float time;
	public float speed = 1f;
	public float length;
	public bool enabled;
	public float weight;
	public WrapMode wrapMode;
}
