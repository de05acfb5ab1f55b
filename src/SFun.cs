using UnityEngine;

/// <summary>
/// Small helpers shared by the menu and the fight.
/// </summary>
public static class SFun
{
	/// <summary>
	/// First descendant of parent (at any depth, inactive ones included) named withName, or null.
	/// </summary>
	public static GameObject getChildGameObject(GameObject parent, string withName)
	{
		if (parent == null)
			return null;

		Transform[] children = parent.transform.GetComponentsInChildren<Transform>(true);
		foreach (Transform t in children)
		{
			if (t != parent.transform && t.gameObject.name == withName)
				return t.gameObject;
		}

		return null;
	}

	public static string SetPrice(int price)
	{
		return PriceFormat(price);
	}

	/// <summary>
	/// Thousands separated by spaces: 1500000 gives "1 500 000".
	/// </summary>
	public static string PriceFormat(int price)
	{
		string digits = System.Math.Abs(price).ToString();
		var sb = new System.Text.StringBuilder();
		for (int i = 0; i < digits.Length; i++)
		{
			if (i > 0 && (digits.Length - i) % 3 == 0)
				sb.Append(' ');
			sb.Append(digits[i]);
		}
		return (price < 0 ? "-" : "") + sb.ToString();
	}

	public static T GetOrAddComponent<T>(this Component component) where T : Component
	{
		T c = component.GetComponent<T>();
		if (c == null)
			c = component.gameObject.AddComponent<T>();
		return c;
	}
}
