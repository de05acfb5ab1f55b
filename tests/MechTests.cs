/*
 * Covers the ground mech mission, the fight and menu tutorials, and scene animation. Mission
 * writes rocket and explosive ammo, then loads a mission by index. The mech is driven with BodyPad
 * and aimed with AimPad; a down on a pad takes an x y offset and an up releases it. Mech and Gun
 * look their objects up by name on every access, so they always follow the scene now loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using W = Constants.Weapons;

public class MechTests
{
    static GameObject Mech => TestHost.Find("Mech");
    static Transform Gun => TestHost.Find("MainGun").transform;
    static FightUIController Ui => WorldManager.instance.fightUI;
    static string Run(string c) => TestHost.Run(c);

    static void Mission(int index)
    {
        TestHost.Start();
        PlayerPrefs.SetInt("tutor", 6);
        PlayerInfo.SetWeaponAmmo(W.RocketSimple, 3);
        PlayerInfo.SetWeaponAmmo(W.Explosive, 50);
        Constants.currentScene = index;
        SceneManager.LoadScene(Constants.missionScenes[index]);
        Engine.Step();
    }

    [Fact]
    public void MechDrivesTurnsAimsAndFires()
    {
        Mission(5);
        Assert.Same(Mech.GetComponent<MechController>(), WorldManager.instance.GetDrone());
        var wheel = Mech.GetComponentInChildren<WheelCollider>();
        // BodyPad 0 80 drives forward: there is no brake and z passes 10 within 1 s. On release
        // the brake torque is 1000, and 2 s later the mech is nearly still.
        Run("down BodyPad 0 80");
        Run("wait 1");
        Assert.Equal(0, wheel.brakeTorque);
        Assert.True(Mech.transform.position.z > 10);
        Run("up BodyPad");
        Run("wait 2");
        Assert.Equal(1000, wheel.brakeTorque);
        Assert.True(Mech.GetComponent<Rigidbody>().velocity.magnitude < 1);

        // BodyPad 80 0 held for 0.3 s turns the body 5..20 degrees in yaw. Once the mech is moved
        // near the truck, the gun must turn to within 3 degrees of it in 1.5 s.
        Run("down BodyPad 80 0");
        Run("wait 0.3");
        Run("up BodyPad");
        Assert.InRange(Mech.transform.eulerAngles.y, 5, 20);
        Mech.transform.position = new Vector3(30, 0, 170);
        Run("wait 1.5");
        var truck = TestHost.Find("Truck").GetComponent<VechicleController>();
        Assert.True(Vector3.Angle(Gun.forward, truck.position - Gun.position) < 3, "the gun swings to the camera's target");

        float health = truck.health;
        Run("down FireButton");
        Run("wait 1.5");
        Run("up FireButton");
        Assert.True(truck.health < health);
        // One special tap spends a rocket (3 → 2).
        Run("down SpecialButton");
        Run("up SpecialButton");
        Assert.Equal(2, PlayerInfo.GetWeaponAmmo(W.RocketSimple, false));

        var yaw = Gun.eulerAngles.y;
        // AimPad 80 0 held for 1 s turns the gun 15..35 degrees in yaw.
        Run("down AimPad 80 0");
        Run("wait 1");
        Run("up AimPad");
        Assert.InRange(Mathf.DeltaAngle(yaw, Gun.eulerAngles.y), 15, 35);

        // A bullet fired from 30 units ahead of the mech back toward it must lower the HUD bar to
        // 0.9.
        WorldManager.instance.ShotBullet(Mech.transform.position + new Vector3(0, 2, 30), Vector3.back, 5, 10);
        Run("wait 0.3");
        Assert.Equal(0.9f, Ui.health.fillAmount, 2);
    }

    [Fact]
    public void GunPitchStopsAtTheHeadLimit()
    {
        Mission(5);
        // Holding AimPad up for 3 s stops the gun pitch, taken as the asin of forward.y, between
        // 24 and 26 degrees.
        Run("down AimPad 0 80");
        Run("wait 3");
        Assert.InRange(Mathf.Asin(Gun.forward.y) * Mathf.Rad2Deg, 24, 26);
    }

    [Fact]
    public void FightTutorialHintsArrowSpecialShotAndSkip()
    {
        Mission(0);
        Assert.True(WorldManager.isTutorial);
        // Mission 0 runs as a tutorial with a shot speed of 0.14. The first hint and the arrow
        // show; after 3 s the tutorial points at the fire button, and 7 s later its text is gone.
        Assert.Equal(0.14f, WorldManager.instance.GetDrone().GetShotSpeed());
        var tutorial = WorldManager.instance.GetComponent<Tutorial01Contoller>();
        Assert.Contains(Localizator.s("tutor_fight_1"), Run("wait 0.1"));
        Assert.True(TestHost.IsShown("arrow"));
        Run("wait 3");
        Assert.Same(Ui.fireButton, Ui.tutorial.target);
        Run("wait 7");
        Assert.False(TestHost.IsShown("TutorialText"));

        Ui.SetWeapon(W.Explosive);
        // Three Explosive specials, 2 s apart, stop time and point the tutorial at switchWeapon.
        // SwitchWeapon then restarts time and stores SpecialShotTutorial as 1.
        for (int i = 0; i < 3; i++)
        {
            Run("down SpecialButton");
            Run("up SpecialButton");
            Run("wait 2");
        }
        Assert.Equal(0f, Time.timeScale);
        Assert.Same(Ui.switchWeapon, Ui.tutorial.target);
        Run("call FightUIController.SwitchWeapon");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("SpecialShotTutorial"));

        // Skipping ends the mission, disables the tutorial component and hides the skip button.
        Run("down SkipTutorialButton");
        Assert.True(WorldManager.instance.isMissionComplete);
        Assert.False(tutorial.enabled);
        Assert.False(TestHost.IsShown("SkipTutorialButton"));
    }

    [Fact]
    public void MenuTutorialLeadsIntoTheFightTutorialUntilSkipped()
    {
        TestHost.Start();
        foreach (var button in new[] { "GameController.StartGame", "GameController.ShowStage 0", "GameController.Next", "StageWeaponController.Buy 0", "GameController.Next", "StageMissionController.Choose 0", "GameController.Next" })
            Run("call " + button);
        Assert.Equal(6, PlayerPrefs.GetInt("tutor"));
        // Comic pages are dragged until the scene leaves UI, with at most eight tries.
        for (int i = 0; i < 8 && TestHost.Scene == "UI"; i++)
        {
            Run("drag MissionComic1 -300 0");
            Run("wait 1");
        }
        Assert.Equal("Mission1", TestHost.Scene);
        Assert.True(WorldManager.isTutorial);
        Assert.Equal(Localizator.s("tutor_fight_1"), TestHost.Text("TutorialText"));
        Run("down SkipTutorialButton");
        // The skip marks the first mission as done, so when it is entered again from the hangar it
        // is no longer a tutorial.
        Assert.Equal(1f, PlayerInfo.Get(Constants.missionScenes[0]));

        Run("call FightUIController.GoHangar");
        Run("call GameController.Next");
        Run("wait 2");
        Assert.Equal("Mission1", TestHost.Scene);
        Assert.False(WorldManager.isTutorial);
        Assert.False(TestHost.IsShown("SkipTutorialButton"));
    }

    [Fact]
    public void EagleFliesItsWaypointsAndRotatorsTurn()
    {
        Mission(1);
        var eagle = TestHost.Find("Eagle").transform;
        var dish = TestHost.Find("RadarDish").transform;
        var start = eagle.position;
        Run("wait 1");
        // In its first second the eagle moves 8..11 units and the dish turns 50..120 degrees.
        // Within 40 s the eagle must pass within 5 units of EagleWaypoint3.
        Assert.InRange((eagle.position - start).magnitude, 8, 11);
        Assert.InRange(Mathf.DeltaAngle(0, dish.eulerAngles.y), 50, 120);
        float nearest = 1000;
        for (int i = 0; i < 40; i++)
        {
            Run("wait 1");
            nearest = Mathf.Min(nearest, (eagle.position - TestHost.Find("EagleWaypoint3").transform.position).magnitude);
        }
        Assert.True(nearest < 5);
        // While paused, a 1 s wait must leave the dish angle exactly unchanged.
        Run("call FightUIController.ShowPause");
        var angle = dish.eulerAngles.y;
        Run("wait 1");
        Assert.Equal(angle, dish.eulerAngles.y);
    }
}
