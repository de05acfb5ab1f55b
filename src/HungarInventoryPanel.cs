using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ammo the player owns, one slot per weapon after the machine gun; a slot shows only while
/// its weapon has ammo.
/// </summary>
public class HungarInventoryPanel : MonoBehaviour
{
	public GameObject[] slots;
	public Text[] counts;

	void Update()
	{
		Refresh();
	}

	public void Refresh()
	{
		for (int i = 0; i < slots.Length; i++)
		{
			int ammo = PlayerInfo.GetWeaponAmmo((Constants.Weapons)(i + 1));
			if (i < counts.Length && counts[i] != null)
				counts[i].text = WeaponList.GetName((Constants.Weapons)(i + 1)) + " x" + ammo;
			if (slots[i] != null)
				slots[i].SetActive(ammo > 0);
		}
	}
}
