// Stand-in for UnityEngine.UI graphics (Graphic, Text, Image) and CanvasGroup: components that keep their values.
namespace UnityEngine
{
	/// <summary>
	/// Holds UI values only: colors, text, sprites, alpha and clamped fill amounts are stored,
	/// never drawn.
	/// </summary>
	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform
		{
			get
			{
				RectTransform rt = transform as RectTransform;
				return rt != null ? rt : GetComponent<RectTransform>();
			}
		}
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public enum Type { Filled }

		public Sprite sprite;
		public Type type;
		private float _fillAmount = 1f;

		public float fillAmount
		{
			get { return _fillAmount; }
			set { _fillAmount = Mathf.Clamp01(value); }
		}
	}
}
