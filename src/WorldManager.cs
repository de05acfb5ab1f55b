/*
 * Sets up one mission scene and keeps its running state. Awake registers the instance, collects
 * the pools, enemies, vehicles and buildings, and builds objective counters from MissionList.
 * Start then initialises the drone, HUD labels, mission controller and tutorial before marking the
 * manager ready. Other scripts check IsReady, report hits, crashes and kills here, and fire shots
 * through the Shot and Make methods. Update polls the mission controller every half second, and
 * MissionComplete ends the mission once, paying and saving on victory.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dordevel;

/// <summary>
/// Starts a mission scene: hands the player's vehicle its stats, camera and HUD, builds the mission
/// rules from the scene data, routes shots to the pools and ends the mission in victory or defeat.
/// </summary>
public class WorldManager : BaseManager
{
    public static WorldManager instance;
    /// <summary>
    /// Static, so it stays set across scene loads; Awake recomputes it for each mission.
    /// </summary>
    public static bool isTutorial;
    /// <summary>
    /// Set by a video restart and cleared in Start right after InitDrone has read it, so the 1.5x
    /// health applies to one attempt.
    /// </summary>
    public static bool restartHealthBonus;
    public static bool pauseGameAtPopups = true;

    /// <summary>
    /// Mask of every layer except 2, 9 and 10: ~ inverts just those three bits.
    /// </summary>
    public static int HitLayerMask = ~((1 << 2) | (1 << 9) | (1 << 10));
    public static int TargetLayerMask = (1 << 0) | (1 << 8) | (1 << 11) | (1 << 16);

    public Mission mission = Mission.Destroy;
    public List<GameObject> targets;
    public List<GameObject> friends;
    public MissionAreaCollider missionZone;
    public List<ObjectiveTargets> objectiveTargets;
    public float healthBonus = 100f;

    public IDrone drone;
    public GameObject droneObject;
    public IDroneCamera droneCamera;
    public FightUIController fightUI;
    public ITutorialContoller tutorial;
    public GameAreaColliderController gameArea;

    public List<string> objectives { get; private set; }
    public int[] objectivesCount { get; private set; }
    public int[] objectivesCompletedCount { get; private set; }
    public bool isMissionComplete { get; private set; }
    private BonusesManager bonuses;

    [System.Serializable]
    public class ObjectiveTargets
    {
        public List<GameObject> objects = new List<GameObject>();
    }

    /// <summary>
    /// False until Start finishes and again after OnDestroy; IsReady reads it, so collisions and
    /// tutorial updates ignore the setup window.
    /// </summary>
    private bool isReady;
    private IMissionController missionController;
    private List<EnemyController> enemies = new List<EnemyController>();
    private List<GameObject> enemiesGO = new List<GameObject>();
    private VechicleController[] vechicles = new VechicleController[0];
    private BuildingController[] buildings = new BuildingController[0];
    /// <summary>
    /// Time of the next mission check; Update moves it 0.5 s ahead after each poll.
    /// </summary>
    private float nextCheck;
    /// <summary>
    /// Objects already handled by ObjectDied; HashSet.Add returns false for a repeat, so a second
    /// report pays and counts nothing.
    /// </summary>
    private HashSet<GameObject> died = new HashSet<GameObject>();

    private BulletsManager bulletsManager;
    private BombManager bombManager;
    private EMPManager empManager;
    private MarkerManager markerManager;
    private ExplosionManager explosionManager;

    public static bool IsReady()
    {
        return instance != null && instance.isReady;
    }

    void Awake()
    {
        instance = this;
        isReady = false;
        isMissionComplete = false;
        Time.timeScale = 1f;
        bonuses = new BonusesManager();

        bulletsManager = GetComponentInChildren<BulletsManager>();
        bombManager = GetComponentInChildren<BombManager>();
        empManager = GetComponentInChildren<EMPManager>();
        markerManager = GetComponentInChildren<MarkerManager>();
        explosionManager = GetComponentInChildren<ExplosionManager>();

        // drone must be assigned in the inspector, since Awake reads its GameObject before
        // anything else runs.
        droneObject = drone.gameObject;
        if (tutorial == null) tutorial = GetComponent<ITutorialContoller>();
        // The fight tutorial runs until its mission is completed (SKIP completes it too).
        isTutorial = tutorial != null && PlayerInfo.Get(Constants.missionScenes[Constants.currentScene]) != 1f;

        // FindObjectsOfType returns only active objects, so inactive enemies get no label and are
        // not listed.
        foreach (var enemy in FindObjectsOfType<EnemyController>())
        {
            enemies.Add(enemy);
            enemiesGO.Add(enemy.gameObject);
        }
        vechicles = FindObjectsOfType<VechicleController>();
        buildings = FindObjectsOfType<BuildingController>();

        var missionItem = MissionList.items[Constants.currentScene];
        objectives = new List<string>(missionItem.objectives);
        objectivesCount = new int[objectives.Count];
        objectivesCompletedCount = new int[objectives.Count];
        for (int i = 0; i < objectives.Count; i++)
        {
            // Objectives beyond objectiveTargets need a single hit: with target lists of 3 and 5
            // and three objectives, the counts are 3, 5 and 1.
            objectivesCount[i] = i < objectiveTargets.Count ? objectiveTargets[i].objects.Count : 1;
            // Objectives already saved start full, so they stay complete on a replay.
            if (MissionList.GetObjectiveComplete(Constants.currentScene, i) == 1f)
            {
                objectivesCompletedCount[i] = objectivesCount[i];
            }
        }

        droneCamera.SetDrone(drone);
    }

    void Start()
    {
        drone.InitDrone(PlayerInfo.GetDroneInfo(isTutorial), fightUI.BodyMove, fightUI.RotateMove);
        restartHealthBonus = false;

        fightUI.SetDrone(drone);
        fightUI.UpdateUI();

        foreach (var enemy in enemiesGO)
        {
            fightUI.AddLabel(enemy, true);
        }
        foreach (var friend in friends)
        {
            if (friend != null)
            {
                fightUI.AddLabel(friend, false);
            }
        }
        foreach (var item in FindObjectsOfType<CollectableItem>())
        {
            if (item.Type == CollectableItem.CollectableItemType.Card)
            {
                fightUI.AddLabel(item.gameObject, false, true);
            }
        }

        // Every later use of missionController checks it for null.
        missionController = IMissionController.createInstance(MissionInfo.Create(mission, targets, friends, objectives, missionZone));
        if (missionController != null)
        {
            missionController.LevelStarted();
        }

        if (gameArea != null)
        {
            // Leaving the game area ends the mission as a defeat.
            gameArea.SetOnMissionAreaLeaved(() => MissionComplete(false));
        }

        if (tutorial != null)
        {
            // A tutorial component outside a tutorial run is disabled, so its Update never runs.
            if (isTutorial)
                tutorial.Init();
            else
                tutorial.enabled = false;
        }

        SoundManager.Play("fight_music", true, true);
        SoundManager.Play("drone", true, true);
        // Set last, so nothing that checks IsReady acts on a half-built scene.
        isReady = true;
    }

    void Update()
    {
        if (!isReady || isMissionComplete) return;
        var cam = droneCamera as DroneCameraController;
        if (cam != null) cam.CheckArrow();
        // The mission is checked at most twice a second, while the camera arrow still updates
        // every frame.
        if (missionController == null || Time.time < nextCheck) return;
        nextCheck = Time.time + 0.5f;

        var result = missionController.CheckMission();
        if (result == MissionResult.Complete)
        {
            MissionComplete(true);
        }
        else if (result == MissionResult.Fail)
        {
            MissionComplete(false);
        }
    }

    IEnumerator HideHint(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Started by name from the tutorial, so StopCoroutine("HideHint") can cancel it when the
        // next hint appears.
        fightUI.GetTutorial().Hide();
    }

    void OnDestroy()
    {
        isReady = false;
    }

    public IDrone GetDrone()
    {
        return drone;
    }

    public VechicleController[] GetVechicles()
    {
        return vechicles;
    }

    public BuildingController[] GetBuildings()
    {
        return buildings;
    }

    public List<EnemyController> GetEnemies()
    {
        return enemies;
    }

    public List<GameObject> GetEnemiesGO()
    {
        return enemiesGO;
    }

    public int GetLiveEnemiesCount()
    {
        // Destroyed objects compare equal to null and inactive ones are skipped, so only enemies
        // still in play count.
        return enemiesGO.Count(x => x != null && x.activeSelf);
    }

    public bool IsTarget(GameObject go)
    {
        return go != null && targets.Contains(go);
    }

    public bool IsEnemy(GameObject go)
    {
        return go != null && enemiesGO.Contains(go);
    }

    public void MakeExplosion(ExplosionManager.Explosion explosion, Vector3 pos, Vector3 scale)
    {
        if (explosionManager != null) explosionManager.Explode(explosion, pos, scale);
    }

    public void ShotBullet(Vector3 from, Vector3 direction, float damage, int layer, bool small = true, bool isExplosive = false, bool fromEnemy = false, bool shotGun = false, float speed = 300f)
    {
        if (bulletsManager != null) bulletsManager.Shot(from, direction, damage, layer, small, isExplosive);
    }

    public void ShotRocket(Vector3 from, Vector3 direction, float damage, int layer)
    {
        if (bulletsManager != null) bulletsManager.Shot(from, direction, damage, layer, false, true);
    }

    public void ShotRocket(Vector3 from, Transform target, Vector3 direction, float damage, int layer)
    {
        if (bulletsManager == null) return;
        // With a target, the Transform overload of Shot runs at speed 300; without one, it is the
        // same straight shot as the other ShotRocket.
        if (target != null)
            bulletsManager.Shot(from, target, damage, layer, false, true, false, 300f);
        else
            bulletsManager.Shot(from, direction, damage, layer, false, true);
    }

    public void ShotMarker(Vector3 from, Vector3 direction)
    {
        if (markerManager != null) markerManager.Shot(from, direction);
    }

    public void MakeBomb(Transform from)
    {
        if (bombManager != null) bombManager.Shot(from);
    }

    public void MakeEMP(Vector3 from)
    {
        if (empManager != null) empManager.Shot(from);
    }

    public void DroneHit(float damage)
    {
        // Ignored after the mission ends, so the drone takes no more damage once the result is
        // decided.
        if (isMissionComplete || drone == null) return;
        float health = drone.MakeDamage(damage);
        fightUI.UpdateUI();
        if (health <= 0)
        {
            DroneDestroyed(drone.GetPosition());
        }
    }

    public void DroneCrashed(Vector3 point)
    {
        if (isMissionComplete || drone == null) return;
        // Damage equal to max health always brings health to 0, so a crash is fatal at any health.
        drone.MakeDamage(drone.GetParam(DroneParam.MaxHealth));
        fightUI.UpdateUI();
        DroneDestroyed(point);
    }

    public void DroneCloudExplosion(bool isHit)
    {
        if (drone == null || !droneObject.activeSelf) return;
        Vector3 pos = drone.GetPosition();
        if (!isHit)
        {
            // A miss places the cloud at a random offset of up to 5 units on each axis around the
            // drone.
            pos += new Vector3(Random.Range(-5f, 5f), Random.Range(-5f, 5f), Random.Range(-5f, 5f));
        }
        MakeExplosion(ExplosionManager.Explosion.Cloud, pos, Vector3.one);
    }

    private void DroneDestroyed(Vector3 point)
    {
        MakeExplosion(ExplosionManager.Explosion.Big, point, Vector3.one * 2f);
        // Hidden rather than destroyed, so droneObject stays valid for the activeSelf check in
        // DroneCloudExplosion.
        droneObject.SetActive(false);
        MissionComplete(false);
    }

    public void ObjectDied(IDestroyableEnemy obj)
    {
        GameObject go = obj.GetGameObject();
        if (!died.Add(go)) return;
        // Only enemies pay, and only while the mission runs; a kill after the end still updates
        // the objective counters below.
        if (obj.IsEnemy() && !isMissionComplete)
        {
            long price = obj.GetPrice();
            // Scene targets pay as TARGETDESTROYED and other enemies as ENEMY, both adding the
            // object's price in Money.
            var kind = IsTarget(go) ? BonusesManager.MissionBonus.TARGETDESTROYED : BonusesManager.MissionBonus.ENEMY;
            bonuses.AddBonus(kind, PlayerInfo.Param.Money, price);
            PlayerInfo.Add(PlayerInfo.Param.DestroyedTotal, 1);
            fightUI.SetKill("+" + price, PlayerInfo.Param.Money, go.transform.position);
        }

        // One object can count for several objectives, and each counter stops at its total, so 3
        // of 3 never becomes 4.
        for (int i = 0; i < objectivesCount.Length && i < objectiveTargets.Count; i++)
        {
            if (objectiveTargets[i].objects.Contains(go) && objectivesCompletedCount[i] < objectivesCount[i])
            {
                objectivesCompletedCount[i]++;
            }
        }
    }

    /// <summary>
    /// Ends the mission once: true is the victory (bonuses paid, mission and objectives saved),
    /// false the defeat.
    /// </summary>
    public void MissionComplete(bool isComplete)
    {
        if (isMissionComplete) return;
        isMissionComplete = true;
        if (gameArea != null) gameArea.CancelInvoke();

        if (isComplete)
        {
            if (missionController != null) missionController.LevelComplete();
            bonuses.Calculate();
            bonuses.AddBonuses();
            MissionList.SetComplete(Constants.currentScene);
            for (int i = 0; i < objectivesCount.Length; i++)
            {
                // An objective is saved only when full, so 2 of 3 hit leaves it unsaved.
                if (objectivesCompletedCount[i] >= objectivesCount[i])
                {
                    MissionList.SetObjectiveComplete(Constants.currentScene, i);
                }
            }
            MissionList.SetDefaults();
            fightUI.ShowMissionComplete();
            ShowBonuses();
        }
        else
        {
            if (missionController != null) missionController.LevelFail();
            fightUI.ShowMissionFail();
        }
    }

    private void ShowBonuses()
    {
        // Text objects are found by child name, and a missing child just leaves that value
        // unshown.
        var money = SFun.getChildGameObject(fightUI.missionCompletePopup, "BonusMoney");
        if (money != null) money.GetComponent<UnityEngine.UI.Text>().text = bonuses.result.ToString();
        var premium = SFun.getChildGameObject(fightUI.missionCompletePopup, "BonusPremium");
        if (premium != null) premium.GetComponent<UnityEngine.UI.Text>().text = bonuses.resultPremium.ToString();
    }

    public void GoHangar()
    {
        Time.timeScale = 1f;
        SoundManager.Play("click");
        GoToScene(Constants.Window.Main, Constants.Stage.Mission);
    }

    public void RestoreRestart()
    {
        SoundManager.Play("click");
        // The restart happens only when the video callback runs, and the bonus flag is set before
        // the reload so the next Start sees it.
        AdData.ShowVideoAd("restart", item =>
        {
            restartHealthBonus = true;
            Time.timeScale = 1f;
            RestartScene();
        });
    }
}
