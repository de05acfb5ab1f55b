/*
 * Drives whole mission scenes through TestHost and the engine loop and checks the fight rules:
 * weapon damage and ammo, enemy movement and fire, rewards, and win and fail conditions. Each test
 * starts a fresh host through Fight, which writes prefs and ammo before the scene loads. The
 * static accessors read WorldManager.instance anew on every use, so they always refer to the scene
 * now loaded. Scripted input goes through TestHost.Run as down, up, wait and call commands, while
 * some steps set transforms or health directly to reach a state quickly. The last test builds
 * mission controllers by hand to check MissionResult logic apart from the scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using W = Constants.Weapons;

public class FightTests
{
    static WorldManager World => WorldManager.instance;
    static FightUIController Ui => WorldManager.instance.fightUI;
    static DroneController Drone => (DroneController)WorldManager.instance.GetDrone();

    /// <summary>
    /// Prefs and ammo are written after TestHost.Start and before LoadScene, so the scene can read
    /// them as it starts. currentScene is set to the same index the scene is loaded from, and one
    /// Engine.Step runs before the test looks objects up.
    /// </summary>
    static void Fight(int mission, params (W weapon, int count)[] ammo)
    {
        TestHost.Start();
        PlayerPrefs.SetInt("tutor", 6);
        // MechFightTutorial shows the fight tutorial storing 1 here once its special-shot hint is
        // passed, so this sets that state ahead of time.
        PlayerPrefs.SetInt("SpecialShotTutorial", 1);
        foreach (var (weapon, count) in ammo)
            PlayerInfo.SetWeaponAmmo(weapon, count);
        Constants.currentScene = mission;
        SceneManager.LoadScene(Constants.missionScenes[mission]);
        Engine.Step();
    }

    static GameObject Obj(string name) => TestHost.Find(name);

    /// <summary>
    /// Aims at the centre of the collider bounds rather than the transform origin, so the drone
    /// points at the middle of the body and not at the object's pivot.
    /// </summary>
    static void Aim(GameObject target)
    {
        Drone.transform.LookAt(target.GetComponent<Collider>().bounds.center);
    }

    /// <summary>
    /// Movement is switched off before the drone is teleported; later asserts rely on it staying
    /// near the point it was put.
    /// </summary>
    static void Hover(Vector3 at)
    {
        Drone.GetComponent<DronePhysics>().SetMoving(false);
        Drone.transform.position = at;
    }

    /// <summary>
    /// Selects the weapon, then sends a down and an up on the special button in the same step: a
    /// single tap. Callers wait about 1.1 s before calling this because specials share a cooldown
    /// (a Shotgun tap right after a rocket is ignored, see below).
    /// </summary>
    static void Special(W weapon)
    {
        Ui.SetWeapon(weapon);
        TestHost.Run("down " + Ui.otherWeaponButton.name);
        TestHost.Run("up " + Ui.otherWeaponButton.name);
    }

    /// <summary>
    /// Gathers every Text value in the scene, so asserts can find a label by its content without
    /// knowing which object holds it.
    /// </summary>
    static List<string> Texts() => TestHost.All<Text>().Select(t => t.text).ToList();

    /// <summary>
    /// Counts active objects whose names begin with the prefix; the null check skips null entries,
    /// and the prefix match also counts copies whose names carry a suffix.
    /// </summary>
    static int Active(string prefix) => Engine.Objects.Count(go => go != null && go.activeInHierarchy && go.name.StartsWith(prefix));

    [Fact]
    public void MissionStartsWithTheDroneCameraHudAndLabels()
    {
        // Goes through the menu calls instead of Fight, so it also checks the mapping from menu
        // choice to scene: Choose 1 ends up loading scene Mission2.
        TestHost.Start();
        PlayerPrefs.SetInt("tutor", 6);
        PlayerInfo.SetWeaponAmmo(W.RocketSimple, 4);
        PlayerPrefs.SetInt("ComicMissionShowed1", 1);
        TestHost.Run("call GameController.StartGame");
        TestHost.Run("call StageMissionController.Choose 1");
        TestHost.Run("call GameController.Next");
        TestHost.Run("wait 1");
        Assert.Equal("Mission2", TestHost.Scene);

        var info = PlayerInfo.GetDroneInfo();
        Assert.Equal(info.health, Drone.GetParam(DroneParam.MaxHealth));
        Assert.Equal(info.speed, Drone.GetComponent<DronePhysics>().Speed);
        Assert.Equal(DroneCameraController.CamType.Main, World.droneCamera.GetCurrentCam());
        Assert.True((World.droneCamera.transform.position - Drone.transform.position).magnitude < 10f);
        Assert.True(Drone.transform.position.z > 20f);

        Assert.Equal(Localizator.s("mission_descr2").ToUpper(), Ui.missionText.text);
        // Both objective lines count against the 2 targets checked below: the destroyed counter
        // and the mission's first objective text.
        Assert.Contains(Localizator.s("TARGETDESTROYED") + " : 0/2", Texts());
        Assert.Contains(MissionList.GetObjective(1, 0) + " 0/2", Texts());
        Assert.Equal("4", Ui.ammoCountText.text);
        Assert.Equal(2, World.targets.Count);
        Assert.Equal(3, World.GetEnemies().Count);
        Assert.True(Engine.Objects.Count(go => go.activeInHierarchy && go.GetComponent<EnemyLabel>() != null) >= 3);
        Assert.All(World.GetEnemiesGO(), e => Assert.NotNull(e.GetComponentInChildren<TargetLabel>(true)));
    }

    [Fact]
    public void MachineGunHitsTheEnemyTreesAndGroundAndExplosiveStreamSpendsAmmo()
    {
        Fight(1, (W.Explosive, 30));
        var jeep = Obj("Jeep").GetComponent<VechicleController>();
        Aim(jeep.gameObject);
        // Holding fire for 1.6 s while aimed at the jeep must lower its health. After another 0.1
        // s the jeep's EnemyLabel bar must equal health/startHealth to three decimals.
        TestHost.Run("down " + Ui.fireButton.name);
        TestHost.Run("wait 1.6");
        TestHost.Run("up " + Ui.fireButton.name);
        Assert.True(jeep.health < jeep.startHealth);
        var label = Engine.Objects.Select(go => go.GetComponent<EnemyLabel>()).First(l => l != null && l.target == jeep.transform);
        TestHost.Run("wait 0.1");
        Assert.Equal(jeep.health / jeep.startHealth, label.health.fillAmount, 3);

        var tree = Obj("Tree").GetComponent<TreeObject>();
        // With identity rotation the drone faces +z from (10,6,100). The test relies on the Tree
        // lying ahead along that line, and two seconds of fire must take its health to zero or
        // below.
        Hover(new Vector3(10, 6, 100));
        Drone.transform.rotation = Quaternion.identity;
        TestHost.Run("down " + Ui.fireButton.name);
        TestHost.Run("wait 2");
        TestHost.Run("up " + Ui.fireButton.name);
        Assert.True(tree.health <= 0);

        Hover(new Vector3(-200, 30, 0));
        // Euler x of 60 tips forward 60 degrees below the horizon, so the bullets strike the
        // ground, and within 0.3 s at least one CloudExplosion must be active.
        Drone.transform.rotation = Quaternion.Euler(60, 0, 0);
        TestHost.Run("down " + Ui.fireButton.name);
        TestHost.Run("wait 0.3");
        Assert.True(Active("CloudExplosion") > 0);
        TestHost.Run("up " + Ui.fireButton.name);

        // The 1.1 s wait after switching clears the shared cooldown. Explosive keeps firing while
        // the button is held, so one held second brings 30 down to somewhere in 20..27. The HUD
        // array (indexed by weapon value) must match the saved PlayerInfo count.
        Ui.SetWeapon(W.Explosive);
        TestHost.Run("wait 1.1");
        TestHost.Run("down " + Ui.otherWeaponButton.name);
        TestHost.Run("wait 1");
        TestHost.Run("up " + Ui.otherWeaponButton.name);
        int left = Ui.GetAmmo()[(int)W.Explosive];
        Assert.InRange(left, 20, 27);
        Assert.Equal(left, PlayerInfo.GetWeaponAmmo(W.Explosive));

        var tower = Obj("Tower");
        var mark = tower.GetComponentInChildren<TargetLabel>(true).gameObject;
        Hover(new Vector3(-40, 30, 150));
        // The tower's TargetLabel mark shows only while the drone looks at the tower. The steps
        // are aim, turn to yaw 180 (facing -z) and aim again, each followed by 0.1 s, and they
        // expect active, inactive, active.
        foreach (var look in new[] { true, false, true })
        {
            if (look) Aim(tower);
            else Drone.transform.rotation = Quaternion.Euler(0, 180, 0);
            TestHost.Run("wait 0.1");
            Assert.Equal(look, mark.activeSelf);
        }
    }

    [Fact]
    public void SpecialWeaponsSpendAmmoAndShareTheCooldown()
    {
        Fight(4, (W.RocketSimple, 3), (W.RocketAuto, 2), (W.Shotgun, 2), (W.Bomb, 2), (W.Electromagnet, 1), (W.AirSupport, 1));
        // The array reference is kept and read after each shot, so the asserts rely on the HUD
        // updating this same array in place.
        var ammo = Ui.GetAmmo();
        var truck = Obj("Truck").GetComponent<VechicleController>();
        Hover(new Vector3(40, 30, 150));
        TestHost.Run("wait 1.1");

        Special(W.RocketSimple);
        Assert.Equal(2, ammo[(int)W.RocketSimple]);
        Assert.Equal(1, Active("Bullet3"));
        // The Shotgun fired straight after the rocket is refused by the shared cooldown, so its
        // count stays 2. After 1.1 s the next tap spends one (2 → 1) and leaves at least five
        // Bullet2 pellets active.
        Special(W.Shotgun);
        Assert.Equal(2, ammo[(int)W.Shotgun]);
        TestHost.Run("wait 1.1");
        Special(W.Shotgun);
        Assert.Equal(1, ammo[(int)W.Shotgun]);
        Assert.True(Active("Bullet2") >= 5);

        TestHost.Run("wait 1.1");
        // A single Electromagnet shot disables the truck, the jeep and the tower together and uses
        // its only charge (1 → 0).
        Special(W.Electromagnet);
        TestHost.Run("wait 0.1");
        var jeep = Obj("Jeep").GetComponent<VechicleController>();
        Assert.True(truck.isDisabled);
        Assert.True(jeep.isDisabled);
        Assert.True(Obj("Tower").GetComponent<BuildingController>().isDisabled);
        Assert.Equal(0, ammo[(int)W.Electromagnet]);

        TestHost.Run("wait 2");
        Aim(truck.gameObject);
        // The lock cursor must appear within 2.2 s of selecting RocketAuto while aimed at the
        // truck. A down alone fires at once (2 → 1), and the truck must be damaged within a
        // second.
        Ui.SetWeapon(W.RocketAuto);
        TestHost.Run("wait 2.2");
        Assert.True(Ui.lockerCursor.gameObject.activeSelf);
        float before = truck.health;
        TestHost.Run("down " + Ui.otherWeaponButton.name);
        Assert.Equal(1, ammo[(int)W.RocketAuto]);
        TestHost.Run("wait 1");
        Assert.True(truck.health < before);

        Hover(jeep.position + new Vector3(0, 20, 0));
        TestHost.Run("wait 1.1");
        // The bomb is dropped from 20 units above the jeep, and the jeep must be damaged within
        // 2.5 s.
        Special(W.Bomb);
        Assert.Equal(1, ammo[(int)W.Bomb]);
        TestHost.Run("wait 2.5");
        Assert.True(jeep.health < jeep.startHealth);

        Hover(new Vector3(300, 60, 0));
        Drone.transform.rotation = Quaternion.Euler(45, 0, 0);
        TestHost.Run("wait 1.1");
        // Air support is called from (300,60,0) pitched 45 degrees. Exactly one AirStrike is
        // active a second later, and after 5 more seconds no AirStrike or Marker is left.
        Special(W.AirSupport);
        Assert.Equal(0, ammo[(int)W.AirSupport]);
        TestHost.Run("wait 1");
        Assert.Equal(1, Active("AirStrike"));
        TestHost.Run("wait 5");
        Assert.Equal(0, Active("AirStrike"));
        Assert.Equal(0, Active("Marker"));
    }

    /// <summary>
    /// Runs the wait and counts the lines of the returned screen text that mention tank_fire. The
    /// tests treat that count as how often something fired during the span.
    /// </summary>
    static int TowerShots(float seconds)
    {
        var screen = TestHost.Run("wait " + seconds);
        return screen.Split('\n').Count(line => line.Contains("tank_fire"));
    }

    [Fact]
    public void EnemiesDriveStopNearTheDroneAndShootIt()
    {
        Fight(0);
        var truck = Obj("Truck");
        Vector3 start = truck.transform.position;
        // With angleCorr at 90, the truck must move over 5 units in 3 s and end with a yaw within
        // 5 degrees of 90.
        truck.GetComponent<VechicleController>().angleCorr = 90f;
        // A copy of the Jeep has gunRotateY off and its gun pitched 20 degrees. It must keep that
        // pitch, to one decimal, while the drone is far away at (-300,40,-300).
        var gun = Object.Instantiate(Obj("Jeep")).GetComponent<ShootingVechicle>();
        gun.gunRotateY = false;
        gun.gunRotatePoint.localEulerAngles = new Vector3(20f, 0, 0);
        Hover(new Vector3(-300, 40, -300));
        TestHost.Run("wait 3");
        Assert.True((truck.transform.position - start).magnitude > 5f);
        Assert.InRange(Mathf.DeltaAngle(truck.transform.eulerAngles.y, 90f), -5f, 5f);
        Assert.Equal(20f, gun.gunRotatePoint.localEulerAngles.x, 1);

        // Hovering 30 units above the truck: within 4 s it must stop (moving less than 1 unit over
        // the next second), and the drone must take damage, which also shows in the HUD bar below
        // 1.
        Hover(truck.transform.position + new Vector3(0, 30, 0));
        TestHost.Run("wait 4");
        Vector3 stopped = truck.transform.position;
        TestHost.Run("wait 1");
        Assert.True((truck.transform.position - stopped).magnitude < 1f);
        Assert.True(Drone.GetParam(DroneParam.Health) < Drone.GetParam(DroneParam.MaxHealth));
        Assert.True(Ui.health.fillAmount < 1f);

        var tower = Obj("Tower");
        Hover(tower.transform.position + new Vector3(0, 40, -60));
        // Truck and Jeep are hidden so that only the tower is left to fire; any tank_fire line
        // within 3 s counts.
        Obj("Truck").SetActive(false);
        Obj("Jeep").SetActive(false);
        Assert.True(TowerShots(3) > 0);

        // The wall sits at tower + (0,15,-30), halfway between the tower and the drone at tower +
        // (0,40,-60). It is 60×60 across, so it blocks the line between them. After 0.5 s to
        // settle, 3 s must pass with no tower shot.
        var wall = new GameObject("Wall");
        wall.transform.position = tower.transform.position + new Vector3(0, 15, -30);
        wall.AddComponent<BoxCollider>().size = new Vector3(60, 60, 2);
        TestHost.Run("wait 0.5");
        Assert.Equal(0, TowerShots(3));
    }

    [Fact]
    public void KillsPayWithKillTextAndPickupsWork()
    {
        Fight(4);
        // Tower and Truck are hidden, so the jeep is the only enemy left to kill.
        Obj("Tower").SetActive(false);
        Obj("Truck").SetActive(false);
        float money = PlayerInfo.Get(PlayerInfo.Param.Money);
        var jeep = Obj("Jeep").GetComponent<VechicleController>();
        // After two 1000 hits the jeep must leave exactly one BigExplosion, add exactly its price
        // to money and show a "+price" text.
        jeep.Hit(1000f);
        jeep.Hit(1000f);
        TestHost.Run("wait 0.1");
        Assert.Equal(1, Active("BigExplosion"));
        Assert.Equal(money + jeep.price, PlayerInfo.Get(PlayerInfo.Param.Money));
        Assert.Contains("+" + jeep.price, Texts());

        // After DroneHit(30), money must rise by exactly 250 within 4.5 s while the MoneyPickup no
        // longer shows. Three seconds later the drone's health must read 45.
        World.DroneHit(30f);
        money = PlayerInfo.Get(PlayerInfo.Param.Money);
        TestHost.Run("wait 4.5");
        Assert.Equal(money + 250f, PlayerInfo.Get(PlayerInfo.Param.Money));
        Assert.False(TestHost.IsShown("MoneyPickup"));
        TestHost.Run("wait 3");
        Assert.Equal(45f, Drone.GetParam(DroneParam.Health));

        // SetKill is called three times, 1.6 s apart, each time placing a new text 50 units in
        // front of the drone; each text must be present when checked.
        foreach (var kill in new[] { "+1", "+2", "+3" })
        {
            TestHost.Run("wait 1.6");
            Ui.SetKill(kill, PlayerInfo.Param.Money, Drone.transform.position + Drone.transform.forward * 50f);
            Assert.Contains(kill, Texts());
        }
    }

    [Fact]
    public void AllTargetsDestroyedWinsPaysSavesAndUnlocks()
    {
        Fight(2, (W.RocketSimple, 5));
        float money = PlayerInfo.Get(PlayerInfo.Param.Money);
        float medals = PlayerInfo.Get(PlayerInfo.Param.PremiumMoney);
        World.DroneHit(25f);
        // Loops over a copy, so the loop is unaffected if the hits change World.targets.
        foreach (var t in World.targets.ToList())
            t.GetComponent<BuildingController>().Hit(1000f);
        TestHost.Run("wait 0.1");
        // Within 0.1 s the first objective line shows its completed text. After 0.6 s more the
        // mission is over, the complete popup is open and the shooting controls are hidden.
        Assert.Contains(Localizator.s("mission_objective3_0") + " " + Localizator.s("mission_completed"), Texts());
        TestHost.Run("wait 0.6");

        Assert.True(World.isMissionComplete);
        Assert.True(Ui.missionCompletePopup.activeInHierarchy);
        Assert.False(Ui.shootings.activeInHierarchy);
        // The popup shows bonuses of 1300 money and 50 medals, and exactly those amounts are
        // added. Scene Mission3, which belongs to index 2, is stored as 1, and the next index
        // becomes Open.
        Assert.Equal("1300", TestHost.Text("BonusMoney"));
        Assert.Equal("50", TestHost.Text("BonusPremium"));
        Assert.Equal(money + 1300f, PlayerInfo.Get(PlayerInfo.Param.Money));
        Assert.Equal(medals + 50f, PlayerInfo.Get(PlayerInfo.Param.PremiumMoney));
        Assert.Equal(1f, PlayerInfo.Get("Mission3"));
        Assert.Equal(1f, MissionList.GetObjectiveComplete(2, 0));
        Assert.Equal(MissionList.MissionState.Completed, MissionList.GetState(2));
        Assert.Equal(MissionList.MissionState.Open, MissionList.GetState(3));

        // GoHangar returns to the UI scene and leaves the menu's default stage at Mission.
        TestHost.Run("call FightUIController.GoHangar");
        Assert.Equal("UI", TestHost.Scene);
        Assert.Equal(Constants.Stage.Mission, Constants.defaultStage);
    }

    [Fact]
    public void DestroyedDroneFailsAndRestoreRestartsWithMoreHealth()
    {
        Fight(0);
        // A 1000 hit destroys the drone: the mission ends, the drone object is deactivated, the
        // failed text shows, and Mission1, the scene of index 0, stays at 0.
        World.DroneHit(1000f);
        TestHost.Run("wait 0.1");
        Assert.True(World.isMissionComplete);
        Assert.False(Drone.gameObject.activeSelf);
        Assert.Contains(Localizator.s("mission_failed"), Texts());
        Assert.Equal(0f, PlayerInfo.Get("Mission1"));

        // Within 0.2 s, RestoreRestart reloads the same scene with a max health of 75, and the
        // static restartHealthBonus flag reads false after the reload.
        World.RestoreRestart();
        TestHost.Run("wait 0.2");
        Assert.Equal("Mission1", TestHost.Scene);
        Assert.False(World.isMissionComplete);
        Assert.Equal(75f, Drone.GetParam(DroneParam.MaxHealth));
        Assert.False(WorldManager.restartHealthBonus);
    }

    [Fact]
    public void CrashFriendLostZoneAndLeavingTheAreaFail()
    {
        Fight(0);
        // Pitching straight down (x 90) crashes the drone into the ground within 2 s.
        Drone.transform.rotation = Quaternion.Euler(90, 0, 0);
        TestHost.Run("wait 2");
        Assert.True(World.isMissionComplete);
        Assert.False(Drone.gameObject.activeSelf);

        Fight(2);
        // Destroying AllyTruck, a friend in mission index 2, ends the mission.
        Obj("AllyTruck").GetComponent<VechicleController>().Hit(1000f);
        TestHost.Run("wait 0.6");
        Assert.True(World.isMissionComplete);

        Fight(3);
        // Moving GeneralCar into MissionZone ends mission index 3. Once the mission is over,
        // flying out of the area shows no message.
        var general = Obj("GeneralCar");
        general.transform.position = Obj("MissionZone").transform.position;
        TestHost.Run("wait 0.6");
        Assert.True(World.isMissionComplete);
        Hover(new Vector3(1000, 40, 0));
        TestHost.Run("wait 3");
        Assert.False(Ui.msg.gameObject.activeSelf);

        Fight(0);
        // In a running mission, x 1000 lies outside the area: the leave_area warning shows within
        // 3 s, and the mission ends 8.5 s later with the message hidden.
        Hover(new Vector3(1000, 40, 0));
        TestHost.Run("wait 3");
        Assert.StartsWith(Localizator.s("leave_area"), Ui.msg.text);
        Assert.False(World.isMissionComplete);
        TestHost.Run("wait 8.5");
        Assert.True(World.isMissionComplete);
        Assert.False(Ui.msg.gameObject.activeSelf);
    }

    /// <summary>
    /// Builds a controller from MissionInfo with an empty string list and starts it. When
    /// createInstance gives null (DestroyBeforeArea with no zone, see below), null is returned and
    /// LevelStarted is skipped.
    /// </summary>
    static IMissionController Controller(Mission type, List<GameObject> targets, List<GameObject> friends, MissionAreaCollider zone = null)
    {
        var c = IMissionController.createInstance(MissionInfo.Create(type, targets, friends, new List<string>(), zone));
        c?.LevelStarted();
        return c;
    }

    [Fact]
    public void MissionResultsFollowTargetsFriendsAndZone()
    {
        Fight(0);
        var enemy = Obj("Truck");
        var friend = new GameObject("Friend");
        var targets = new List<GameObject> { enemy };
        // Destroy with one target and one friend gives NotComplete while the target is active and
        // Complete once it is inactive. Once the friend is inactive too it gives Fail, so the lost
        // friend outweighs the finished target. After LevelComplete it gives Complete again.
        var destroy = Controller(Mission.Destroy, targets, new List<GameObject> { friend });
        Assert.Equal(MissionResult.NotComplete, destroy.CheckMission());
        enemy.SetActive(false);
        Assert.Equal(MissionResult.Complete, destroy.CheckMission());
        friend.SetActive(false);
        Assert.Equal(MissionResult.Fail, destroy.CheckMission());
        destroy.LevelComplete();
        Assert.Equal(MissionResult.Complete, destroy.CheckMission());

        // With an empty target list, Destroy falls back to every enemy in GetEnemiesGO and is
        // Complete only once all of them are deactivated.
        var all = Controller(Mission.Destroy, new List<GameObject>(), new List<GameObject>());
        Assert.Equal(MissionResult.NotComplete, all.CheckMission());
        foreach (var e in World.GetEnemiesGO()) e.SetActive(false);
        Assert.Equal(MissionResult.Complete, all.CheckMission());

        // DestroyBeforeArea needs a zone; without one createInstance gives null.
        Assert.Null(Controller(Mission.DestroyBeforeArea, targets, new List<GameObject>()));
        var zone = new GameObject("Zone").AddComponent<BoxCollider>().gameObject.AddComponent<MissionAreaCollider>();
        enemy.SetActive(true);
        var area = Controller(Mission.DestroyBeforeArea, targets, new List<GameObject>(), zone);
        Assert.Equal(MissionResult.NotComplete, area.CheckMission());
        // Only a listed target entering the zone fails the mission; any other object entering
        // leaves it NotComplete, and LevelComplete still turns it into Complete.
        zone.callbackOnEnter(new GameObject("Other"));
        Assert.Equal(MissionResult.NotComplete, area.CheckMission());
        zone.callbackOnEnter(enemy);
        Assert.Equal(MissionResult.Fail, area.CheckMission());
        area.LevelComplete();
        Assert.Equal(MissionResult.Complete, area.CheckMission());
    }
}
