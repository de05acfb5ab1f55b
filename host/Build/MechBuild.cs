/*
 * Builds the mech from empty objects: a gravity-free 1000 kg body with a box collider, four wheel
 * colliders and a head chain for MechPhysics, plus muzzles and effect points for WeaponController.
 * Two cameras are made with MissionScene's Child and Camera3 helpers. The root is returned to
 * MissionScene, which uses it in place of the drone.
 */
using UnityEngine;
using static MissionScene;

/// <summary>
/// The sixth mission's vehicle. The head mount turns the head's local x axis downwards, so head x
/// is yaw and gun y (about the head's y axis) is pitch, as MechPhysics turns them.
/// </summary>
public static class MechBuild
{
    public static GameObject Build(Vector3 pos)
    {
        var mech = new GameObject("Mech");
        // Layer 8, the same layer the drone is put on.
        mech.layer = 8;
        mech.transform.position = pos;
        var rb = mech.AddComponent<Rigidbody>();
        rb.useGravity = false;
        rb.mass = 1000f;
        rb.drag = 2f;
        var box = mech.AddComponent<BoxCollider>();
        box.size = new Vector3(4, 3, 5);
        box.center = new Vector3(0, 2, 0);

        var physics = mech.AddComponent<MechPhysics>();
        // Added disabled, so MechPhysics does not update until something enables it.
        physics.enabled = false;
        physics.Rigidbody = rb;
        physics.RotatePoint = Child("RotatePoint", mech.transform, Vector3.zero);
        // One wheel near each corner of the body: 2 units to either side, 1.8 forward or back, and
        // half a unit up.
        var wheels = new[] { new Vector3(-2, 0.5f, 1.8f), new Vector3(2, 0.5f, 1.8f), new Vector3(-2, 0.5f, -1.8f), new Vector3(2, 0.5f, -1.8f) };
        physics.Wheels = new WheelCollider[wheels.Length];
        for (int i = 0; i < wheels.Length; i++)
        {
            physics.Wheels[i] = Child("Wheel" + (i + 1), mech.transform, wheels[i]).AddComponent<WheelCollider>();
        }

        var mount = Child("HeadMount", mech.transform, new Vector3(0, 4, 0));
        mount.transform.localEulerAngles = new Vector3(0, 0, -90);
        var head = Child("Head", mount.transform, Vector3.zero);
        var gun = Child("MainGun", head.transform, Vector3.zero);
        // The gun's +90 about z undoes the mount's -90, so with the head unturned the gun and its
        // muzzles face the mech's forward.
        gun.transform.localEulerAngles = new Vector3(0, 0, 90);
        physics.Head = head;
        physics.MainGun = gun;

        var mc = mech.AddComponent<MechController>();
        // TargetPoint rides 3 units ahead on the gun, so it follows both head yaw and gun pitch.
        mc.TargetPoint = Child("TargetPoint", gun.transform, new Vector3(0, 0, 3)).transform;

        var wc = mech.AddComponent<WeaponController>();
        var g = gun.transform;
        wc.gunTransform = new[] { Child("GunLeft", g, new Vector3(-0.6f, 0, 3.2f)).transform,
            Child("GunRight", g, new Vector3(0.6f, 0, 3.2f)).transform };
        wc.launchersTransform = new[] { Child("LauncherLeft", g, new Vector3(-1.2f, 0.4f, 3)).transform,
            Child("LauncherRight", g, new Vector3(1.2f, 0.4f, 3)).transform };
        wc.bombsTransform = new[] { Child("BombPoint", g, new Vector3(0, -0.5f, 3)).transform };
        wc.MainGunTransform = Child("MainGunMuzzle", g, new Vector3(0, 0, 3.2f)).transform;
        // The three effect points sit on the mech root, not the gun, so they do not turn with it.
        wc.MainGunEffect = Child("MainGunEffect", mech.transform, Vector3.zero);
        wc.GunEffect = Child("GunEffect", mech.transform, Vector3.zero);
        wc.LauncherEffect = Child("LauncherEffect", mech.transform, Vector3.zero);

        Camera3("FrontCamera", g, new Vector3(0, 0.6f, 1), Vector3.zero, 0);
        // Placed 8 units above the body and pitched 90 degrees to look straight down. Its depth of
        // 1 draws it after the front camera.
        Camera3("BottomCamera", mech.transform, new Vector3(0, 8, 0), new Vector3(90, 0, 0), 1);
        return mech;
    }
}
