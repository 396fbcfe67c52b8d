// The "Game" scene, built in code as the engine would load it: the fewest objects that let every
// job of the scripts happen, wired as the scripts expect.
using Assets;
using Assets.Source;
using Assets.Source.Actions;
using Assets.Source.AI.Actions;
using Assets.Source.AI.Core;
using Assets.Source.Plugin;
using TMPro;
using UnityEngine;

public static class GameScene
{
    /// <summary>One letter a tile, by TileType: SafeZone, Neutral, FirePutOff, OnFire, Water.</summary>
    public const string Letters = "S.xFW";
    /// <summary>Top row first; tiles are 10 units a side and the middle one is at (0, 0).</summary>
    public static readonly string[] Map = { "S.F..", ".F.F.", ".F.W.", "..F.x", "F...W" };
    public static Game Game;

    public static void Build()
    {
        // Reseeding on every build makes the random draws after each load, restarts included,
        // repeat the same sequence.
        Random.InitState(7);
        var lib = New("PrefabLib").AddComponent<PrefabLib>();
        lib.TileSafeZone = Color.green;
        lib.TileNeutral = new Color(0.6f, 0.5f, 0.3f);
        lib.TileWater = Color.blue;
        lib.TileOnFire = new Color(1, 0.3f, 0);
        lib.TileFirePutOff = new Color(0.4f, 0.4f, 0.4f);
        // A prefab is an asset outside the scene, so neither it nor its children run until a
        // script instantiates a copy.
        lib.SafeZoneLabel = Engine.Prefab("SafeZoneLabel");
        lib.SafeZoneLabel.AddComponent<TextMeshPro>();
        GameObject tree = Engine.Prefab("Tree");
        tree.AddComponent<CircleCollider2D>().radius = 0.75f;
        // Fire is made a child of the tree prefab, so it stays out of the scene with the prefab
        // and is copied along with each tree.
        tree.AddComponent<Tree>().Fires = new[] { New("Fire", tree.transform) };
        lib.Trees.Add(tree);
        lib.Animals.Add(AnimalPrefab("Deer", 4, 150));
        lib.Animals.Add(AnimalPrefab("Rabbit", 2, 100));

        Transform tileMap = New("TileMap").AddComponent<TileMap>().transform;
        // Five rows of five letters give 25 tiles, each a child of the TileMap object, which
        // Program reads back row by row.
        for (int row = 0; row < Map.Length; row++)
        {
            for (int column = 0; column < Map[row].Length; column++)
            {
                // Column 0, row 0 lands at (-20, 20) and column 4, row 4 at (20, -20), so with
                // 10-unit tiles the map spans -25 to 25 on both axes.
                GameObject tile = New("Tile", tileMap, (column - 2) * 10, (2 - row) * 10);
                tile.AddComponent<SpriteRenderer>();
                tile.AddComponent<BoxCollider2D>().size = new Vector2(10, 10);
                // The letter's place in Letters becomes the TileType value: 'F' is at index 3, so
                // an F tile gets TileType 3. A letter missing from Letters would give IndexOf -1,
                // which is cast to TileType -1.
                tile.AddComponent<Tile>().Type = (TileType)Letters.IndexOf(Map[row][column]);
            }
        }

        // The camera sits 10 units off the z 0 plane that the tiles and the player lie in.
        var camera = New("Camera", null, 0, 0, -10).AddComponent<Camera>();
        camera.gameObject.AddComponent<CameraClamp>().ClampValue = new Vector2(16, 20);
        GameObject helicopter = New("Player");
        helicopter.AddComponent<CircleCollider2D>();
        var player = helicopter.AddComponent<Player>();
        player.Camera = camera;
        player.MaxWaterTankCapacity = 20;
        player.MovementBounderies = new Vector2(24, 24);
        player.Sprite = New("Sprite", helicopter.transform);
        player.Hose = New("Hose", helicopter.transform);
        // SprayPoint is one unit along the hose's local up, so it turns with the hose.
        player.SprayPoint = New("SprayPoint", player.Hose.transform, 0, 1);
        New("Blades", helicopter.transform).AddComponent<HelicopterBlades>().Speed = 720;
        player.WaterPrefab = Engine.Prefab("Water");
        player.WaterPrefab.AddComponent<Water>();
        player.WaterPrefab.AddComponent<CircleCollider2D>().radius = 0.25f;
        var arrows = New("Arrows", helicopter.transform).AddComponent<Arrows>();
        arrows.ArrowPrefab = Engine.Prefab("Arrow");
        arrows.ArrowPrefab.AddComponent<SpriteRenderer>();

        New("WeightBar").AddComponent<WeightBar>();
        GameObject sound = New("SoundManager");
        var soundManager = sound.AddComponent<SoundManager>();
        // Four separate AudioSources sit on one object, one for each SoundManager field, so each
        // can play or stop on its own.
        soundManager.MusicM = sound.AddComponent<AudioSource>();
        soundManager.BGM = sound.AddComponent<AudioSource>();
        soundManager.SFXM = sound.AddComponent<AudioSource>();
        soundManager.SuckM = sound.AddComponent<AudioSource>();

        // Program.Text reads the TextMeshPro on the same object as the GameTimer or Score script,
        // so each must share an object with its text.
        New("Clock").AddComponent<GameTimer>().gameObject.AddComponent<TextMeshPro>();
        New("Score").AddComponent<Score>().gameObject.AddComponent<TextMeshPro>();
        var tank = New("Tank").AddComponent<WaterTankLabel>();
        tank.player = player;
        tank.gameObject.AddComponent<TextMeshPro>();
        var gauge = New("TankGauge").AddComponent<AnimateMaterial>();
        gauge.material = new Material();
        gauge.floats = new[] { new AnimatedValue<float> { ShaderValueName = "_Value", Getter = new PlayerTankValue() } };
        var canvas = New("Canvas").AddComponent<RectTransform>();
        canvas.sizeDelta = new Vector2(1600, 900);
        GameObject background = New("Background", canvas.transform);
        background.AddComponent<RectTransform>();
        background.AddComponent<SetSize>().canvas = canvas;

        GameObject panel = New("EndPanel", canvas.transform);
        var winLose = panel.AddComponent<WinLoseImage>();
        winLose.Win = New("Win", panel.transform);
        winLose.Lose = New("Lose", panel.transform);
        winLose.Win.SetActive(false);
        winLose.Lose.SetActive(false);
        GameObject label = New("ScoreLabel", panel.transform);
        label.AddComponent<ScoreLabel>().text = label.AddComponent<TextMeshProUGUI>();
        // The panel stays inactive until the game-over timeline turns it on. Until then its
        // scripts do not wake and FindObjectOfType skips it, so Program prints no game-over line.
        panel.SetActive(false);
        New("GameOver").AddComponent<ScriptedBehavior>().TimeLines = new[]
        {
            new TimeLine { Condition = new GameOverCondition(), Actions = new IAction[] { new ActivateGameObjectAction { obj = panel, value = true } } }
        };
        // Build runs while the engine is loading, when AddComponent wakes nothing, so every field
        // set here after its AddComponent is in place before any Awake runs.
        Game = New("Game").AddComponent<Game>();
        Game.StartTimeInSeconds = 120;
    }

    static GameObject AnimalPrefab(string name, int weight, int score)
    {
        // When a copy is instantiated, copied fields that refer into this hierarchy point at the
        // copy's own objects.
        GameObject prefab = Engine.Prefab(name);
        prefab.AddComponent<CircleCollider2D>();
        var animal = prefab.AddComponent<Animal>();
        animal.TimeToDeath = 20;
        animal.info = new AnimalInfo { Weight = weight, Score = score, Icon = Engine.Prefab(name + "Icon") };
        animal.XEyes = New("XEyes", prefab.transform);
        animal.XEyes.SetActive(false);
        // Once the animal is dead, the timeline runs a TimedRotation of time 1 and angle 90, then
        // SelfDestraction.
        prefab.AddComponent<ScriptedBehavior>().TimeLines = new[]
        {
            new TimeLine
            {
                Condition = new IsDead { animal = animal },
                Actions = new IAction[] { new TimedRotation { time = 1, angle = 90 }, new SelfDestraction() }
            }
        };
        return prefab;
    }

    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        // The parent is set first and the local position after, because the parent setter keeps
        // the world position. So x, y and z are relative to the parent, as SprayPoint's (0, 1) is
        // to the hose.
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }
}
