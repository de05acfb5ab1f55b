/*
 * Fills a scene by hand. It picks a layout from the scene's place in the list, then creates the
 * ground, play area, player vehicle, camera rig and HUD, a fixed set of enemies and pickups, and
 * the layout's targets. Last it makes the WorldManager with its pool components and gives it the
 * references built before, so those objects must already exist. The static helpers make bare
 * objects with colliders, and MechBuild reuses Child and Camera3.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// One level for every mission scene: ground, game area, the player's drone with its three cameras,
/// the HUD, the world manager with its pools, enemies, a tree and pickups. The mission's type,
/// targets and friends follow the scene's place in Constants.missionScenes.
/// </summary>
public static class MissionScene
{
    public static void Build(string name)
    {
        // A name not in the list gives -1, which falls back to layout 0 and with it the tutorial.
        int index = System.Array.IndexOf(Constants.missionScenes, name);
        if (index < 0) index = 0;

        // A 10 unit thick slab centred 5 below its origin, so its top face is at y = 0.
        var ground = Box("Ground", null, new Vector3(0, 0, 0), new Vector3(4000, 10, 4000), new Vector3(0, -5, 0));
        ground.AddComponent<LandCollider>();

        // Centred 300 up with a height of 600, the area spans y 0 to 600 and 800 to either side of
        // the origin. Layer 2 is Unity's Ignore Raycast layer.
        var area = Box("GameArea", null, Vector3.zero, new Vector3(1600, 600, 1600), new Vector3(0, 300, 0));
        area.layer = 2;
        area.GetComponent<BoxCollider>().isTrigger = true;
        area.AddComponent<GameAreaColliderController>();

        // Layout 5 swaps in the mech at the origin; every other layout gets the drone at (0, 40,
        // 0).
        var drone = index == 5 ? MechBuild.Build(Vector3.zero) : BuildDrone();

        var rig = new GameObject("DroneCamera");
        // The vehicle's position is copied once; the rig is not parented to the vehicle.
        rig.transform.position = drone.transform.position;
        rig.AddComponent<DroneCameraController>();
        // Depth 2 is above the front camera's 0 and the bottom camera's 1, so this camera renders
        // last. The tag lets Camera.main find it.
        var main = Camera3("MainCamera", rig.transform, new Vector3(0, 4, -15), Vector3.zero, 2);
        main.tag = "MainCamera";
        var arrow = new GameObject("arrow");
        arrow.transform.SetParent(rig.transform, false);
        arrow.transform.localPosition = new Vector3(0, 2, 5);
        // An empty child 5 ahead of and 2 above the rig, left inactive.
        arrow.SetActive(false);

        var canvas = new GameObject("Canvas", typeof(RectTransform));
        canvas.AddComponent<Canvas>();
        var ui = FightHud.Build(canvas.transform);

        var tower = Building("Tower", new Vector3(-40, 0, 300), new Vector3(4, 14, 4), 40f, 300);
        var towerGun = Child("TowerGun", tower.transform, new Vector3(0, 12, 0));
        var mg = tower.AddComponent<MachineGunTower>();
        mg.gunPosition = towerGun.transform;
        mg.attackRadius = 150f;
        mg.minDamage = mg.maxDamage = 1f;

        // With looping on, the truck's route runs to z 450 and back to its starting point.
        var truck = Vehicle("Truck", new Vector3(40, 0, 250), 35f, 200, true,
            new[] { new Vector3(40, 0, 450), new Vector3(40, 0, 250) }, true);
        // GetComponent finds the controller that Vehicle added.
        truck.GetComponent<VechicleController>().stopRadius = 60f;
        var shooter = truck.AddComponent<ShootingEnemyController>();
        shooter.attackRadius = 80f;
        shooter.attackSucces = 0.8f;
        shooter.minDamage = 1f;
        shooter.maxDamage = 2f;
        shooter.minReloadTime = 1.5f;
        shooter.maxReloadTime = 2.5f;

        // An empty route gives the jeep an empty waypoint array.
        var jeep = Vehicle("Jeep", new Vector3(60, 0, 350), 25f, 250, true, new Vector3[0], false);
        var turret = Child("JeepGun", jeep.transform, new Vector3(0, 1.5f, 0));
        var muzzle = Child("JeepMuzzle", turret.transform, new Vector3(0, 0, 3));
        var sv = jeep.AddComponent<ShootingVechicle>();
        sv.gunRotatePoint = turret.transform;
        sv.gunPosition = muzzle.transform;
        sv.gunRotateX = sv.gunRotateY = true;
        sv.attackRadius = 150f;
        sv.minDamage = sv.maxDamage = 1f;

        var tree = Box("Tree", null, new Vector3(10, 0, 150), new Vector3(2, 12, 2), new Vector3(0, 6, 0));
        tree.layer = 16;
        tree.AddComponent<TreeObject>();

        // All three pickups hang at y 40, the drone's starting height, in a line ahead of it at z
        // 120, 170 and 220.
        Pickup("MoneyPickup", new Vector3(0, 40, 120), CollectableItem.CollectableItemType.Money);
        Pickup("HealthPickup", new Vector3(0, 40, 220), CollectableItem.CollectableItemType.Health);
        var card = Pickup("CardPickup", new Vector3(0, 40, 170), CollectableItem.CollectableItemType.Card);
        card.card = 2;
        // The part cycles with the layout: index 0 gives part 1, index 4 gives part 2 and index 5
        // gives part 3.
        card.part = index % 3 + 1;

        var targets = new List<GameObject>();
        var friends = new List<GameObject>();
        MissionAreaCollider zone = null;
        Mission type = Mission.Destroy;
        // The truck, jeep and tower exist in every layout; a case only decides which objects
        // become targets and friends. The default case serves index 5 and any later one.
        switch (index)
        {
            case 0:
                targets.Add(Building("Warehouse1", new Vector3(0, 0, 400), new Vector3(12, 6, 12), 60f, 500));
                targets.Add(Building("Warehouse2", new Vector3(25, 0, 430), new Vector3(12, 6, 12), 60f, 500));
                break;
            case 1:
                targets.Add(jeep);
                targets.Add(tower);
                break;
            case 2:
                targets.Add(Building("OilTank1", new Vector3(0, 0, 400), new Vector3(8, 8, 8), 50f, 500));
                targets.Add(Building("OilTank2", new Vector3(-25, 0, 420), new Vector3(8, 8, 8), 50f, 500));
                // The friendly truck has price 0 and enemy false, so it gets no EnemyController.
                friends.Add(Vehicle("AllyTruck", new Vector3(-80, 0, 150), 20f, 0, false,
                    new[] { new Vector3(-80, 0, 600) }, false));
                break;
            case 3:
                // The general's car drives from z 300 to (150, 0, 40). The zone box, centred 10
                // above (150, 0, 50), spans x 130 to 170, z 30 to 70 and y 0 to 20, so the route's
                // end lies inside it.
                type = Mission.DestroyBeforeArea;
                targets.Add(Vehicle("GeneralCar", new Vector3(150, 0, 300), 30f, 1000, true,
                    new[] { new Vector3(150, 0, 40) }, false));
                var z = Box("MissionZone", null, new Vector3(150, 0, 50), new Vector3(40, 20, 40), new Vector3(0, 10, 0));
                z.layer = 2;
                z.GetComponent<BoxCollider>().isTrigger = true;
                zone = z.AddComponent<MissionAreaCollider>();
                break;
            case 4:
                targets.Add(Building("Helicopter1", new Vector3(0, 0, 400), new Vector3(6, 4, 12), 40f, 600));
                targets.Add(Building("Helicopter2", new Vector3(30, 0, 400), new Vector3(6, 4, 12), 40f, 600));
                break;
            default:
                targets.Add(truck);
                targets.Add(Vehicle("Truck2", new Vector3(-20, 0, 500), 35f, 200, true,
                    new[] { new Vector3(-20, 0, 300), new Vector3(-20, 0, 500) }, true));
                break;
        }

        var world = new GameObject("WorldManager");
        world.AddComponent<BulletsManager>();
        world.AddComponent<BombManager>();
        world.AddComponent<EMPManager>();
        world.AddComponent<MarkerManager>();
        world.AddComponent<ExplosionManager>();
        var wm = world.AddComponent<WorldManager>();
        wm.mission = type;
        wm.targets = targets;
        wm.friends = friends;
        wm.missionZone = zone;
        wm.healthBonus = 100f;
        var objective = new WorldManager.ObjectiveTargets();
        // The target references are copied into the one objective group, so the group and
        // wm.targets are separate lists holding the same objects.
        objective.objects.AddRange(targets);
        wm.objectiveTargets = new List<WorldManager.ObjectiveTargets> { objective };
        wm.drone = drone.GetComponent<IDrone>();
        wm.droneCamera = rig.GetComponent<DroneCameraController>();
        wm.fightUI = ui;
        wm.gameArea = area.GetComponent<GameAreaColliderController>();
        // Only layout 0 adds the tutorial, which receives the world object and the HUD controller.
        if (index == 0) TutorialBuild.Build(world, ui);
        AmbientBuild.Build();
    }

    static GameObject BuildDrone()
    {
        var drone = new GameObject("Drone");
        drone.layer = 8;
        drone.transform.position = new Vector3(0, 40, 0);
        var rb = drone.AddComponent<Rigidbody>();
        rb.useGravity = false;
        var box = drone.AddComponent<BoxCollider>();
        box.size = new Vector3(3, 1, 3);
        drone.AddComponent<DronePhysics>();
        var dc = drone.AddComponent<DroneController>();
        dc.TargetPoint = Child("TargetPoint", drone.transform, Vector3.zero).transform;

        var wc = drone.AddComponent<WeaponController>();
        wc.gunTransform = new[] { Child("GunLeft", drone.transform, new Vector3(-1, -0.3f, 2.5f)).transform,
            Child("GunRight", drone.transform, new Vector3(1, -0.3f, 2.5f)).transform };
        wc.launchersTransform = new[] { Child("LauncherLeft", drone.transform, new Vector3(-1.5f, -0.3f, 2.5f)).transform,
            Child("LauncherRight", drone.transform, new Vector3(1.5f, -0.3f, 2.5f)).transform };
        wc.bombsTransform = new[] { Child("BombPoint", drone.transform, new Vector3(0, -1.5f, 0)).transform };
        wc.MainGunTransform = Child("MainGun", drone.transform, new Vector3(0, -0.3f, 2.5f)).transform;
        wc.MainGunEffect = Child("MainGunEffect", drone.transform, Vector3.zero);
        wc.GunEffect = Child("GunEffect", drone.transform, Vector3.zero);
        wc.LauncherEffect = Child("LauncherEffect", drone.transform, Vector3.zero);

        Camera3("FrontCamera", drone.transform, new Vector3(0, 0, 1.6f), Vector3.zero, 0);
        Camera3("BottomCamera", drone.transform, new Vector3(0, -0.6f, 0), new Vector3(90, 0, 0), 1);
        return drone;
    }

    /// <summary>
    /// Each camera also gets a BlurOptimized added disabled. Depth sets the draw order among the
    /// three cameras.
    /// </summary>
    internal static GameObject Camera3(string name, Transform parent, Vector3 local, Vector3 euler, int depth)
    {
        var go = Child(name, parent, local);
        go.transform.localEulerAngles = euler;
        go.AddComponent<Camera>().depth = depth;
        go.AddComponent<BlurOptimized>().enabled = false;
        return go;
    }

    internal static GameObject Child(string name, Transform parent, Vector3 local)
    {
        var go = new GameObject(name);
        // Passing false keeps local values, so the local position below is relative to the parent.
        go.transform.SetParent(parent, false);
        go.transform.localPosition = local;
        return go;
    }

    static GameObject Box(string name, Transform parent, Vector3 pos, Vector3 size, Vector3 center)
    {
        var go = new GameObject(name);
        // When a parent is given, pos is still applied as a world position after parenting. Every
        // call here passes null.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = pos;
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        return go;
    }

    static GameObject Building(string name, Vector3 pos, Vector3 size, float health, long price)
    {
        // Centring the collider at half height puts the building's base at pos: the 14 high tower
        // spans y 0 to 14.
        var go = Box(name, null, pos, size, new Vector3(0, size.y / 2, 0));
        var b = go.AddComponent<BuildingController>();
        b.health = health;
        b.price = price;
        go.AddComponent<EnemyController>();
        return go;
    }

    static GameObject Vehicle(string name, Vector3 pos, float health, long price, bool enemy, Vector3[] route, bool loop)
    {
        // Raised 1.5, half the box's height of 3, so its bottom rests at pos.y.
        var go = Box(name, null, pos + new Vector3(0, 1.5f, 0), new Vector3(4, 3, 8), Vector3.zero);
        var rb = go.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.mass = 1000f;
        rb.drag = 1f;
        var v = go.AddComponent<VechicleController>();
        v.health = health;
        v.price = price;
        v.isEnemy = enemy;
        v.speed = 5f;
        v.loopWaypoints = loop;
        var points = new Transform[route.Length];
        for (int i = 0; i < route.Length; i++)
        {
            // Waypoints are new root objects named after the vehicle, one per route point in
            // order.
            var p = new GameObject(name + "Waypoint" + (i + 1));
            p.transform.position = route[i];
            points[i] = p.transform;
        }
        v.waypoints = points;
        // Only enemy vehicles get EnemyController.
        if (enemy) go.AddComponent<EnemyController>();
        return go;
    }

    static CollectableItem Pickup(string name, Vector3 pos, CollectableItem.CollectableItemType type)
    {
        var go = Box(name, null, pos, new Vector3(6, 6, 6), Vector3.zero);
        // A 6 unit trigger cube on the Ignore Raycast layer: it reports overlaps without blocking
        // movement.
        go.layer = 2;
        go.GetComponent<BoxCollider>().isTrigger = true;
        var item = go.AddComponent<CollectableItem>();
        item.Type = type;
        return item;
    }
}
