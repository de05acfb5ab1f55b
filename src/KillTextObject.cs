/*
 * Floating reward text that follows a world point on screen. Init caches components and loads the
 * shared icon sprites once, then hides the object. Show sets text and icon, places the label and
 * plays its animation; FixedUpdate then calls Refresh every physics step to track the point and
 * resize the font. Init must run before Show or Refresh, since they use the cached components.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class KillTextObject : MonoBehaviour
{
	/// <summary>
	/// Static, so all instances share one sprite table, filled by the first Init. Only Money and
	/// PremiumMoney have entries, so any other Param makes Show throw on lookup.
	/// </summary>
	static Dictionary<PlayerInfo.Param, Sprite> _paramsSprites;

	private Vector3 _target;
	private bool _active;
	public bool isActive { get { return _active; } }
	Text _text;
	Animation _animation;
	RectTransform _parentTransform;
	FightUIController _fightUi;
	Image _icon;

	public void Init(FightUIController fightUi)
	{
		if(_paramsSprites == null)
		{
			_paramsSprites = new Dictionary<PlayerInfo.Param, Sprite>();
			_paramsSprites.Add(PlayerInfo.Param.Money, Resources.Load<Sprite>("UI/Shop/money_01"));
			_paramsSprites.Add(PlayerInfo.Param.PremiumMoney, Resources.Load<Sprite>("UI/Shop/medal_01"));
		}

		_target = Vector3.zero;
		_fightUi = fightUi;
		_active = false;
		_text = GetComponent<Text>();
		_animation = GetComponent<Animation>();
		_parentTransform = transform.parent.GetComponent<RectTransform>();
		_icon = GetComponentInChildren<Image>();

		gameObject.SetActive(false);
	}

	public void Hide()
	{
		_animation.Stop();
		gameObject.SetActive(false);
		_active = false;
	}

	public void Show(string text, PlayerInfo.Param paramType, Vector3 target)
	{
		_target = target;
		_text.text = text;
		_icon.sprite = _paramsSprites[paramType];

		Refresh();
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		_animation.Play();

		_active = true;
	}

	public void Refresh()
	{
		// It moves the parent, not this object, which Show resets to the parent's origin.
		_parentTransform.anchoredPosition = _fightUi.GetScreenPosition(_target);

		// Font shrinks 20 points per 200 units of distance from the drone; 100 units gives 50, and
		// 300 or more hits the floor of 40.
		float newFontSize = 60 - (_target - WorldManager.instance.drone.transform.position).magnitude / 200 * 20;
		if (newFontSize < 40)
		{
			newFontSize = 40;
		}
		_text.fontSize = (int)newFontSize;
	}

	void FixedUpdate()
	{
		Refresh();
	}
}
