using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pool of count inactive clones of a prefab under parent. Get hands out an inactive clone
/// without activating it (the caller places and activates it), or null when all are in use.
/// </summary>
public class GOStack
{
	private List<GameObject> items = new List<GameObject>();

	public GOStack(GameObject prefab, int count, GameObject parent)
	{
		for (int i = 0; i < count; i++)
		{
			GameObject go = Object.Instantiate(prefab);
			go.SetActive(false);
			go.transform.SetParent(parent.transform, false);
			items.Add(go);
		}
	}

	public GameObject Get()
	{
		for (int i = 0; i < items.Count; i++)
		{
			if (!items[i].activeSelf)
				return items[i];
		}
		return null;
	}
}
