// The game's scenes and assets, built in code as the engine would load them from its scene and
// asset files, with blank placeholder art: empty sprites, silent clips of a set length, boxes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts;
using GooglePlayGames.BasicApi;
using Spine.Unity;
using Spine.Unity.Examples;
using Spine.Unity.Modules;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Builds the game's shared assets and its eight scenes in code. Start clears engine state, seeds
/// the random generator, fills the static asset fields through CreateAssets, registers one builder
/// per entry of Names in the same order, and then asks SceneManager to load a scene. Each builder
/// creates its scene's objects when that scene loads and wires components to the static assets, so
/// those assets have to exist before any builder runs. Call reaches the same statics for actions
/// that have no scene of their own, and the small helpers (Asset, Prefab, Obj, Label, ButtonOf)
/// keep construction uniform.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order here must match the builders array in Start, since both are read by the same
    /// index; entries 3 and 4 are also reused as the level list in CreateAssets.
    /// </summary>
    public static readonly string[] Names = { "Intro", "Store", "Loading", "ProcGen Level", "ProcGen Level Halloween", "Unlocked Level", "Memory", "Wheel" };

    /// <summary>
    /// These static assets are null until Start has run CreateAssets, and a new Start replaces
    /// every one of them, so objects built by an earlier run keep references to the older
    /// instances.
    /// </summary>
    public static LevelStats Stats;
    public static LevelState LevelState;
    public static AudioMixer Mixer;
    public static GroundSpawner Ground;
    public static ObstacleSpawner Obstacles;
    public static TreeSpawner Trees;
    public static BackgroundSpawner Sky, Mountains;
    public static StarSpawner Stars;
    public static AirObstacleSpawner AirObstacles;
    public static SpawnParticle Sparkles;
    public static SimpleAudioEvent StarCountEvent;
    public static LevelResults Results;
    public static StarPickupManager StarPickup;
    public static AudioEventSpawner AudioSpawner;
    public static Store Store;
    public static Popup Popup;
    public static LevelStatsCollection Levels;
    public static MaterialFactory Materials;
    /// <summary>
    /// Only the builders in this class read these three fields, so they are kept private.
    /// </summary>
    static LevelSettings _settings;
    static GameObject _statue, _starPopup;

    /// <summary>
    /// A fresh start of the game: the assets as saved, the scenes in build order, then the named
    /// scene (the first when none is named) loads at the end of the first frame.
    /// </summary>
    public static void Start(string scene)
    {
        // Cleared before anything is created, so the static DontDestroy.created flag cannot carry
        // a true value from an earlier Start in the same process into this run.
        Engine.Reset();
        DontDestroy.created = false;
        // With a fixed seed, every later UnityEngine.Random call returns the same sequence on each
        // run, so identical input gives identical frames.
        Random.InitState(1);
        CreateAssets();
        // Both procedural levels share one builder and differ only in the halloween flag passed to
        // Level.
        Action[] builders = { Intro, StoreScene, Loading, () => Level(false), () => Level(true), Unlocked, Memory, Wheel };
        for (var i = 0; i < Names.Length; i++)
        {
            // The loop is bounded by Names.Length, so builders needs at least that many entries;
            // any extra builder would never be registered.
            Engine.Scenes.Add(new KeyValuePair<string, Action>(Names[i], builders[i]));
        }
        SceneManager.LoadScene(scene ?? Names[0]);
    }

    /// <summary>
    /// Every asset gets its name here, and Level later reads obstacle assets back by name to label
    /// the prize objects and the popup text.
    /// </summary>
    static T Asset<T>(string name) where T : ScriptableObject
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// Order matters wherever one asset refers to another: Sparkles exists before the star's Pickup
    /// uses it, Stars before both obstacle spawners, and Stats before every asset that stores it.
    /// </summary>
    static void CreateAssets()
    {
        Stats = Asset<LevelStats>("Level Stats");
        // Starting save data: a high score of 300, 40 stars, and two unlocked dogs, one of them
        // selected.
        Stats.HighScore = 300;
        Stats.StarsCollected = 40;
        Stats.SelectedSkin = "spitz";
        Stats.UnlockedDogs = new List<string> { "spitz", "husky" };
        LevelState = Asset<LevelState>("Level State");
        // The level list holds the two procedural level names, with the first as current; Call's
        // "nextlevel" action reads this state.
        LevelState.LevelList = new List<string> { Names[3], Names[4] };
        LevelState.CurrentLevel = Names[3];
        _settings = Asset<LevelSettings>("Level Settings");
        // Parameters are seeded by their exposed names; the group order matters because Intro and
        // Level route music through Groups[1], which is "Music".
        Mixer = new AudioMixer { name = "Mixer" };
        Mixer.Parameters["Music Pitch"] = 1f;
        Mixer.Parameters["MyExposedParam"] = 0f;
        Mixer.Parameters["MyExposedParam 1"] = GameConstants.MusicVolume;
        Mixer.Groups.AddRange(new[] { "Master", "Music", "SFX", "Reward pickup" }.Select(n => new AudioMixerGroup { name = n }));

        // The burst lives under an engine asset object, lasts half a second and is set to play on
        // awake.
        var burst = Particles("Sparkle Burst", Engine.Asset("Sparkle Burst").transform, 0.5f);
        burst.playOnAwake = true;
        Sparkles = Asset<SpawnParticle>("Sparkles");
        Sparkles.ParticleSystem = burst;
        StarCountEvent = Asset<SimpleAudioEvent>("Star Count");
        // Each clip lasts 0.3 s: Clip turns that into 0.3 × 44100 = 13230 mono samples.
        StarCountEvent.clips = new[] { Clip("count", 0.3f), Clip("count high", 0.3f) };
        // Each play draws from these ranges: volume 0.8 to 1 and pitch 0.9 to 1.1.
        StarCountEvent.volume = new RangedFloat { minValue = 0.8f, maxValue = 1f };
        StarCountEvent.pitch = new RangedFloat { minValue = 0.9f, maxValue = 1.1f };
        AudioSpawner = Asset<AudioEventSpawner>("Audio Spawner");
        AudioSpawner.Mixer = Mixer;

        // The star is tagged "Pickup" and gets a unit box collider with trigger set to true.
        var star = Prefab("Star", "Pickup", 0, Vector3.one, true);
        // The setup lambda runs once, right after Pickup is added; it adds the renderer, audio
        // source and burst to the same prefab and also reads Sparkles and Stats, which are created
        // above.
        star.Add<Pickup>(p =>
        {
            p.ParticleSpawner = Sparkles;
            p.SpriteRenderer = star.Add<SpriteRenderer>(r => r.sprite = new Sprite { name = "star" });
            p.PickupAudioSource = Sound(star, "pickup", 0.3f);
            p.PickupParticleSystem = Particles("Star Burst", star.transform, 0.5f);
            p.LevelStats = Stats;
        });
        Stars = Asset<StarSpawner>("Star Spawner");
        Stars.Reward = star;

        var crate = Obstacle("Crate", Prefab("Crate", "Obstacle", 0.5f, Vector3.one));
        var kegPrefab = Prefab("Powder Keg", "Explosive", 0.5f, Vector3.one);
        // The explosion AudioSource stays on the keg prefab as a component; it is not stored in
        // any field here.
        Sound(kegPrefab, "explosion", 1.5f);
        kegPrefab.Add<PowderKeg>(k =>
        {
            k.ExplosionParticleSystem = Particles("Explosion", kegPrefab.transform, 1f);
            // The fuse lasts 30 s and plays on awake, while the explosion lasts 1 s.
            k.FuseParticleSystem = Particles("Fuse", kegPrefab.transform, 30f);
            k.FuseParticleSystem.playOnAwake = true;
        });
        var keg = Obstacle("Powder Keg", kegPrefab);
        // Through Spawner, a distance of 20 becomes a spacing range of 10 to 20; starting at 40
        // with ahead 0 keeps the spawner's default MetersAheadOfPlayer.
        Obstacles = Spawner<ObstacleSpawner>("Obstacle Spawner", 40, 20, 0, 0);
        Obstacles.Obstacles = new List<Obstacle> { crate, keg };
        Obstacles.StarSpawner = Stars;
        // The air spawner starts at height 2, places only crates, and varies their height by 0.5
        // to 2.
        AirObstacles = Spawner<AirObstacleSpawner>("Air Spawner", 40, 20, 2, 0);
        AirObstacles.Obstacles = new List<Obstacle> { crate };
        AirObstacles.HeightBetween = new RangedFloat { minValue = 0.5f, maxValue = 2f };
        AirObstacles.StarSpawner = Stars;

        // Ground boxes are 20 × 1 × 10 with their centre at y -0.5, so the top face lies at y 0;
        // ahead 20 overrides the default look-ahead distance.
        Ground = Spawner<GroundSpawner>("Ground Spawner", 0, 20, 0, 20, Prefab("Ground", "Ground", -0.5f, new Vector3(20, 1, 10)), Prefab("Ground Rocky", "Ground", -0.5f, new Vector3(20, 1, 10)));
        Ground.IntermissionGroundPrefab = Prefab("Intermission Ground", "Ground", -0.5f, new Vector3(20, 1, 10));
        // Trees are built with Tree rather than Prefab, so they have no collider.
        Trees = Spawner<TreeSpawner>("Tree Spawner", 10, 20, 0, 10, Tree("Pine"), Tree("Oak"));
        Trees.SizeRange = new RangedFloat { minValue = 1f, maxValue = 2f };
        Trees.ZLocationRange = new RangedFloat { minValue = 3f, maxValue = 8f };
        // Clouds and mountains pass a zero size, so Prefab gives them no collider; a distance of
        // 60 spaces them 30 to 60 apart.
        Sky = Spawner<BackgroundSpawner>("Sky Spawner", -20, 60, 0, 40, Prefab("Cloud", "Untagged", 12, Vector3.zero));
        Sky.SizeModifier = new Vector3(0.5f, 0.5f, 0);
        Mountains = Spawner<BackgroundSpawner>("Mountain Spawner", -20, 60, 0, 60, Prefab("Mountain", "Untagged", 4, Vector3.zero));
        Mountains.SizeModifier = new Vector3(0.5f, 0.5f, 0);
        _statue = Prefab("Record Statue", "Untagged", 1.5f, Vector3.zero);

        StarPickup = Asset<StarPickupManager>("Star Pickup");
        StarPickup.ParticleSystemName = "Star Effect";
        StarPickup.LevelStats = Stats;
        // The results canvas asset carries one empty "Star Count" label at its origin.
        var resultsCanvas = Engine.Asset("Results Canvas", typeof(Canvas));
        Label("Star Count", resultsCanvas.transform, 0, 0);
        Results = Asset<LevelResults>("Level Results");
        Results.CanvasPrefab = resultsCanvas;
        Results.ParticleSpawner = Sparkles;
        Results.StarCountEvent = StarCountEvent;
        Results.LevelStats = Stats;

        Store = Asset<Store>("Store");
        // Each tuple holds a name, a price and an out-of-stock flag, and becomes a StoreItem asset
        // named after it; StoreScene later makes one button per item.
        Store.Items = new[] { ("Husky", 30, false), ("Poodle", 60, false), ("Golden Spitz", 10, true) }.Select(i =>
        {
            var item = Asset<StoreItem>(i.Item1);
            item.Name = i.Item1;
            item.Price = i.Item2;
            item.OutOfStock = i.Item3;
            return item;
        }).ToArray();
        // The Star component receives two child objects of the popup prefab, both at its origin.
        _starPopup = Engine.Asset("Star Popup");
        _starPopup.Add<Star>(s =>
        {
            s.SparklingStar = Obj("Sparkling Star", Vector3.zero, _starPopup.transform);
            s.TransparentStar = Obj("Transparent Star", Vector3.zero, _starPopup.transform);
        });
        Popup = Asset<Popup>("Star Popup");
        Popup.Target = new Vector3(0, -3, 0);
        Popup.LerpSpeed = 3f;
        Popup.DistanceToHide = 0.2f;
        Popup.PopUpDistance = 0.5f;
        Popup.InitialWaitTime = 1f;
        Levels = Asset<LevelStatsCollection>("Levels");
        // Each tuple holds a name and a star count; both levels have 10 stars in total, with 10
        // and 3 of them collected.
        Levels.LevelStats = new[] { ("Menu Item 1", 10), ("Menu Item 2", 3) }.Select(l =>
        {
            var level = Asset<LevelStats>(l.Item1);
            level.TotalNumberOfStars = 10;
            level.StarsCollected = l.Item2;
            return level;
        }).ToArray();
        Materials = new MaterialFactory();
        new Shader("Hidden/Post FX/Bloom");
        new Shader("Hidden/Post FX/Motion Blur");
    }

    /// <summary>
    /// The spacing range runs from half the given distance up to the full distance, e.g. 40 gives
    /// 20 to 40; an ahead value of 0 or less keeps the asset's own MetersAheadOfPlayer, and the
    /// prefabs are copied into a new list.
    /// </summary>
    static T Spawner<T>(string name, float start, float distance, float startY, float ahead, params GameObject[] prefabs) where T : RangeSpawner
    {
        var spawner = Asset<T>(name);
        spawner.StartPosition = start;
        spawner.StartYPosition = startY;
        spawner.MetersAheadOfPlayer = ahead > 0 ? ahead : spawner.MetersAheadOfPlayer;
        spawner.DistanceBetween = new RangedFloat { minValue = distance / 2, maxValue = distance };
        spawner.Prefabs = prefabs.ToList();
        return spawner;
    }

    /// <summary>
    /// The obstacle's start height is read from the prefab's y position (0.5 for both crate and
    /// keg); spacing is 15 to 30, and the reward sits 2.2 above.
    /// </summary>
    static Obstacle Obstacle(string name, GameObject prefab)
    {
        var obstacle = Asset<Obstacle>(name);
        obstacle.ObstaclePrefab = prefab;
        obstacle.StartYPosition = prefab.transform.position.y;
        obstacle.DistanceBetween = new RangedFloat { minValue = 15f, maxValue = 30f };
        obstacle.RewardRelativePosition = new Vector3(0, 2.2f, 0);
        return obstacle;
    }

    /// <summary>
    /// A prefab that goes back to the pool behind the camera; a box collider when a size is given.
    /// </summary>
    static GameObject Prefab(string name, string tag, float y, Vector3 size, bool trigger = false)
    {
        // The trigger flag only has an effect when a nonzero size adds a collider.
        var prefab = Engine.Asset(name, typeof(MeshRenderer), typeof(RangedLifeSpanObject));
        prefab.tag = tag;
        prefab.transform.position = new Vector3(0, y, 0);
        if (size != Vector3.zero)
        {
            prefab.Add<BoxCollider>(b => { b.size = size; b.isTrigger = trigger; });
        }
        return prefab;
    }

    /// <summary>
    /// The renderer sits on a "Leaves" child rather than on the tree root.
    /// </summary>
    static GameObject Tree(string name)
    {
        var tree = Engine.Asset(name, typeof(RangedLifeSpanObject));
        Obj("Leaves", Vector3.zero, tree.transform).Add<MeshRenderer>();
        return tree;
    }

    /// <summary>
    /// The setup runs right after the component is added and before it is returned, so callers can
    /// wire fields and chain further calls in one expression.
    /// </summary>
    public static T Add<T>(this GameObject go, Action<T> setup = null) where T : Component
    {
        var component = go.AddComponent<T>();
        setup?.Invoke(component);
        return component;
    }

    static GameObject Obj(string name, Vector3 position, Transform parent = null, string tag = "Untagged")
    {
        // The position is set after parenting, so it is relative to the parent; with a null parent
        // it is a world position.
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = position;
        return go;
    }

    static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        // The RectTransform is given up front, which Slide relies on when it casts the transform.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go.Add<Text>(t => t.text = text);
    }

    static Button ButtonOf(string name, Transform parent, float y, UnityAction onClick)
    {
        // The button's text is its own name; a null onClick leaves it without a listener, as for
        // the title and store item buttons.
        var button = Label(name, parent, 0, y, name).gameObject.Add<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The cast throws InvalidCastException if the transform is not a RectTransform, so only
    /// objects made through Label should be passed here.
    /// </summary>
    static void Slide(Component ui, float distance) =>
        ui.gameObject.Add<TweenIn>(t => { t.RectTransformObject = (RectTransform)ui.transform; t.MovementDistance = distance; t.MovementSpeed = 5f; });

    /// <summary>
    /// The sample count is seconds × 44100, truncated, e.g. 120 s gives 5,292,000 samples; clips
    /// are mono and not streamed.
    /// </summary>
    static AudioClip Clip(string name, float seconds) => AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    static AudioSource Sound(GameObject go, string clip, float seconds) => go.Add<AudioSource>(s => s.clip = Clip(clip, seconds));
    /// <summary>
    /// The particle system sits on its own child at the parent's origin, with only its duration
    /// set.
    /// </summary>
    static ParticleSystem Particles(string name, Transform parent, float duration) => Obj(name, Vector3.zero, parent).Add<ParticleSystem>(p => p.main.duration = duration);

    static GameObject MainCamera(Vector3 position)
    {
        // The camera object is tagged "MainCamera" and also gets an AudioListener and an
        // AudioSource.
        var camera = Obj("Main Camera", position, null, "MainCamera");
        camera.Add<Camera>();
        camera.Add<AudioListener>();
        camera.Add<AudioSource>();
        return camera;
    }

    /// <summary>
    /// What the editor did before the scene was saved: scripts that lay out their children in
    /// edit mode update once.
    /// </summary>
    static void EditorLayout(Action update)
    {
        // Afterwards the flags are set to the play-mode values, whatever they held before.
        Application.isPlaying = false;
        Application.isEditor = true;
        update();
        Application.isPlaying = true;
        Application.isEditor = false;
    }

    static RotorMenu Ring(GameObject menu, float diameter, Vector2 size)
    {
        // The collider and the rotor are added, and the edit-mode layout runs, before the
        // PointingInputHandler is attached.
        menu.Add<BoxCollider2D>(b => b.size = size);
        var rotor = menu.Add<RotorMenu>(r => r.MenuDiameter = diameter);
        EditorLayout(() => { rotor.Awake(); rotor.Update(); });
        menu.Add<PointingInputHandler>();
        return rotor;
    }

    static RotorMenu Card(string name, Vector3 position, Transform parent, string tag, params string[] sprites)
    {
        // One sprite child is made per name, and all of them exist before Ring runs its layout
        // step.
        var card = Obj(name, position, parent, tag);
        foreach (var sprite in sprites)
        {
            Obj(name + " " + sprite, Vector3.zero, card.transform).Add<SpriteRenderer>(r => r.sprite = new Sprite { name = sprite });
        }
        return Ring(card, 0.1f, new Vector2(1.5f, 2f));
    }

    /// <summary>
    /// Every scene builder calls this first; Call starts its coroutines on
    /// AsynchronousSceneLoader.Instance.
    /// </summary>
    static void Loader() => Obj("Loader", Vector3.zero).Add<AsynchronousSceneLoader>();

    static void Intro()
    {
        Loader();
        Obj("Play Games", Vector3.zero).Add<GooglePlayManager>(g => g.LevelStats = Stats);
        Obj("File Writer", Vector3.zero).Add<FileWriter>();
        MainCamera(new Vector3(0, 0, -10));
        var music = Obj("Music", Vector3.zero);
        // The 120 s theme is routed to the "Music" group, and DontDestroy is added to its object.
        Sound(music, "theme", 120f).outputAudioMixerGroup = Mixer.Groups[1];
        music.Add<DontDestroy>();
        Obj("Start", Vector3.zero).Add<OnStartButtonClick>(o => o.LevelState = LevelState);
        var canvas = Obj("Intro Canvas", Vector3.zero).Add<Canvas>();
        var board = Label("Wooden Board", canvas.transform, 0, 100);
        var dog = Obj("Dog", new Vector3(0, -1, 0)).Add<SkeletonAnimation>();
        // The plateau starts at y -10 and its target at y -2; both text labels are children of the
        // wooden board.
        Obj("Intro", Vector3.zero).Add<IntroSequence>(i =>
        {
            i.Target = Obj("Plateau Target", new Vector3(0, -2, 0)).transform;
            i.Plataeu = Obj("Plateau", new Vector3(0, -10, 0));
            i.PomText1 = Label("Pom Text 1", board.transform, 0, 20, "RUN,").gameObject;
            i.PomText2 = Label("Pom Text 2", board.transform, 0, -20, "DOG, RUN!").gameObject;
            i.WoodenBoard = board.gameObject;
            i.PlayerAnimation = dog;
            i.BarkAudioSource = Sound(dog.gameObject, "bark", 0.4f);
        });
    }

    static void StoreScene()
    {
        Loader();
        var camera = MainCamera(new Vector3(0, 0, -10));
        // The menu is a child of the camera, 5 units ahead of it, and its three items exist before
        // Ring lays it out.
        var menu = Obj("Menu", new Vector3(0, 0, 5), camera.transform);
        for (var i = 1; i <= 3; i++)
        {
            Obj("Menu Item " + i, Vector3.zero, menu.transform).Add<MeshRenderer>();
        }
        var rotor = Ring(menu, 2f, new Vector2(6, 3));
        var canvas = Obj("Store Canvas", Vector3.zero).Add<Canvas>();
        var showstar = menu.Add<Showstar>(s =>
        {
            s.StarPrefab = _starPopup;
            s.PopUpData = Popup;
            s.LevelStatsCollection = Levels;
            s.TextComponent = Label("Level Info", canvas.transform, 0, 200, "Stars");
        });
        // This is set on the shared Popup asset each time the scene is built, because the
        // transform belongs to this scene.
        Popup.StartPosition = Obj("Star Start", new Vector3(0, -3, 5)).transform;
        // The three scenery anchors are 40 units apart on x.
        camera.Add<MenuChanger>(m =>
        {
            m.Item1 = Obj("Level 1 Scenery", new Vector3(0, -5, 20)).transform;
            m.Item2 = Obj("Level 2 Scenery", new Vector3(40, -5, 20)).transform;
            m.Item3 = Obj("Level 3 Scenery", new Vector3(80, -5, 20)).transform;
        });
        // LerpOnClick targets (0, 0, -10), the main camera's own position in this scene.
        var titleCamera = Obj("Title Camera", new Vector3(0, 10, -10)).Add<Camera>();
        var titleCanvas = Obj("Title Canvas", Vector3.zero).Add<Canvas>();
        ButtonOf("Title", titleCanvas.transform, 400, null);
        titleCamera.gameObject.Add<LerpOnClick>(l =>
        {
            l.NewCameraPosition = new Vector3(0, 0, -10);
            l.Camera = titleCamera;
            l.Canvas = titleCanvas;
            l.ShowStarScript = showstar;
        });
        Obj("Spotlight", new Vector3(0, 5, 0)).Add<Light>(l => l.intensity = 0.5f).gameObject.Add<LightChanger>(l => l.RotorMenu = rotor);
        // ChangeScene is created before the buttons, because the buttons bind its methods as
        // listeners.
        var change = canvas.gameObject.Add<ChangeScene>(c => c.LevelStats = Stats);
        ButtonOf("Play Button", canvas.transform, -200, change.ChanceToProcGenLevel);
        ButtonOf("Halloween Button", canvas.transform, -250, () => change.ChangeSceneToStore(true));
        // Every item button is placed at y -300, and its activator holds that item and the shared
        // stats.
        foreach (var item in Store.Items)
        {
            ButtonOf(item.Name + " Button", canvas.transform, -300, null).gameObject.Add<StoreItemActivator>(a => { a.StoreItem = item; a.LevelStats = Stats; });
        }
    }

    static void Loading()
    {
        Loader();
        MainCamera(new Vector3(0, 0, -10));
        Label("Loading Text", Obj("Loading Canvas", Vector3.zero).Add<Canvas>().transform, 0, 0, "Loading...");
    }

    /// <summary>
    /// Both procedural levels are built here; the halloween flag changes only the names of the two
    /// music clips.
    /// </summary>
    static void Level(bool halloween)
    {
        Loader();
        // The camera position equals the dog's position (y 0.5) plus ConstrainedCamera's offset of
        // (5, 1, -10), giving (5, 1.5, -10).
        var camera = MainCamera(new Vector3(5, 1.5f, -10));
        // The "Player" tag is what Call's airspawn and addstar actions look up, so those actions
        // need a level scene to be loaded.
        var dog = Obj("Dog", new Vector3(0, 0.5f, 0), null, "Player");
        var controller = dog.Add<CharacterController>(c => c.height = 1f);
        var skeleton = dog.Add<SkeletonAnimation>();
        // The "Star Effect" tag matches StarPickup.ParticleSystemName, which is set in
        // CreateAssets.
        Particles("Star Sparkles", dog.transform, 1f).gameObject.tag = "Star Effect";
        var player = dog.Add<BasicPlatformerController>(p =>
        {
            p.controller = controller;
            p.skeletonAnimation = skeleton;
            p.landParticles = Particles("Land Dust", dog.transform, 0.5f);
            p.jumpAudioSource = Sound(dog, "jump", 0.3f);
            p.landingAudioSource = Sound(dog, "landing", 0.2f);
        });
        dog.Add<JumpInput>();
        dog.Add<SkeletonRagdoll>();
        dog.Add<CheckObstacleHit>();
        var ragdoll = dog.Add<RagdollActivator>(r => { r.LevelStats = Stats; r.CrashAudioSource = Sound(dog, "crash", 1f); });
        camera.Add<ConstrainedCamera>(c =>
        {
            c.target = dog.transform;
            c.offset = new Vector3(5, 1, -10);
            c.min = new Vector3(-20, 0, -20);
            c.max = new Vector3(100000, 10, 0);
        });
        camera.Add<ScreenShaker>();
        camera.Add<FPSDisplay>();

        var manager = Obj("Game Manager", Vector3.zero);
        var gameManager = manager.Add<GameManager>(m => { m.LevelStats = Stats; m.Player = dog; });
        // This is assigned here because the ragdoll is created before the game manager exists.
        ragdoll.GameManager = gameManager;
        manager.Add<DifficultyScaler>(d => { d.LevelStats = Stats; d.obstacleSpawner = Obstacles; });
        var settings = manager.Add<SettingsManager>(s => { s.AudioMixer = Mixer; s.SaveStats = Stats; });
        var music = Obj("Level Music", Vector3.zero);
        var musicSource = Sound(music, halloween ? "spooky song" : "running song", 90f);
        musicSource.outputAudioMixerGroup = Mixer.Groups[1];
        // The songs are the starting 90 s clip and a second 80 s clip.
        music.Add<Jukebox>(j => { j.AudioSource = musicSource; j.Songs = new List<AudioClip> { musicSource.clip, Clip(halloween ? "haunted song" : "sunny song", 80f) }; });

        var canvas = Obj("GUI", Vector3.zero).Add<Canvas>();
        var starCounter = Label("Star Counter", canvas.transform, -300, 300);
        // The star counter and the meters label both get a TweenIn that moves them 200.
        Slide(starCounter, 200);
        var meters = Label("Meters", canvas.transform, 300, 300, "0 m");
        Slide(meters, 200);
        canvas.gameObject.Add<UpdateStarCount>(u => { u.Stats = Stats; u.StarCounter = starCounter.gameObject; });
        canvas.gameObject.Add<UpdateColorOnNewRecord>(u =>
        {
            u.MetersText = meters;
            u.NewRecordColor = new Color(1, 0.8f, 0);
            u.GameManager = gameManager;
            u.UiParticleSystem = Particles("Record Confetti", canvas.transform, 1f);
            u.NewRecordAudioSource = Sound(canvas.gameObject, "fanfare", 1.5f);
        });
        var highScoreView = Obj("High Score View", Vector3.zero, canvas.transform);
        // The button exists before OpenHighScore is added, so GetComponent inside the setup finds
        // it.
        ButtonOf("High Score Button", highScoreView.transform, 0, null).gameObject.Add<OpenHighScore>(o =>
        {
            o.LevelStats = Stats;
            o.GetComponent<Button>().onClick.AddListener(o.Show);
        });
        // Both views are switched off only after all of their children have been built.
        highScoreView.SetActive(false);
        var settingsView = Obj("Settings View", Vector3.zero, canvas.transform);
        var gui = canvas.gameObject.Add<GuiManager>(g => { g.GameManager = gameManager; g.HighScoreView = highScoreView; g.SettingsView = settingsView; });
        // Pause is created before the settings buttons, because the Resume button binds
        // pause.TogglePause.
        var pause = manager.Add<Pause>(p =>
        {
            p.PlayerController = player;
            p.AudioListener = camera.GetComponent<AudioListener>();
            p.GuiManager = gui;
            p.GameManager = gameManager;
            p.SettingsManager = settings;
        });
        ButtonOf("Resume Button", settingsView.transform, 100, pause.TogglePause);
        ButtonOf("Low Graphics Button", settingsView.transform, 50, settings.SetLowSettings);
        ButtonOf("High Graphics Button", settingsView.transform, 0, settings.SetHighSettings);
        ButtonOf("Mute Sound Button", settingsView.transform, -50, settings.MuteSFX);
        ButtonOf("Unmute Sound Button", settingsView.transform, -100, settings.UnMuteSFX);
        ButtonOf("Mute Music Button", settingsView.transform, -150, settings.MuteMusic);
        ButtonOf("Unmute Music Button", settingsView.transform, -200, settings.UnMuteMusic);
        settingsView.SetActive(false);

        var slotMachine = Label("Slot Machine", canvas.transform, 0, 0);
        Slide(slotMachine, 600);
        // One prize child is made per obstacle, here two (crate and keg), and all of them exist
        // before PrizeWheel is added and laid out.
        var wheelObject = Obj("Prize Wheel", Vector3.zero, slotMachine.transform);
        foreach (var obstacle in Obstacles.Obstacles)
        {
            Obj(obstacle.name + " Prize", Vector3.zero, wheelObject.transform).Add<SlotMachineItemInfo>(s => s.Obstacle = obstacle);
        }
        var wheel = wheelObject.Add<PrizeWheel>(w =>
        {
            w.StartingRotationSpeed = 1500f;
            w.DeaccelarationFactor = 5f;
            w.SpeedToStopEntirely = 60f;
            w.Diameter = 2f;
            w.RollAudioSource = Sound(wheelObject, "wheel roll", 0.5f);
            w.StopAudioSource = Sound(wheelObject, "wheel stop", 0.5f);
        });
        // The wheel's Update runs once in edit mode to lay out the prize children.
        EditorLayout(wheel.Update);
        var prizeText = Label("Prize Text", slotMachine.transform, 0, -200, "Next up!");
        prizeText.gameObject.Add<CanvasPopUp>(c =>
        {
            c._rectTransform = (RectTransform)prizeText.transform;
            c.Direction = Vector3.up;
            c.SlotMachine = wheel;
            // The popup texts are the obstacle asset names, "Crate" and "Powder Keg".
            c.TextItems = Obstacles.Obstacles.Select(o => o.name).ToList();
        });

        manager.Add<LevelGenerator>(g =>
        {
            g.Settings = _settings;
            g.LevelStats = Stats;
            g.AudioMixer = Mixer;
            g.GameManager = gameManager;
            g.Player = dog;
            g.GroundSpawner = Ground;
            g.ObstacleSpawner = Obstacles;
            g.TreeSpawner = Trees;
            g.SkySpawner = Sky;
            g.MountainSpawner = Mountains;
            g.StarSpawner = Stars;
            g.PrizeWheel = wheel;
            g.SlotMachineCanvas = slotMachine.gameObject;
            g.RecordStatuePrefab = _statue;
        });

        // The door stands at x 45 and its trigger button at x 30, with the visible plate at ground
        // level.
        var door = Obj("Door", new Vector3(45, 1, 2)).Add<Door>(d => { d.LerpSpeed = 2f; d.StopYPosition = 2f; });
        var opener = Obj("Door Button", new Vector3(30, 0.1f, 0));
        opener.Add<BoxCollider>(b => { b.size = new Vector3(1.5f, 0.2f, 1); b.isTrigger = true; });
        opener.Add<DoorOpener>(o =>
        {
            o.Door = door;
            o.Button = Obj("Door Button Plate", new Vector3(30, 0, 0));
            o.ButtonPressAudioSource = Sound(opener, "button click", 0.2f);
            o.DoorSlideAudioSource = Sound(opener, "door slide", 1f);
        });
    }

    static void Unlocked()
    {
        Loader();
        MainCamera(new Vector3(0, 0, -10));
        var dog = Obj("Dog", Vector3.zero).Add<SkeletonAnimation>();
        var canvas = Obj("Unlock Canvas", Vector3.zero).Add<Canvas>();
        Obj("Unlock", Vector3.zero).Add<UnlockController>(u =>
        {
            u.Player = dog.gameObject;
            u.NewDogUnlockedText = (RectTransform)Label("New Dog Title", canvas.transform, 150, 250, "New dog!").transform;
            u.UnlockText = (RectTransform)Label("Unlock Text", canvas.transform, 0, -200, "You unlocked a dog").transform;
            u.Spotlight = Obj("Spotlight", new Vector3(0, 5, -2)).Add<Light>();
            u.BarkSound = Sound(dog.gameObject, "bark", 0.4f);
            u.LevelStats = Stats;
        });
    }

    static void Memory()
    {
        Loader();
        MainCamera(new Vector3(0, 0, -10));
        Obj("Memory", Vector3.zero).Add<MemoryScript>();
        var faces = new[] { "Dog A", "Dog B", "Dog A", "Dog B" };
        for (var i = 0; i < faces.Length; i++)
        {
            // The cards sit at x = -3 + 2i, i.e. -3, -1, 1 and 3, with the two faces appearing in
            // pairs.
            Card("Card " + (i + 1), new Vector3(-3 + 2 * i, 0, 0), null, "Card", "Cardback", faces[i]);
        }
        var palette = Obj("Palette", new Vector3(0, -3, 0));
        for (var i = 0; i < 3; i++)
        {
            // The swatches sit at x -2, 0 and 2, local to the palette at y -3, and each one
            // carries all three colour sprites.
            Card("Swatch " + (i + 1), new Vector3(-2 + 2 * i, 0, 0), palette.transform, "Untagged", "Red", "Green", "Blue").ToggleSpeed = 3f;
        }
        palette.Add<PaletteScript>();
    }

    static void Wheel()
    {
        Loader();
        MainCamera(new Vector3(0, 0, -10));
        var wheel = Obj("Wheel", Vector3.zero);
        wheel.Add<Rigidbody>(b => b.useGravity = false);
        wheel.Add<BoxCollider>(b => b.size = new Vector3(1, 4, 4));
        // The wheel has a gravity-free Rigidbody and a 1 × 4 × 4 box, and its motion-blur renderer
        // sits on a child.
        wheel.Add<ExampleWheelController>(w => { w.acceleration = 50f; w.motionVectorRenderer = Obj("Motion Blur", Vector3.zero, wheel.transform).Add<MeshRenderer>(); });
        wheel.Add<EnableCursor>(c => c.MouseCursorTexture = new Texture2D(32, 32) { name = "paw cursor" });
        Obj("Hub Label", new Vector3(0, 1, -1), wheel.transform).Add<FixRotation>();
        Obj("Crusher Ball", new Vector3(5, 1, 0)).Add<CrusherBall>(c => { c.RollSpeed = 180f; c.MovementSpeed = 2f; });
    }

    /// <summary>
    /// Calls that other parts of the game make, and that have no scene of their own.
    /// </summary>
    public static void Call(string name, string argument)
    {
        // The host catches exceptions from these calls and logs them; for example, "score" with a
        // non-numeric argument makes long.Parse throw.
        switch (name)
        {
            case "save": FileWriter.Save(Stats); break;
            case "nextlevel": Engine.Log("next level: " + LevelState.GetNextLevel()); break;
            case "material": Engine.Log("material: " + Materials.Get(argument).name); break;
            case "disposematerials": Materials.Dispose(); break;
            // Both Player-tagged lookups run through FindGameObjectWithTag, so no Player-tagged
            // object in the loaded scene means a null reference.
            case "airspawn": AirObstacles.Spawn(GameObject.FindGameObjectWithTag("Player").transform.position); break;
            case "addstar": StarPickup.AddStar(GameObject.FindGameObjectWithTag("Player")); break;
            case "particles": AsynchronousSceneLoader.Instance.StartCoroutine(Sparkles.SpawnParticleSystem(Vector3.zero)); break;
            case "results": AsynchronousSceneLoader.Instance.StartCoroutine(Results.ShowModalAndCountStars()); break;
            case "audiospawner": AsynchronousSceneLoader.Instance.StartCoroutine(AudioSpawner.Play(StarCountEvent)); break;
            case "sound": SoundPlayHelper.PlaySound(Engine.Find(argument).GetComponent<AudioSource>()); break;
            case "score": GooglePlayManager.AddScoreToLeaderBoard(long.Parse(argument)); break;
            case "achievement": GooglePlayManager.AddAchievementProgress(argument); break;
            case "userscore": GooglePlayManager.GetUserScore(d => Engine.Log($"your score on {d.Id}: {string.Join(", ", d.Scores)}")); break;
            default: Engine.Log("unknown call: " + name); break;
        }
    }
}
