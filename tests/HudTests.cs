/*
 * Checks the fight HUD in the first mission scene: tilt calibration and flight readouts, cycling
 * the camera views and the weapon each view picks, swipe weapon switching, the paid refill window,
 * the pause and info popups, and the radar. Fight here uses a different tutor value from
 * FightTests and loads missionScenes[0] without setting Constants.currentScene. Results are read
 * either from components or from the screen text that TestHost.Run returns. Ammo reads the
 * AmmoCount label, so it always shows the count of the weapon now selected.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using W = Constants.Weapons;

public class HudTests
{
    static FightUIController Ui => WorldManager.instance.fightUI;
    static IDrone Drone => WorldManager.instance.GetDrone();
    static string Ammo => TestHost.Text("AmmoCount");

    static void Fight(params (W weapon, int count)[] ammo)
    {
        TestHost.Start();
        PlayerPrefs.SetInt("tutor", 5);
        PlayerPrefs.SetInt("SpecialShotTutorial", 1);
        foreach (var (weapon, count) in ammo)
            PlayerInfo.SetWeaponAmmo(weapon, count);
        SceneManager.LoadScene(Constants.missionScenes[0]);
        Engine.Step();
    }

    /// <summary>
    /// A down, a drag by dx and an up on SwitchPanel. Positive dx moves to the next owned weapon
    /// and negative dx to the previous one, as the swipe test shows.
    /// </summary>
    static void Swipe(float dx)
    {
        TestHost.Run("down SwitchPanel");
        TestHost.Run("drag SwitchPanel " + dx + " 0");
        TestHost.Run("up SwitchPanel");
    }

    [Fact]
    public void TiltFlightIsCalibratedTurnsTheDroneAndShowsSpeedAltitudeAndCabin()
    {
        TestHost.Start();
        PlayerPrefs.SetInt("tutor", 5);
        // The tilt is set before the scene loads and is then treated as the neutral pose, so after
        // 1 s the drone still faces +z within half a degree.
        TestHost.Run("tilt 0 0.5 -0.85");
        SceneManager.LoadScene("Mission1");
        Engine.Step();
        TestHost.Run("wait 1");
        Assert.True(Vector3.Angle(Drone.GetForward(), Vector3.forward) < 0.5f);

        TestHost.Run("tilt 0.5 0.5 -0.7");
        TestHost.Run("wait 1");
        // A new tilt must turn the drone: its yaw must differ from 0 when both values are rounded
        // to one decimal.
        Assert.NotEqual(0f, Mathf.DeltaAngle(0, Drone.GetRotation().y), 1);

        string screen = TestHost.Run("wait 0.02");
        // The SpeedAltitude line shows velocity/8 to one decimal and distance/1000 to three
        // decimals; for example, a velocity of 100 reads 12.5 and a distance of 1234 reads 1.234.
        string speed = (Drone.GetVelocity() / 8).ToString("0.0");
        string altitude = (Drone.GetDistance() / 1000).ToString("0.000");
        string line = screen.Split('\n').First(l => l.Contains("SpeedAltitude:"));
        Assert.Contains(speed + " ", line);
        Assert.Contains(Localizator.s("km_h").Trim() + " / " + altitude, line);

        Assert.False(TestHost.IsShown("Cabine"));
        TestHost.Run("call FightUIController.ChangeCam");
        Assert.Equal(DroneCameraController.CamType.Front, WorldManager.instance.droneCamera.GetCurrentCam());
        Assert.True(TestHost.IsShown("Cabine"));
        float needle = Ui.cabine.SpeedmeterPointer.transform.localEulerAngles.z;
        // The needle's z angle is speed/8 × -1.59375, to one decimal. At a velocity of 80 that is
        // 10 × -1.59375 = -15.9375 degrees.
        Assert.Equal(0f, Mathf.DeltaAngle(needle, Drone.GetVelocity() / 8 * -1.59375f), 1);
    }

    [Fact]
    public void ChangeCamCyclesViewsAndTheBottomViewPicksBombs()
    {
        Fight((W.RocketSimple, 3), (W.Bomb, 5));
        var cam = WorldManager.instance.droneCamera;
        Assert.Equal(DroneCameraController.CamType.Main, cam.GetCurrentCam());
        Assert.Equal("3", Ammo);

        // A down on CamButton moves the view from Main to Front, and the Front camera must be
        // active with depth 0.
        TestHost.Run("down CamButton");
        Assert.Equal(DroneCameraController.CamType.Front, cam.GetCurrentCam());
        Assert.True(cam.GetCamera().gameObject.activeSelf && cam.GetCamera().depth == 0);

        // Bottom view selects Bomb (count 5 and the Bomb icon). Going back to Main restores
        // RocketSimple and hides the cabin.
        TestHost.Run("call FightUIController.ChangeCam");
        Assert.Equal(DroneCameraController.CamType.Bottom, cam.GetCurrentCam());
        Assert.Equal("5", Ammo);
        Assert.Same(Ui.weaponButtons[(int) W.Bomb], Ui.switchWeaponIcon.sprite);

        TestHost.Run("call FightUIController.ChangeCam");
        Assert.Equal(DroneCameraController.CamType.Main, cam.GetCurrentCam());
        Assert.Equal("3", Ammo);
        Assert.Same(Ui.weaponButtons[(int) W.RocketSimple], Ui.switchWeaponIcon.sprite);
        Assert.False(TestHost.IsShown("Cabine"));
    }

    [Fact]
    public void BottomViewWithoutBombsKeepsTheWeapon()
    {
        // Without bombs, cycling through all three views keeps the shotgun selected, with a count
        // of 4.
        Fight((W.Shotgun, 4));
        for (int i = 0; i < 3; i++)
        {
            TestHost.Run("call FightUIController.ChangeCam");
            Assert.Equal("4", Ammo);
        }
    }

    [Fact]
    public void SwipeSwitchesToTheNextOrPreviousOwnedWeaponAndTheInventoryFades()
    {
        Fight((W.RocketSimple, 3), (W.Shotgun, 7), (W.Bomb, 5));
        var group = Ui.FightInventoryPanel.GetComponent<CanvasGroup>();
        Assert.Equal("3", Ammo);

        // The owned weapons are RocketSimple 3, Shotgun 7 and Bomb 5. A right swipe goes to
        // Shotgun, a left swipe goes back to RocketSimple, and another left swipe from there lands
        // on Bomb.
        Swipe(200);
        Assert.Equal("7", Ammo);
        TestHost.Run("wait 0.8");
        Assert.Equal(1f, group.alpha);
        // Slot children of FieldsParent sit at weapon value minus 1. The selected slot has
        // SelectedColor, and RocketAuto, which got no ammo here, has WarningColor.
        var slots = Ui.FightInventoryPanel.FieldsParent;
        Assert.Equal(Ui.FightInventoryPanel.SelectedColor, slots.GetChild((int) W.Shotgun - 1).GetComponent<Image>().color);
        Assert.Equal(Ui.FightInventoryPanel.WarningColor, slots.GetChild((int) W.RocketAuto - 1).GetComponent<Image>().color);

        Swipe(-200);
        Assert.Equal("3", Ammo);
        Swipe(-200);
        Assert.Equal("5", Ammo);
        // The panel is fully shown 0.8 s after a swipe and fully faded 3 s after the last one.
        TestHost.Run("wait 3");
        Assert.Equal(0f, group.alpha);
    }

    [Fact]
    public void EmptySpecialWeaponOffersARefillForMedals()
    {
        Fight((W.RocketSimple, 1));
        // Spending the only rocket leaves 0. After the 2 s wait, another press on the empty weapon
        // opens RefillWindow with the flight price and 0 medals, and stops time (timeScale 0).
        TestHost.Run("down SpecialButton");
        TestHost.Run("up SpecialButton");
        Assert.Equal("0", Ammo);
        TestHost.Run("wait 2");

        string screen = TestHost.Run("down SpecialButton");
        Assert.Contains("windows: RefillWindow", screen);
        Assert.Contains("RefillTitle: Out of ammo. /", screen);
        Assert.Contains("RefillValue: " + WeaponList.GetFlightPrice(W.RocketSimple), screen);
        Assert.Contains("TopMedals: 0", screen);
        Assert.Equal(0f, Time.timeScale);

        // Accepting with no medals opens the no-money popup showing 25 and leaves the ammo at 0.
        screen = TestHost.Run("call RefillWindow.Accept");
        Assert.Contains("NoMoneyValue: 25", screen);
        Assert.Equal("0", Ammo);
        TestHost.Run("call NoMoneyPopup.Close");

        // With 100 medals the accept button takes the flight price, sets both the HUD count and
        // the saved count to the flight count, restarts time and hides the window and top panel.
        PlayerInfo.Set(PlayerInfo.Param.PremiumMoney, 100);
        TestHost.Run("down RefillAcceptButton");
        Assert.Equal(100 - WeaponList.GetFlightPrice(W.RocketSimple), PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
        Assert.Equal(WeaponList.GetFlightCount(W.RocketSimple).ToString(), Ammo);
        Assert.Equal(WeaponList.GetFlightCount(W.RocketSimple), PlayerInfo.GetWeaponAmmo(W.RocketSimple));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(TestHost.IsShown("RefillWindow"));
        Assert.False(TestHost.IsShown("TopPanel"));
    }

    [Fact]
    public void RefillClosedResumesWithoutPaying()
    {
        Fight((W.Shotgun, 1));
        PlayerInfo.Set(PlayerInfo.Param.PremiumMoney, 100);
        TestHost.Run("down SpecialButton");
        TestHost.Run("wait 2");
        TestHost.Run("down SpecialButton");
        // Closing the refill window restarts time without taking medals and leaves the ammo at 0.
        TestHost.Run("down RefillCloseButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(100f, PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
        Assert.Equal("0", Ammo);
    }

    [Fact]
    public void PauseAndMissionInfoPauseTheFightUntilClosed()
    {
        Fight();
        string screen = TestHost.Run("down PauseButton");
        Assert.Contains("PauseWindow", screen);
        Assert.Equal(0f, Time.timeScale);
        // While paused, a 1 s wait must leave the drone's position exactly unchanged.
        var at = Drone.GetPosition();
        TestHost.Run("wait 1");
        Assert.Equal(at, Drone.GetPosition());
        TestHost.Run("call WindowPauseController.Close");
        Assert.Equal(1f, Time.timeScale);

        // The mission info popup pauses too, and Press 0 closes it and resumes. Press 1 leaves it
        // open, after which both the background click and the close button close it and resume.
        screen = TestHost.Run("down MissionInfoButton");
        Assert.Contains("PopupTitle: " + MissionList.GetName(0), screen);
        Assert.Equal(0f, Time.timeScale);
        TestHost.Run("call Popup.Press 0");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(TestHost.IsShown("PopupWindow"));

        foreach (var close in new[] { "call Popup.BackgroundClick", "down PopupCloseButton" })
        {
            TestHost.Run("call FightUIController.ShowMissionInfo");
            TestHost.Run("call Popup.Press 1");
            Assert.True(TestHost.IsShown("PopupWindow"));
            TestHost.Run(close);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(TestHost.IsShown("PopupWindow"));
        }
    }

    [Fact]
    public void RadarPlacesTargetsInTheDroneHeadingAndDropsDestroyedOnes()
    {
        Fight();
        var radar = Ui.radar;
        var drone = WorldManager.instance.droneObject;
        drone.GetComponent<DronePhysics>().SetMoving(false);
        var tower = TestHost.Find("Tower").transform;
        var towerPoint = radar.transform.Find("RadarPoint Tower").GetComponent<Image>().rectTransform;
        // Turns the drone to the given forward, puts the tower at the given offset from it, steps
        // 0.02 s and returns the tower point's anchored position.
        Vector2 Shown(Vector3 forward, Vector3 offset)
        {
            drone.transform.rotation = Quaternion.LookRotation(forward);
            tower.position = drone.transform.position + offset;
            TestHost.Run("wait 0.02");
            return towerPoint.anchoredPosition;
        }
        // A tower 300 units ahead maps to (0,45), straight up on the radar, and one 300 units to
        // the right maps to (45,0); its 50 of height makes no difference. A tower 5000 behind is
        // clamped to exactly Radius.
        Vector2 ahead = Shown(Vector3.right, new Vector3(300, 0, 0));
        Assert.True((ahead - new Vector2(0, 45)).magnitude < 0.01f);
        Vector2 right = Shown(Vector3.forward, new Vector3(300, 50, 0));
        Assert.True((right - new Vector2(45, 0)).magnitude < 0.01f);
        Assert.Equal(radar.Radius, Shown(Vector3.forward, new Vector3(0, 0, -5000)).magnitude, 2);

        // Destroying an enemy removes its "RadarPoint name" child within 0.1 s, leaving Area with
        // one child fewer.
        int points = radar.Area.childCount;
        var enemy = WorldManager.instance.GetEnemiesGO().First(e => e != null);
        Assert.NotNull(radar.transform.Find("RadarPoint " + enemy.name));
        Object.Destroy(enemy);
        TestHost.Run("wait 0.1");
        Assert.Equal(points - 1, radar.Area.childCount);
    }
}
