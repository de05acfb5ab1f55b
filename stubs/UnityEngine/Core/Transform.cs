// Stand-in for UnityEngine.Transform and RectTransform: hierarchy with local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine;
public class Transform : Component
{
	internal Vector3 _localPosition = Vector3.zero;
	internal Quaternion _localRotation = Quaternion.identity;
	internal Vector3 _localScale = Vector3.one;
	internal Transform _parent;
	internal List<Transform> _children = new List<Transform>();

	internal Transform() { }

	public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
	public Quaternion localRotation { get { return _localRotation; } set { _localRotation = Quaternion.Normalize(value); } }
	public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
	public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

	public Vector3 position
	{
		get { return ReferenceEquals(_parent, null) ? _localPosition : _parent.TransformPoint(_localPosition); }
		set { localPosition = ReferenceEquals(_parent, null) ? value : _parent.InverseTransformPoint(value); }
	}

	public Quaternion rotation
	{
		get { return ReferenceEquals(_parent, null) ? _localRotation : _parent.rotation * _localRotation; }
		set { localRotation = ReferenceEquals(_parent, null) ? value : Quaternion.Inverse(_parent.rotation) * value; }
	}

	public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

	public Vector3 lossyScale
	{
		get { return ReferenceEquals(_parent, null) ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
	}

	public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
	public Vector3 up { get { return rotation * Vector3.up; } }

	public Vector3 TransformPoint(Vector3 position)
	{
		Vector3 v = _localPosition + _localRotation * Vector3.Scale(_localScale, position);
		return ReferenceEquals(_parent, null) ? v : _parent.TransformPoint(v);
	}

	public Vector3 InverseTransformPoint(Vector3 position)
	{
		Vector3 local = ReferenceEquals(_parent, null) ? position : _parent.InverseTransformPoint(position);
		return Unscale(Quaternion.Inverse(_localRotation) * (local - _localPosition), _localScale);
	}

	public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

	private static Vector3 Unscale(Vector3 v, Vector3 s)
	{
		return new Vector3(s.x != 0f ? v.x / s.x : 0f, s.y != 0f ? v.y / s.y : 0f, s.z != 0f ? v.z / s.z : 0f);
	}

	public void Rotate(Vector3 eulers) { localRotation = _localRotation * Quaternion.Euler(eulers); }
	public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

	public void RotateAround(Vector3 point, Vector3 axis, float angle)
	{
		Quaternion q = Quaternion.AngleAxis(angle, axis);
		position = point + q * (position - point);
		rotation = q * rotation;
	}

	public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

	public void LookAt(Vector3 worldPosition, Vector3 worldUp)
	{
		Vector3 dir = worldPosition - position;
		if (dir.sqrMagnitude < 1e-12f) return;
		rotation = Quaternion.LookRotation(dir, worldUp);
	}

	public Transform parent
	{
		get { return _parent; }
		set { SetParent(value, true); }
	}

	public void SetParent(Transform p) { SetParent(p, true); }

	public void SetParent(Transform p, bool worldPositionStays)
	{
		if (ReferenceEquals(p, _parent)) return;
		for (Transform t = p; !ReferenceEquals(t, null); t = t._parent)
			if (ReferenceEquals(t, this)) { Debug.LogError("SetParent: a transform can't be its own ancestor"); return; }
		GameObject go = gameObject;
		bool before = !ReferenceEquals(go, null) && go.activeInHierarchy;
		Vector3 pos = position;
		Quaternion rot = rotation;
		Vector3 scale = lossyScale;
		SetParentRaw(p);
		if (worldPositionStays)
		{
			_localPosition = ReferenceEquals(p, null) ? pos : p.InverseTransformPoint(pos);
			_localRotation = ReferenceEquals(p, null) ? rot : Quaternion.Inverse(p.rotation) * rot;
			_localScale = ReferenceEquals(p, null) ? scale : Unscale(scale, p.lossyScale);
		}
		if (ReferenceEquals(go, null) || go._dormant) return;
		bool after = go.activeInHierarchy;
		if (before != after)
		{
			if (after) Engine.ActivateHierarchy(go);
			else Engine.DeactivateHierarchy(go);
		}
	}

	internal void SetParentRaw(Transform p)
	{
		if (!ReferenceEquals(_parent, null)) _parent._children.Remove(this);
		_parent = p;
		if (!ReferenceEquals(p, null)) p._children.Add(this);
	}

	public int childCount { get { return _children.Count; } }

	public Transform GetChild(int index)
	{
		if (index < 0 || index >= _children.Count) throw new UnityException("Transform child out of bounds");
		return _children[index];
	}

	public Transform Find(string n)
	{
		if (n == null) return null;
		if (n.Length == 0) return this;
		Transform t = this;
		foreach (string part in n.Split('/'))
		{
			if (part.Length == 0) continue;
			if (part == "..") { t = t._parent; if (ReferenceEquals(t, null)) return null; continue; }
			Transform found = null;
			foreach (Transform c in t._children)
				if (!c._destroyed && c.name == part) { found = c; break; }
			if (ReferenceEquals(found, null)) return null;
			t = found;
		}
		return t;
	}

	public Transform FindChild(string n) { return Find(n); }

	public int GetSiblingIndex()
	{
		if (ReferenceEquals(_parent, null)) return Engine.RootIndex(this);
		return _parent._children.IndexOf(this);
	}

	public void SetSiblingIndex(int index)
	{
		// A root transform keeps its place in this stub, unlike Unity, which reorders root objects
		// within the scene.
		if (ReferenceEquals(_parent, null)) return;
		List<Transform> list = _parent._children;
		list.Remove(this);
		if (index < 0) index = 0;
		if (index > list.Count) index = list.Count;
		list.Insert(index, this);
	}
}

public class UnityException : Exception
{
	public UnityException(string message) : base(message) { }
}

public sealed class RectTransform : Transform
{
	internal Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
	internal Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
	internal Vector2 _sizeDelta = new Vector2(100f, 100f);
	internal Vector2 _pivot = new Vector2(0.5f, 0.5f);

	internal RectTransform() { }

	private Rect ParentRect()
	{
		if (_parent is RectTransform prt) return prt.rect;
		float w = Screen.width, h = Screen.height;
		return new Rect(-w * 0.5f, -h * 0.5f, w, h);
	}

	private Vector2 AnchorReference()
	{
		if (!(_parent is RectTransform)) return Vector2.zero;
		Rect pr = ParentRect();
		float ax = _anchorMin.x + (_anchorMax.x - _anchorMin.x) * _pivot.x;
		float ay = _anchorMin.y + (_anchorMax.y - _anchorMin.y) * _pivot.y;
		return new Vector2(pr.x + pr.width * ax, pr.y + pr.height * ay);
	}

	public Vector2 anchorMin { get { return _anchorMin; } set { Vector2 a = anchoredPosition; _anchorMin = value; anchoredPosition = a; } }
	public Vector2 anchorMax { get { return _anchorMax; } set { Vector2 a = anchoredPosition; _anchorMax = value; anchoredPosition = a; } }
	public Vector2 sizeDelta { get { return _sizeDelta; } set { _sizeDelta = value; } }

	public Vector2 anchoredPosition
	{
		get { Vector2 r = AnchorReference(); return new Vector2(_localPosition.x - r.x, _localPosition.y - r.y); }
		set { Vector2 r = AnchorReference(); localPosition = new Vector3(value.x + r.x, value.y + r.y, _localPosition.z); }
	}

	public Rect rect
	{
		get
		{
			float w = _sizeDelta.x, h = _sizeDelta.y;
			if (_parent is RectTransform || _anchorMin != _anchorMax)
			{
				Rect pr = ParentRect();
				w += (_anchorMax.x - _anchorMin.x) * pr.width;
				h += (_anchorMax.y - _anchorMin.y) * pr.height;
			}
			return new Rect(-_pivot.x * w, -_pivot.y * h, w, h);
		}
	}
}
