/*
 * Fires the drone's weapons. While the main fire button or the explosive weapon is held,
 * FixedUpdate shoots from the gun mounts in turn at the drone's shot interval. Each OnFireDownSpec
 * call fires a special weapon once and then blocks all special fire for the drone's special-shot
 * interval. Shots go through WorldManager, ammo is charged through the fight UI, and one muzzle
 * effect is moved to the mount that fired. SetUI must be called before explosive fire, because
 * that fire spends ammo through ui.
 */
using UnityEngine;
using System;
using Dordevel;
using Random = System.Random;
using UnityEngine.UI;

public class WeaponController : MonoBehaviour {
    private bool startFire, startFireExpl;
    private float lastShot;
    private float lastSpecialShot;
    private bool _reloading;
    private Transform target;
    private float pressedAt;
    private IFightUI ui;

    public void SetUI(IFightUI ui) {
        this.ui = ui;
    }

    /// <summary>
    /// This is the share of the special cooldown still left: 1 right after a shot, falling to 0 and
    /// never negative. With a 2 s interval and 0.5 s left it gives 0.25.
    /// </summary>
    public float SpecialShotReady {
        get {
            float ready = lastSpecialShot / WorldManager.instance.GetDrone().GetSpecialShotSpeed();
            return ready > 0 ? ready : 0;
        }
    }

    [Tooltip("Разброс пулемета")]
    public float scatter = 0.15f;
    [Tooltip("Места пулеметов")]
    public Transform[] gunTransform;
    public Transform[] launchersTransform;
    public Transform[] bombsTransform;
    private int gunFireIndex;
    private int launcherFireIndex;
    private int bombFireIndex;
    public Transform MainGunTransform;
    public GameObject MainGunEffect;
    public GameObject GunEffect;
    public GameObject LauncherEffect;

    private Rigidbody _rigidbody;
    private IDrone _drone;

    /// <summary>
    /// Each read moves to the next launcher mount and wraps to 0, so successive shots alternate
    /// mounts. The first read returns index 1, or 0 when there is only one mount.
    /// </summary>
    public Transform launcherPoint { get {
            launcherFireIndex++;
            if (launcherFireIndex == launchersTransform.Length)
                launcherFireIndex = 0;
            return launchersTransform[launcherFireIndex];
        } }

    /// <summary>
    /// Works the same way as launcherPoint, stepping through the bomb mounts.
    /// </summary>
    public Transform bombPoint { get {
            bombFireIndex++;
            if (bombFireIndex == bombsTransform.Length)
                bombFireIndex = 0;
            return bombsTransform[bombFireIndex];
        } }

    /// <summary>
    /// Works the same way as launcherPoint, stepping through the machine-gun mounts; the EMP also
    /// uses it.
    /// </summary>
    public Transform gunPoint { get {
            gunFireIndex++;
            if (gunFireIndex == gunTransform.Length)
                gunFireIndex = 0;
            return gunTransform[gunFireIndex];
        } }

    void Awake() {
        _rigidbody = GetComponent<Rigidbody>();
        // The IDrone comes from this same object, and its GetForward aims every shot.
        _drone = GetComponent<IDrone>();
    }

    void FixedUpdate() {
        if (startFire || startFireExpl) {
            // GetShotSpeed works as a minimum gap in seconds between shots, not as a rate. A value
            // of 0.1 allows at most one shot per 0.1 s, and only on whole physics steps.
            if (lastShot < (Time.time - WorldManager.instance.GetDrone().GetShotSpeed())) {
                lastShot = Time.time;
                Transform gun = gunPoint;
                // When both flags are set, explosive fire takes priority. It spends one explosive
                // round per shot, while plain fire spends no ammo.
                if (startFireExpl) {
                    WorldManager.instance.ShotBullet(gun.position, _drone.GetForward(), 25, 9, true, true, false, false, 300);
                    ui.SpendAmmo(Constants.Weapons.Explosive, 1);
	            }
                else {
                    WorldManager.instance.ShotBullet(gun.position, _drone.GetForward(), 3, 9, true, false, false, false, 300);
                }
                scatter = -scatter;
                ShotEffect(GunEffect, gun);
            }
        }
        // The special cooldown counts down on every step and keeps going below zero when idle; any
        // value of zero or less allows the next special shot.
        lastSpecialShot -= Time.fixedDeltaTime;
        // _reloading is cleared once less than 0.3 s of the cooldown remains.
        if(_reloading && lastSpecialShot < 0.3f) {
            _reloading = false;
        }
    }

    public void OnFireDown() {
        startFire = true;
    }
    public void OnFireUp() {
        startFire = false;
    }

    public void OnFireDownSpec(Constants.Weapons weapon, Transform target = null) {
        // Calls during the cooldown are ignored, Explosive included, so held explosive fire can
        // only begin after the cooldown ends.
        if (lastSpecialShot > 0)
            return;

        switch (weapon) {
            case Constants.Weapons.RocketSimple: {
                    Transform launcher = launcherPoint;
                    WorldManager.instance.ShotRocket(launcher.position, _drone.GetForward(), 75, 9);
                    WorldManager.instance.fightUI.SpendAmmo(weapon, 1);
                    ShotEffect(GunEffect, launcher);
                    break;
                }
            case Constants.Weapons.RocketAuto: {
                    Transform launcher = launcherPoint;
                    // RocketAuto also passes the caller's lock-on target, which defaults to null.
                    WorldManager.instance.ShotRocket(launcher.position, target, _drone.GetForward(), 90, 9);
                    WorldManager.instance.fightUI.SpendAmmo(weapon, 1);
                    ShotEffect(GunEffect, launcher);
                    break;
                }
            case Constants.Weapons.Shotgun: {
                    Transform launcher = launcherPoint;
                    // Each of five pellets gets the forward vector shifted by up to ±0.03 on every
                    // axis, and the whole volley costs one shotgun round.
                    for (int i = 0; i < 5; i++) {
                        WorldManager.instance.ShotBullet(launcher.position, _drone.GetForward() + new Vector3(UnityEngine.Random.Range(-0.03f, 0.03f),
                                                                                                          UnityEngine.Random.Range(-0.03f, 0.03f),
                                                                                                          UnityEngine.Random.Range(-0.03f, 0.03f)), 10, 9, true, false, false, true, 180);
                    }
                    WorldManager.instance.fightUI.SpendAmmo(weapon, 1);
                    ShotEffect(GunEffect, launcher);
                    break;
                }
            case Constants.Weapons.Explosive:
                // Explosive only raises the flag; firing and ammo use happen in FixedUpdate until
                // OnFireUpSpec clears it.
                startFireExpl = true;
                break;
            case Constants.Weapons.AirSupport: {
                    Transform launcher = launcherPoint;
                    WorldManager.instance.ShotMarker(launcher.position, _drone.GetForward());
                    WorldManager.instance.fightUI.SpendAmmo(weapon, 1);
                    ShotEffect(GunEffect, launcher);
                    break;
                }
            case Constants.Weapons.Bomb: {
                    Transform launcher = bombPoint;
                    WorldManager.instance.MakeBomb(launcher);
                    WorldManager.instance.fightUI.SpendAmmo(weapon, 1);
                    ShotEffect(GunEffect, launcher);
                    break;
                }
            case Constants.Weapons.Electromagnet: {
                    Transform launcher = gunPoint;
                    WorldManager.instance.MakeEMP(launcher.position);
                    WorldManager.instance.fightUI.SpendAmmo(weapon, 1);
                    ShotEffect(GunEffect, launcher);
                    break;
                }
            default:
                break;
        }
        // The cooldown starts for every weapon that reaches this line, including Explosive and
        // values that fire nothing.
        lastSpecialShot = WorldManager.instance.GetDrone().GetSpecialShotSpeed();
        _reloading = true;
    }

    void ReloadSound() {
        SoundManager.Play("tank_reload");
    }

    void ShotEffect(GameObject effectObject, Transform shotTransform) {
        // Switching the effect off and on again reruns its on-enable behaviour at the new mount,
        // even if it is still active from the last shot.
        effectObject.SetActive(false);
        effectObject.transform.position = shotTransform.position;
        effectObject.transform.eulerAngles = shotTransform.eulerAngles;
        effectObject.SetActive(true);
    }

    public void OnFireUpSpec(Constants.Weapons weapon) {
        // Only Explosive has a held state to end; other weapons fire once per press.
        switch (weapon) {
            case Constants.Weapons.Explosive:
                startFireExpl = false;
                break;
            default:
                break;
        }
    }
}
