/*
 * Drives the in-fight HUD for the player's drone: it wires touch buttons to the drone's weapon
 * controller, keeps per-weapon ammo counts, cycles weapons, places the crosshair and runs
 * auto-target locking. SetDrone must run first, because it caches components, reads ammo,
 * registers the pointer handlers, builds the mission texts and picks the starting weapon. UpdateUI
 * returns early until a drone is set, and SetControlEnabled uses the triggers that SetDrone
 * creates. Ammo lives in ammoCount, indexed by weapon enum value; SpendAmmo changes it, persists
 * it and refreshes the buttons through UpdateAmmo. Update moves the crosshair and lock cursor
 * every frame, FixedUpdate refreshes mission progress text, and pausing sets Time.timeScale.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Dordevel;

public class FightUIController : IFightUI {
    [Tooltip("Джойстик управления")]
    public VirtualJoystick joystick;
    [Tooltip("Управление акселерометром")]
    public AccelerometerControl accel;
    [Tooltip("Кнопка выстрела из пулемета")]
    public GameObject fireButton;
    [Tooltip("Кнопка выстрела из супер-оружия")]
    public GameObject otherWeaponButton;
    [Tooltip("Кнопка смены оружия")]
    public GameObject switchWeapon;
    [Tooltip("Покупка патронов за премиум")]
    public GameObject refillIcon;
    public Image shotAddIcon;
    [Tooltip("Иконка оружия")]
    public Image switchWeaponIcon;
    [Tooltip("Кол-во патронов")]
    public Text ammoCountText;
    [Tooltip("Progress здоровья")]
    public Image health;
    [Tooltip("Прицел самолета")]
    public RectTransform cross;
    private Image crossImage;
    [Tooltip("Кнопка смены камеры")]
    public GameObject toggleCam;
    public TrainCabine cabine;
    [Tooltip("Расстояние")]
    public Text distanceText;
    [Tooltip("Миссия")]
    public Text missionText;
    [Tooltip("Текстовое поле, куда выводится сообщение")]
    public Text msg;
    [Tooltip("Экран туториала")]
    public TutorialHighlight tutorial;
    [Tooltip("Можно ли на этом уровне докупать патроны")]
    public bool canRefillAtLevel = true;
    public GameObject missionCompletePopup;

    public Sprite[] weaponButtons;
    public Sprite[] weaponCursors;

    public GameObject shootings;
    public GameObject healthAll;
    public GameObject missionInfo;

    /// <summary>
    /// Current ammo per weapon, indexed by casting a Constants.Weapons value to int; sized by the
    /// number of enum names, so it covers indices zero up to that count minus one.
    /// </summary>
    private int[] ammoCount =
        new int[Enum.GetNames(typeof(Constants.Weapons)).Length];

    /// <summary>
    /// Ammo each weapon had when ReadAmmo ran; weapon cycling and refill offers test this, not
    /// current ammo, so a weapon that started with ammo stays selectable after it runs dry.
    /// </summary>
    private int[] initAmmoCount =
        new int[Enum.GetNames(typeof(Constants.Weapons)).Length];

    /// <summary>
    /// Starts at 1; SetDrone's SwitchWeaponReal(false) moves forward from here to the next weapon
    /// that started with ammo.
    /// </summary>
    private int choosenWeaponId = 1;
    private Constants.Weapons choosenWeapon;

    private EventTrigger triggerMachineGun;
    private EventTrigger triggerOtherWeapon;

    private IDrone drone;
    private WeaponController droneFire;
    public GameObject enemyLabelTpl;
    public GameObject friendLabelTpl;
    public GameObject autotargetLabelTpl;
    public RadarController radar;

    private List<GameObject> targets = new List<GameObject>();

    /// <summary>
    /// Square of maxLockDistance, compared against squared canvas-space distances so Update needs
    /// no square root; the default 100 gives 10000.
    /// </summary>
    private float maxLockDistance2;
    public float maxLockDistance = 100;
    /// <summary>
    /// Time.time at which the current lock finishes, two seconds after it was acquired; zero means
    /// nothing is locked.
    /// </summary>
    private float unlockTime;
    private GameObject locked;
    public Image lockerCursor;
    private RectTransform lockerCursorRT;

    private Text MissionTargetsText = null;
    private List<Text> ObjectivesText = null;
    public AccelCalibrate AccelCalibrate;

    public FightInventoryPanel FightInventoryPanel;
    public PersMove BodyMove;
    public PersMove RotateMove;
    public Image SpecialShootShadow;

    public RefillWindow RefillWindow = null;

    public Transform KillTextParent;
    /// <summary>
    /// Pool of kill-reward texts found under KillTextParent, reused in turn by SetKill;
    /// _moneyKillIndex is where the next search starts.
    /// </summary>
    private KillTextObject[] _moneyKillObjects;

    private int _moneyKillIndex;
    /// <summary>
    /// True while the special-shot hint has not yet been completed; the PlayerPrefs value 1 marks
    /// it done.
    /// </summary>
    private bool _specialShotTutorial;
    private int _specialShotCounter;
    private DronePhysics dPhysics;

    /// <summary>
    /// Copies saved ammo into both arrays and shows the switch button if any weapon has ammo;
    /// SetDrone later sets both weapon buttons from the total anyway.
    /// </summary>
    public override void ReadAmmo() {
        otherWeaponButton.SetActive(false);
        for (var i = 0; i < initAmmoCount.Length; i++) {
            initAmmoCount[i] = PlayerInfo.GetWeaponAmmo((Constants.Weapons) i, false);
            ammoCount[i] = initAmmoCount[i];
            if (initAmmoCount[i] > 0) {
                switchWeapon.SetActive(true);
            }
        }
    }

    public override void SetDrone(IDrone drone) {
        maxLockDistance2 = maxLockDistance * maxLockDistance;
        lockerCursorRT = lockerCursor.GetComponent<RectTransform>();
        crossImage = cross.GetComponent<Image>();
        // The hint runs unless the stored value is exactly 1, so a missing key counts as not yet
        // shown.
        _specialShotTutorial =
            PlayerPrefs.GetInt("SpecialShotTutorial", 0) != 1;
        SetMessage(null);
        tutorial.Hide();
        missionCompletePopup.SetActive(false);

        // Half the screen size converted from pixels to canvas units by dividing by the HUD scale;
        // a width of 1080 at scale 1.5 gives 540 / 1.5 = 360.
        CENTER_SCREEN = new Vector2(Screen.width / 2 / transform.localScale.x,
            Screen.height / 2 / transform.localScale.y);
        this.drone = drone;
        drone.SetJoystick(this);
        dPhysics = drone.GetComponent<DronePhysics>();
        droneFire = drone.GetMachineGun();
        droneFire.SetUI(this);
        ReadAmmo();
        // The machine-gun button gets separate PointerDown and PointerUp entries, so holding the
        // button keeps droneFire in its fire-down state until release.
        triggerMachineGun = fireButton.transform.GetOrAddComponent<EventTrigger>();

        var pointerDown = new EventTrigger.Entry();
        pointerDown.eventID = EventTriggerType.PointerDown;
        pointerDown.callback.AddListener((eventData) => droneFire.OnFireDown());
        triggerMachineGun.triggers.Add(pointerDown);
        var pointerUp = new EventTrigger.Entry();
        pointerUp.eventID = EventTriggerType.PointerUp;
        pointerUp.callback.AddListener((eventData) => droneFire.OnFireUp());
        triggerMachineGun.triggers.Add(pointerUp);

        // The special-weapon button checks ammo on press: with ammo it fires, and when empty it
        // offers a refill if the level allows.
        triggerOtherWeapon = otherWeaponButton.transform.GetOrAddComponent<EventTrigger>();
        var pointerDownS = new EventTrigger.Entry();
        pointerDownS.eventID = EventTriggerType.PointerDown;
        pointerDownS.callback.AddListener((eventData) => {
            if (ammoCount[choosenWeaponId] > 0) {
                // Every weapon except RocketAuto fires at once; RocketAuto fires only after the
                // lock timer has started and run out, passing the locked target's transform.
                if (choosenWeapon != Constants.Weapons.RocketAuto ||
                    (Time.time >= unlockTime && unlockTime > 0)) {
                    droneFire.OnFireDownSpec(choosenWeapon, locked != null ? locked.transform : null);

                    // Counts special shots while the hint is pending; on the third it pauses and
                    // points at the switch button, and SwitchWeaponReal later closes the hint and
                    // resumes.
                    if (_specialShotTutorial) {
                        _specialShotCounter++;
                        if (_specialShotCounter == 3) {
                            PauseGame();
                            WorldManager.instance.StopCoroutine(
                                "HideHint");
                            tutorial.Hide();
                            tutorial.Show(
                                switchWeapon,
                                new Vector2(0.6f, 0.6f),
                                Localizator.s(
                                    "tutor_special_shot"),
                                TutorialHighlight.Direction
                                    .FromTop,
                                null,
                                null);
                        }

                    }

                }else if (choosenWeapon == Constants.Weapons.RocketAuto) {
                    // RocketAuto pressed before a lock is done fires a plain rocket with no
                    // target; a negative count adds ammo, so the two calls raise RocketSimple by
                    // one and lower RocketAuto by one.
                    droneFire.OnFireDownSpec(Constants.Weapons.RocketSimple, null);
                    WorldManager.instance.fightUI.SpendAmmo(Constants.Weapons.RocketSimple,-1);
                    WorldManager.instance.fightUI.SpendAmmo(Constants.Weapons.RocketAuto,1);
                }
            }
            else if (ammoCount[choosenWeaponId] <= 0 && canRefillAtLevel)
                ShowRefillDialog();
        });
        triggerOtherWeapon.triggers.Add(pointerDownS);
        var pointerUpS = new EventTrigger.Entry();
        pointerUpS.eventID = EventTriggerType.PointerUp;
        // Release always goes to the currently chosen weapon, so switching weapons between press
        // and release sends the release to the new one.
        pointerUpS.callback.AddListener((eventData) => droneFire.OnFireUpSpec(choosenWeapon));
        triggerOtherWeapon.triggers.Add(pointerUpS);

        // The mission description key is built from the scene index plus one.
        missionText.text = Localizator.s("mission_descr" + (Constants.currentScene + 1)).ToUpper();
        string s = string.Empty;
        // Destroy missions without allies show destroyed targets, counted as entries that have
        // become null, against the list size; with allies they show surviving allies instead.
        if (WorldManager.instance.mission == Mission.Destroy && WorldManager.instance.friends.Count == 0) {
            s += Localizator.s("TARGETDESTROYED") + " : ";
            s += WorldManager.instance.targets.Count(x => x == null) + "/" + WorldManager.instance.targets.Count;
        }
        if (WorldManager.instance.mission == Mission.Destroy && WorldManager.instance.friends.Count != 0) {
            if (s != string.Empty)
                s += '\n';
            s += Localizator.s("allies_remain") + " : ";
            s += WorldManager.instance.friends.Count(x => x != null) + "/" + WorldManager.instance.friends.Count;
        }

        if (s != string.Empty) {
            // The extra text lines are clones of missionText placed under the same parent, so they
            // take its style and layout.
            MissionTargetsText = Instantiate(missionText, missionText.transform.parent);
            MissionTargetsText.text = s;
        }

        // Element 0 of ObjectivesText is the header, and objective i is written at index i + 1;
        // FixedUpdate relies on the same offset.
        if (WorldManager.instance.objectives.Count > 0) {
            ObjectivesText = new List<Text>();
            ObjectivesText.Add(Instantiate(missionText, missionText.transform.parent));
            ObjectivesText[0].text = (Localizator.s("mission_objective") + ":").ToUpper();
        }
        // An objective reads as completed when its completed count equals its target count, and
        // otherwise shows completed/target, for example 2/5.
        for (int i = 0; i < WorldManager.instance.objectives.Count; i++) {
            if (WorldManager.instance.objectivesCompletedCount[i] == WorldManager.instance.objectivesCount[i])
                s = MissionList.GetObjective(Constants.currentScene, i) + " " + Localizator.s("mission_completed");
            else
                s = MissionList.GetObjective(Constants.currentScene, i) + " " + WorldManager.instance.objectivesCompletedCount[i] + "/" + WorldManager.instance.objectivesCount[i];
            ObjectivesText.Add(Instantiate(missionText, missionText.transform.parent));
            ObjectivesText[i + 1].text = s;
        }
        // Picks the first weapon after the default index that started with ammo and refreshes the
        // whole HUD.
        SwitchWeaponReal(false);
        AccelCalibrate.Calibrate();
        _moneyKillObjects = KillTextParent.GetComponentsInChildren<KillTextObject>();
        _moneyKillIndex = 0;
        foreach (var t in _moneyKillObjects) {
            t.Init(this);
        }
        // With no ammo for any weapon, both the special-fire and switch buttons are hidden for the
        // fight.
        if (initAmmoCount.Sum() <= 0) {
            otherWeaponButton.SetActive(false);
            switchWeapon.SetActive(false);
        } else {
            otherWeaponButton.SetActive(true);
            switchWeapon.SetActive(true);
        }
    }

    /// <summary>
    /// Both shop callbacks reopen the refill dialog, so after the shop closes the player sees the
    /// price offer again.
    /// </summary>
    private void OnShopClosed() {
        ShowRefillDialog();
    }

    private void OnBuySuccess() {
        Analytics.LogEvent("RefillBuyPremium", new Dictionary<string, object>() {
            {"Id", Constants.currentScene},
            {"Weapon", choosenWeapon.ToString()},
            {"Buyed", ShopWindow.lastBuyedItem}
        });
        ShowRefillDialog();
    }

    /// <summary>
    /// Pauses time and shows the premium balance panel, then offers a refill for the chosen weapon
    /// at the price and count from WeaponList.
    /// </summary>
    private void ShowRefillDialog() {
        PauseGame();
        TopPanel.Show();
        int price = WeaponList.GetFlightPrice(choosenWeapon);
        int refillCnt = WeaponList.GetFlightCount(choosenWeapon);
        // On confirm, the premium price is deducted and refillCnt ammo is added through a negative
        // SpendAmmo; either choice hides the panel and resumes time.
        RefillWindow.Show(PlayerInfo.Param.PremiumMoney, price, () => {
            PlayerInfo.Add(PlayerInfo.Param.PremiumMoney, -price);
            SpendAmmo(choosenWeapon, -refillCnt);
            ResumeGame();
            TopPanel.Hide();
        }, () => {
            TopPanel.Hide();
            ResumeGame();
        });
    }

    public void ShowMissionInfo() {
        PauseGame();
        Popup.Show(PopupBuilder.Create().SetTitle(MissionList.GetName(Constants.currentScene)).
            SetText(MissionList.GetDescr(Constants.currentScene)).SetFirstButton(Localizator.s("button_ok"), () => {
                ResumeGame();
            }).SetCloseButton(true, () => { ResumeGame(); }).SetCanBackgroundClose(true));
    }

    /// <summary>
    /// Time.timeScale 0 stops Time.time and FixedUpdate, so the lock timer and mission text updates
    /// freeze while paused.
    /// </summary>
    public override void PauseGame() {
        Time.timeScale = 0f;
    }

    public override void ResumeGame() {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// Pauses only when WorldManager.pauseGameAtPopups is set, but the window's close callback
    /// always resumes.
    /// </summary>
    public void ShowPause() {
        SoundManager.Play("click");
        WindowPauseController.Show(() => {
            ResumeGame();
            TopPanel.Hide();
        }, false);
        if (WorldManager.pauseGameAtPopups) {
            PauseGame();
        }
    }

    /// <summary>
    /// Subtracts cnt, so a negative cnt adds ammo; the new value is saved to PlayerInfo at once,
    /// and the return value tells whether any ammo is left.
    /// </summary>
    public override bool SpendAmmo(Constants.Weapons ofType, int cnt = 1) {
        ammoCount[(int) ofType] -= cnt;
        PlayerInfo.SetWeaponAmmo(ofType, ammoCount[(int) ofType]);
        UpdateAmmo();
        return ammoCount[(int) ofType] > 0;
    }

    /// <summary>
    /// Returns the live array, not a copy, so changes made through it bypass SpendAmmo's save and
    /// UI refresh.
    /// </summary>
    public override int[] GetAmmo() {
        return ammoCount;
    }

    /// <summary>
    /// The bottom camera switches to bombs if bombs started with ammo and remembers the previous
    /// weapon; leaving it restores that weapon once and clears the memory.
    /// </summary>
    public void ChangeCam() {
        WorldManager.instance.droneCamera.ToggleCam();
        if (WorldManager.instance.droneCamera.GetCurrentCam() == DroneCameraController.CamType.Bottom) {
            if (initAmmoCount[(int) Constants.Weapons.Bomb] > 0) {
                previousWeapon = choosenWeapon;
                SetWeapon(Constants.Weapons.Bomb);
            }
        } else {
            if (previousWeapon != Constants.Weapons.None) {
                SetWeapon(previousWeapon);
                previousWeapon = Constants.Weapons.None;
            }
        }

        // The cabin model is shown only while the front camera is active.
        if (cabine != null) {
            cabine.gameObject.SetActive(WorldManager.instance.droneCamera.GetCurrentCam() ==
                                        DroneCameraController.CamType.Front);
        }

        UpdateUI();
    }

    /// <summary>
    /// Turns the fire triggers, joystick, camera toggle and HUD groups on or off together; the
    /// triggers exist only after SetDrone.
    /// </summary>
    public override void SetControlEnabled(bool isEnabled) {
        if (!isEnabled) {
            triggerMachineGun.enabled = false;
            triggerOtherWeapon.enabled = false;
            joystick.enabled = false;
            joystick.gameObject.SetActive(false);
            toggleCam.SetActive(false);
            shootings.SetActive(false);
            healthAll.SetActive(false);
            missionInfo.SetActive(false);
        } else {
            triggerMachineGun.enabled = true;
            triggerOtherWeapon.enabled = true;
            joystick.enabled = true;
            joystick.gameObject.SetActive(true);
            toggleCam.SetActive(true);
            shootings.SetActive(true);
            healthAll.SetActive(true);
            missionInfo.SetActive(true);
        }
    }

    public override VirtualJoystick GetJoystick() {
        return joystick;
    }

    public override AccelerometerControl GetAccel() {
        return accel;
    }

    public override GameObject GetFire() {
        return fireButton;
    }

    /// <summary>
    /// Refreshes the ammo count and button state for the chosen weapon; the special-fire button is
    /// switched on first and hidden again only when no ammo is left at all.
    /// </summary>
    private void UpdateAmmo() {
        ammoCountText.text = ammoCount[choosenWeaponId].ToString();
        otherWeaponButton.SetActive(true);
        // Weapon index 0 never counts as empty here, so its cursor icon stays and no refill or
        // auto-switch happens for it.
        if (ammoCount[choosenWeaponId] > 0 || choosenWeaponId == 0) {
            refillIcon.SetActive(false);
            shotAddIcon.gameObject.SetActive(true);
            if (weaponCursors[choosenWeaponId] != null) {
                shotAddIcon.gameObject.SetActive(true);
                shotAddIcon.sprite = weaponCursors[choosenWeaponId];
            }
            else {
                shotAddIcon.gameObject.SetActive(false);
            }
        }
        else {
            // An Explosive that runs out gets a fire-up call, so a held shot does not stay down
            // with no ammo.
            if (choosenWeapon == Constants.Weapons.Explosive) {
                droneFire.OnFireUpSpec(Constants.Weapons.Explosive);
            }
            // A refill is offered only for weapons that started the fight with ammo; otherwise, if
            // every weapon is empty both buttons are hidden, and if not the HUD moves to another
            // weapon.
            if (canRefillAtLevel && initAmmoCount[choosenWeaponId] > 0) {
                refillIcon.SetActive(true);
                shotAddIcon.gameObject.SetActive(false);
            }
            else if (ammoCount.Sum() <= 0) {
                switchWeapon.SetActive(false);
                otherWeaponButton.SetActive(false);
            }
            else {
                // SwitchWeapon ends in UpdateUI, which calls back into this method for the new
                // selection.
                SwitchWeapon();
            }
        }
    }

    /// <summary>
    /// Does nothing before SetDrone; after it, refreshes the health bar, weapon icon and crosshair
    /// sprite, then the ammo state.
    /// </summary>
    public override void UpdateUI() {
        if (drone == null) {
            return;
        }
        // Health as a 0 to 1 fill ratio; 30 of 120 fills a quarter of the bar.
        health.fillAmount = drone.GetParam(DroneParam.Health) / drone.GetParam(DroneParam.MaxHealth);
        switchWeaponIcon.sprite = weaponButtons[choosenWeaponId];
        if (weaponCursors[choosenWeaponId] != null) {
            crossImage.sprite = weaponCursors[choosenWeaponId];
        }
        else {
            // Weapons with no cursor sprite use the sprite at index 0.
            crossImage.sprite = weaponCursors[0];
        }
        UpdateAmmo();
    }

    /// <summary>
    /// Sets the weapon directly without cycling and without checking ammo; used by ChangeCam for
    /// bombs.
    /// </summary>
    public override void SetWeapon(Constants.Weapons w) {
        choosenWeaponId = (int) w;
        choosenWeapon = w;
        UpdateAmmo();
        FightInventoryPanel.Show(choosenWeaponId);
    }

    /// <summary>
    /// Steps through weapon indices forward or back with wraparound until one that started with
    /// ammo turns up, or the search comes back to the current index and the weapon stays unchanged.
    /// </summary>
    public void SwitchWeaponReal(bool back = false) {
        var newWeapon = choosenWeaponId;
        var wi = newWeapon;
        // Example with four weapons, current 1 and starting ammo [x,0,0,5]: forward, index 2 is
        // skipped and 3 is chosen; back, index 0 is chosen if x > 0, and otherwise 3 after
        // wrapping.
        while (newWeapon == choosenWeaponId) {
            if (!back) {
                wi++;
            }
            else {
                wi--;
            }
            if (wi >= ammoCount.Length) {
                wi = 0;
            }
            else if (wi < 0) {
                wi = ammoCount.Length - 1;
            }
            if (wi == choosenWeaponId) {
                break;
            }
            if (initAmmoCount[wi] > 0) {
                newWeapon = wi;
            }
        }
        choosenWeaponId = newWeapon;
        choosenWeapon = (Constants.Weapons) choosenWeaponId;
        FightInventoryPanel.Show(choosenWeaponId);
        // Switching weapons stops the lock sound, since only RocketAuto uses the lock.
        SoundManager.Stop("locker");
        UpdateUI();

        // A switch after the third special shot completes the hint: it hides the hint, stores the
        // done flag and resumes the time paused for it.
        if (_specialShotTutorial && _specialShotCounter > 2) {
            tutorial.Hide();
            _specialShotTutorial = false;
            PlayerPrefs.SetInt("SpecialShotTutorial",1);
            ResumeGame();
        }
    }

    public override void SwitchWeapon(bool back = false) {
        SoundManager.Play("switch");
        SwitchWeaponReal(back);
    }
    private Vector2 CENTER_SCREEN;
    /// <summary>
    /// Weapon to restore when leaving the bottom camera; None means no restore is pending.
    /// </summary>
    private Constants.Weapons previousWeapon = Constants.Weapons.None;
    /// <summary>
    /// Runs on the physics tick, so mission text updates at a fixed rate and stops while paused;
    /// the header in ObjectivesText[0] is never rewritten.
    /// </summary>
    public void FixedUpdate() {
        if (MissionTargetsText != null) {
            string s = string.Empty;
            if (WorldManager.instance.mission == Mission.Destroy && WorldManager.instance.friends.Count == 0) {
                s += Localizator.s("TARGETDESTROYED") + " : ";
                s += WorldManager.instance.targets.Count(x => x == null) + "/" + WorldManager.instance.targets.Count;
            }
            else if (WorldManager.instance.mission == Mission.Destroy && WorldManager.instance.friends.Count != 0) {
                s += Localizator.s("allies_remain") + " : ";
                s += WorldManager.instance.friends.Count(x => x != null) + "/" + WorldManager.instance.friends.Count;
            }

            // An empty result leaves the previous text in place instead of blanking the line.
            if (s != string.Empty)
                MissionTargetsText.text = s;
        }
        if (ObjectivesText != null && ObjectivesText.Count > 1) {
            string s = string.Empty;
            for (int i = 0; i < WorldManager.instance.objectives.Count; i++) {
                if (WorldManager.instance.objectivesCompletedCount[i] == WorldManager.instance.objectivesCount[i])
                    s = MissionList.GetObjective(Constants.currentScene, i) + " " + Localizator.s("mission_completed");
                else
                    s = MissionList.GetObjective(Constants.currentScene, i) + " " + WorldManager.instance.objectivesCompletedCount[i] + "/" + WorldManager.instance.objectivesCount[i];
                ObjectivesText[i + 1].text = s;
            }
        }
    }

    /// <summary>
    /// Each frame while a drone exists: speed and distance text, cabin gauges, crosshair placement
    /// and, for RocketAuto, target locking.
    /// </summary>
    public void Update() {
        if (WorldManager.instance.GetDrone() != null) {
            // Speed is velocity divided by 8 with one decimal, and distance is converted from
            // metres to kilometres with three decimals.
            distanceText.text = (WorldManager.instance.GetDrone().GetVelocity() / 8).ToString("0.0") +
                                " " + Localizator.s("km_h") +
                                "\n" + (WorldManager.instance.GetDrone().GetDistance() / 1000).ToString("0.000") +
                                " " + Localizator.s("km");

            if (cabine != null) {
                cabine.SetSpeed(WorldManager.instance.GetDrone().GetVelocity() / 8);
                cabine.SetDistance(WorldManager.instance.GetDrone().GetDistance()*3);
            }

            // The crosshair is placed only when the camera is not the bottom one.
            if (WorldManager.instance.droneCamera.GetCurrentCam() != DroneCameraController.CamType.Bottom) {
                Vector3 point;
                var target = WorldManager.instance.droneCamera.GetTarget();
                // With a camera target and no rotation input, the crosshair goes to where a ray
                // from the fire point toward the target first hits the target layer within 1000
                // units, or onto the target itself.
                if (target != null && !RotateMove.isUse) {
                    RaycastHit hit;
                    if (Physics.Raycast(
                        WorldManager.instance.GetDrone().GetFirePosition(),
                        (target.position -
                         WorldManager.instance.GetDrone().GetFirePosition()), out hit, 1000,
                        WorldManager.TargetLayerMask)) {
                        point = hit.point;
                    }
                    else
                        point = WorldManager.instance.droneCamera.GetTarget().position;
                }
                else {
                    // Otherwise it sits on the drone's forward line, at the first hit or 1000
                    // units ahead.
                    var distance = 1000f;
                    RaycastHit hit;
                    if (Physics.Raycast(WorldManager.instance.GetDrone().GetFirePosition(),
                        WorldManager.instance.GetDrone().GetForward(), out hit, distance,
                        WorldManager.TargetLayerMask))
                        distance = hit.distance;

                    point = WorldManager.instance.GetDrone().GetFirePosition() + WorldManager.instance.GetDrone().GetForward() * distance;
                }

                cross.anchoredPosition = GetScreenPosition(point);
                cross.gameObject.SetActive(true);
            }

            // Locking runs only while RocketAuto is chosen and has ammo; any other case hides the
            // lock cursor.
            if (choosenWeapon == Constants.Weapons.RocketAuto && ammoCount[choosenWeaponId] > 0) {
                // The cursor fills over the two-second lock: 0 when acquired, 0.5 after one
                // second, and capped at 1 once unlockTime has passed.
                if (unlockTime > 0)
                    lockerCursor.fillAmount = Mathf.Min(1, 1 - (unlockTime - Time.time) / 2);

                // Chooses the on-screen vehicle nearest the crosshair in canvas space and within
                // maxLockDistance; null entries are skipped.
                var minDistance = float.MaxValue;
                GameObject newlock = null;
                VechicleController[] controllers = WorldManager.instance.GetVechicles();
                for (var i = 0; i < controllers.Length; i++) {
                    if (controllers[i] == null) {
                        continue;
                    }

                    var pos = GetScreenPosition(controllers[i].position);

                    // Only vehicles whose projected position falls on screen (in canvas units) can be
                    // locked; those behind the camera land at (-100,-100) and fail this test.
                    if (pos.x >= 0 && pos.x < WorldManager.instance.droneCamera.GetCamera().pixelWidth / transform.localScale.x &&
                        pos.y >= 0 && pos.y < WorldManager.instance.droneCamera.GetCamera().pixelHeight / transform.localScale.y) {
                        var distance = (pos - cross.anchoredPosition).sqrMagnitude;
                        // A candidate replaces the best so far when nearer; when locked is null,
                        // the first candidate in range is accepted because newlock and locked are
                        // both null.
                        if ((distance < minDistance || newlock == locked) && distance < maxLockDistance2) {
                            newlock = controllers[i].gameObject;
                            minDistance = distance;
                            lockerCursorRT.anchoredPosition = cross.anchoredPosition;
                            // Once the chosen candidate is the vehicle already locked, the scan
                            // stops and that lock is kept.
                            if (newlock == locked) {
                                break;
                            }
                        }
                    }
                }

                // A different target restarts the sound and the two-second timer and empties the
                // cursor; the same target leaves the timer running.
                if (newlock != null) {
                    if (newlock != locked) {
                        SoundManager.Stop("locker");
                        SoundManager.Play("locker");
                        locked = newlock;
                        unlockTime = Time.time + 2;
                        lockerCursor.fillAmount = 0;
                        lockerCursor.gameObject.SetActive(true);
                    }
                }
                else {
                    // With nothing in range the lock is cleared, and unlockTime 0 blocks
                    // auto-rocket fire until a new lock completes.
                    SoundManager.Stop("locker");
                    unlockTime = 0;
                    locked = null;
                    lockerCursor.gameObject.SetActive(false);
                }

            }
            else {
                lockerCursor.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Converts a world point to HUD canvas units by dividing screen pixels by the HUD scale.
    /// </summary>
    public override Vector2 GetScreenPosition(Vector3 position) {
        var pos = WorldManager.instance.droneCamera.GetCamera().WorldToScreenPoint(position);
        // Points behind the camera return (-100,-100), which every on-screen test rejects.
        if (pos.z < 0) {
            return -100 * Vector2.one;
        }
        return new Vector2(pos.x / transform.localScale.x, pos.y / transform.localScale.y);
    }

    /// <summary>
    /// Enemies get the autotarget or enemy label template; non-enemy cards get no screen label, and
    /// enemy cards still get one.
    /// </summary>
    public override void AddLabel(GameObject target, bool isEnemy = true, bool isCard = false,
        bool autotarget = false) {
        GameObject label = null;
        if (isEnemy) {
            if (autotarget) {
                label = Instantiate(autotargetLabelTpl);
            }
            else {
                label = Instantiate(enemyLabelTpl);
            }
        }
        else if (!isCard) {
            label = Instantiate(friendLabelTpl);
        }

        if (label != null) {
            label.transform.SetParent(transform);
            label.GetComponent<EnemyLabel>().target = target.transform;
            label.SetActive(true);
        }

        // Every target goes on the radar, but cards return here without a TargetLabel.
        radar.AddTarget(target.transform, isEnemy, isCard, autotarget);
        if (isCard) {
            return;
        }

        // Reuses a TargetLabel already under the target, or loads one from Resources and attaches
        // it at the target's origin with unit scale.
        TargetLabel targetLabel = target.GetComponentInChildren<TargetLabel>();
        if (targetLabel == null) {
            var targetLabelObject = (GameObject) Instantiate(Resources.Load("UI/TargetLabel"));
            targetLabelObject.transform.SetParent(target.transform);
            targetLabelObject.transform.localPosition = Vector3.zero;
            targetLabelObject.transform.localScale = Vector3.one;
            targetLabel = targetLabelObject.GetComponent<TargetLabel>();
        }
        targetLabel.Init();
        // The attached label is visible only for non-enemies.
        targetLabel.gameObject.SetActive(!isEnemy);
    }

    /// <summary>
    /// Victory and defeat both stop drone and music sounds, disable controls, switch to the main
    /// camera with blur, and clear the message before showing their result.
    /// </summary>
    public override void ShowMissionComplete() {
        SoundManager.Stop("drone");
        SoundManager.Stop("fight_music");
        SoundManager.Play("victory");

        SetControlEnabled(false);
        WorldManager.instance.droneCamera.SetMainCam();
        WorldManager.instance.droneCamera.GetCamera().GetComponent<BlurOptimized>().enabled = true;
        missionCompletePopup.SetActive(true);
        SetMessage(null);
    }

    /// <summary>
    /// The fail popup offers a restore-and-restart or a return to the hangar, both handled by
    /// WorldManager.
    /// </summary>
    public override void ShowMissionFail() {
        SoundManager.Stop("drone");
        SoundManager.Stop("fight_music");
        SoundManager.Play("defeat");

        SetControlEnabled(false);
        WorldManager.instance.droneCamera.SetMainCam();
        WorldManager.instance.droneCamera.GetCamera().GetComponent<BlurOptimized>().enabled = true;
        SetMessage(null);
        Popup.Show(PopupBuilder.Create().SetTitle(Localizator.s("mission_failed"))
            .SetText(Localizator.s("lost_weapon")).SetFirstButton(Localizator.s("restore_restart"), () => {
                RestoreRestart();
            }).SetSecondButton(Localizator.s("return_hangar"), () => {
                GoHangar();
            }).SetAdsIcon(true));
    }

    public void GoHangar() {
        WorldManager.instance.GoHangar();
    }

    public void RestoreRestart() {
        WorldManager.instance.RestoreRestart();
    }

    /// <summary>
    /// Skipping the tutorial completes the mission through WorldManager and hides its tutorial.
    /// </summary>
    public void SkipTutorial() {
        WorldManager.instance.MissionComplete(true);
        WorldManager.instance.tutorial.Hide();
    }

    public override TutorialHighlight GetTutorial() {
        return tutorial;
    }

    /// <summary>
    /// Null hides the message field; any other string, even empty, shows it.
    /// </summary>
    public override void SetMessage(string msg) {
        if (msg != null) {
            this.msg.gameObject.SetActive(true);
            this.msg.text = msg;
        }
        else {
            this.msg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the reward text on the first inactive pooled object from _moneyKillIndex onward; if
    /// every object is active, the text is dropped.
    /// </summary>
    public override void SetKill(string text, PlayerInfo.Param paramType, Vector3 target) {
        TopPanel.Show(4f);
        for (int i = 0; i < _moneyKillObjects.Length; i++) {
            // Example with three objects and index 2: if 2 is active and 0 is free, 0 shows the
            // text and the next search starts at 1.
            int index = (_moneyKillIndex + i)%_moneyKillObjects.Length;
            if (!_moneyKillObjects[index].isActive) {
                _moneyKillObjects[index].Show(text, paramType, target);
                _moneyKillIndex = (index + 1)%_moneyKillObjects.Length;
                return;
            }
        }
    }
}
