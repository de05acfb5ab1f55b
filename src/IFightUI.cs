/*
 * Abstract MonoBehaviour contract for the fight HUD. It binds a drone, enables controls, exposes
 * its joystick, accelerometer and fire widgets, spends and reads ammo, and projects world points
 * to screen. It also adds target labels, shows mission results and the tutorial, switches weapons,
 * shows messages, pauses and resumes, and pops up kill rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public abstract class IFightUI : MonoBehaviour {
	public abstract void SetDrone(IDrone drone);
	public abstract void SetControlEnabled(bool isEnabled);
	public abstract VirtualJoystick GetJoystick();
	public abstract AccelerometerControl GetAccel();
	public abstract GameObject GetFire();
	public abstract void UpdateUI();
	public abstract bool SpendAmmo(Constants.Weapons ofType, int cnt = 1);
	public abstract int[] GetAmmo();
	public abstract Vector2 GetScreenPosition(Vector3 pos);
	public abstract void AddLabel(GameObject target, bool isEnemy = true, bool isCard = false, bool autotarget = false);
	public abstract void ShowMissionComplete();
	public abstract void ShowMissionFail();
	public abstract TutorialHighlight GetTutorial();
	public abstract void ReadAmmo();
	public abstract void SwitchWeapon(bool back);
	public abstract void SetWeapon(Constants.Weapons w);
	/// <summary>
	/// GameAreaColliderController passes null to clear the message and a text-plus-countdown string
	/// to show one.
	/// </summary>
	public abstract void SetMessage(string msg);
	public abstract void PauseGame();
	public abstract void ResumeGame();
	public abstract void SetKill(string text, PlayerInfo.Param paramType, Vector3 target);
}
