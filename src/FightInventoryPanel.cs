/*
 * Shows a fading strip of ammo slots in the fight UI. Init gathers the Image children of
 * FieldsParent, gives each a weapon sprite and hides fields with no slot; Refresh colours every
 * field by its ammo count and highlights the selected slot. Show and Hide step the CanvasGroup
 * alpha in coroutines, and a finished Show schedules Hide one second later. Ammo slot 0 has no
 * field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class FightInventoryPanel : MonoBehaviour
{
	public FightUIController FightUi;
	public Transform FieldsParent;
	public Color NormalColor;
	public Color WarningColor;
	public Color SelectedColor;
	
	private List <Image> _fields;
	private static FightInventoryPanel _instance;
	
	private CanvasGroup _canvasGroup;

	private int _currentAmmo;

	/// <summary>
	/// One wait object is reused; at 0.03 alpha per fixed step a full fade takes 34 steps, about
	/// 0.68 s at a 0.02 s step.
	/// </summary>
	private WaitForFixedUpdate _hideDelay = new WaitForFixedUpdate();
	private float _hideSpeed = .03f;

	private bool _initialized = false;

	public void Init()
	{
		if(_initialized)
			return;
		
		_instance = this;
		_canvasGroup = GetComponent<CanvasGroup>();
		
		_fields = new List<Image>();
		for (int i = 0; i < FieldsParent.childCount; i++)
		{
			Image field = FieldsParent.GetChild(i).GetComponent<Image>();
			if (field != null)
			{
				_fields.Add(field);
			}
		}
		
		// Field i shows weapon sprite i+1, so field 0 belongs to ammo slot 1. Fields beyond the
		// last ammo slot are hidden.
		int[] ammo = FightUi.GetAmmo();
		for (int i = 0; i < _fields.Count; i++)
		{
			if (i< ammo.Length - 1)
			{
				_fields[i].transform.GetChild(0).GetComponent<Image>().sprite = FightUi.weaponButtons[i+1];
				_fields[i].gameObject.SetActive(true);
			}
			else
			{
				_fields[i].gameObject.SetActive(false);
			}
		}

		_initialized = true;
	}
	
	public void Refresh()
	{
		if(!_initialized)
			Init();

		int []ammo = FightUi.GetAmmo();
		// Starts at 1 because field i-1 shows ammo slot i.
		for (int i = 1; i < ammo.Length; i++)
		{
			_fields[i-1].color = ((ammo[i] > 0) ? NormalColor : WarningColor);
		}
		
		// Zero means no selection; a current value of 2 highlights field 1.
		if (_currentAmmo > 0)
		{
			_fields[_currentAmmo - 1].color = SelectedColor;

		}
	}
	
	public void Show(int current)
	{	
		// Cancels a running fade and any scheduled Hide so only one fade acts on the alpha.
		StopAllCoroutines();
		CancelInvoke();
		
		_currentAmmo = current;
		Refresh();
		
		StartCoroutine(ShowCoroutine());
	}
	
	public void Hide ()
	{
		StopAllCoroutines();
		CancelInvoke();
		
		StartCoroutine(HideCoroutine());
	}
	
	private IEnumerator ShowCoroutine()
	{		
		while (_canvasGroup.alpha < 1)
		{
			_canvasGroup.alpha += _hideSpeed;
			yield return _hideDelay;
		}
		_canvasGroup.alpha = 1;
		
		// The auto-hide is called by name, and the next Show or Hide cancels it.
		Invoke("Hide", 1);
	}
	
	private IEnumerator HideCoroutine()
	{		
		while (_canvasGroup.alpha > 0)
		{
			_canvasGroup.alpha -= _hideSpeed;
			yield return _hideDelay;
		}
		_canvasGroup.alpha = 0;
	}
}
