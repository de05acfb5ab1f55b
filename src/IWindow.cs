/*
 * Abstract base for windows and stages, built through Init, Show, Hide.
 */
using UnityEngine;

public abstract class IWindow : MonoBehaviour {

	public abstract void Init();
	public abstract void Show();
	public abstract void Hide();
	public abstract void OnClose();
}
