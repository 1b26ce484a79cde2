/*
 * Drives level generation. Awake resets every spawner's position and warms the object pools, and
 * Start enters the first intermission. Each Update runs the current spawn state and keeps the
 * state it returns, which cycles through two intermission steps and IntermissionDone into
 * RegularState, then back every 250 m. It also places a record statue when the run nears the high
 * score.
 */
using Assets.Scripts;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class LevelGenerator : MonoBehaviour {
    #region Public refs
    public LevelSettings Settings;
    public LevelStats LevelStats;
    public AudioMixer AudioMixer;
    public GameManager GameManager;
    #endregion

    #region Prefabs
    [Header("Prefabs")]
    public GameObject Player;
    #endregion

    #region Private refs
    private GameObject _groundSpawnObject;
    #endregion

    #region Spawners
    [Header("Spawners")]
    public GroundSpawner GroundSpawner;
    public ObstacleSpawner ObstacleSpawner;
    public TreeSpawner TreeSpawner;
    public BackgroundSpawner SkySpawner;
    public BackgroundSpawner MountainSpawner;
    public StarSpawner StarSpawner;

    public PrizeWheel PrizeWheel;
    public GameObject SlotMachineCanvas;

    public GameObject RecordStatuePrefab;
    #endregion

    #region SpawnStates
    private ISpawnState _spawnState;
    #endregion

    public void Awake()
    {
        Time.timeScale = 1f;

        _groundSpawnObject = GameObject.FindGameObjectWithTag("Ground generator");
        LevelStats.MetersRun = 0;

        foreach (var prefab in GroundSpawner.Prefabs) {
            PoolManager.WarmPool(prefab, 4);
        }

        foreach (var obstacle in ObstacleSpawner.Obstacles) {
            PoolManager.WarmPool(obstacle.ObstaclePrefab, 10);
        }

        PoolManager.WarmPool(GroundSpawner.IntermissionGroundPrefab, 1);

        // Positions are set here rather than carried over, so each run starts every spawner at its
        // own StartPosition.
        GroundSpawner.SpawnXPosition = GroundSpawner.StartPosition;
        ObstacleSpawner.SpawnXPosition = ObstacleSpawner.StartPosition;


        TreeSpawner.SpawnXPosition = TreeSpawner.StartPosition;
        foreach (var prefab in TreeSpawner.Prefabs) {
            PoolManager.WarmPool(prefab, 10);
        }

        SkySpawner.SpawnXPosition = SkySpawner.StartPosition;
        foreach (var prefab in SkySpawner.Prefabs) {
            PoolManager.WarmPool(prefab, 4);
        }

        MountainSpawner.SpawnXPosition = MountainSpawner.StartPosition;
        foreach (var prefab in MountainSpawner.Prefabs) {
            PoolManager.WarmPool(prefab, 2);
        }

        // init player
        Player = GameObject.FindGameObjectWithTag("Player");

        PoolManager.WarmPool(StarSpawner.Reward, 2);
        PoolManager.WarmPool(RecordStatuePrefab, 1);

        // Hooked to the about-to-be-broken event, so the statue appears once the run comes within
        // 20 m of the record.
        GameManager.OnRecordAboutToBeBroken.AddListener(OnRecordBroken);
    }

    public void Start()
    {
        // Runs the first step at once, so _spawnState is set before the first Update.
        _spawnState = new ShowFirstIntermission().Execute(this);
    }

    public void OnRecordBroken(){
        // With no record yet there is nothing to mark.
        if(LevelStats.HighScore == 0){
            return;
        }

        // Placed 25 m ahead of the current distance: at 481 m the statue stands at x 506.
        PoolManager.SpawnObject(RecordStatuePrefab.gameObject, 
                                new Vector3(LevelStats.MetersRun + 25, RecordStatuePrefab.gameObject.transform.position.y, RecordStatuePrefab.gameObject.transform.position.z), 
                                RecordStatuePrefab.transform.rotation);

    }

    public void Update()
    {
        // G reloads the procedural level scene at any time.
        if (Input.GetKeyDown(KeyCode.G)){
            SceneManager.LoadScene("ProcGen Level");
        }
        _spawnState = _spawnState.Execute(this);
    }
}
