// The example does the engine's part: it loads the "Game" scene, steps frames of Time.deltaTime,
// takes the player's keys and mouse as typed commands, one a line, and prints what a player sees.
using Assets.Source;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        // Invariant culture makes the mouse command's parsing and the printed vectors use a dot
        // for decimals, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        Show();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (!Run(line)) Console.WriteLine($"unknown command: {line}");
            else if (!Engine.HasQuit) Show();
        }
    }

    /// <summary>Loads the "Game" scene and plays its first frame.</summary>
    public static void Start()
    {
        // Build runs inside LoadScene and the scripts wake after it returns; the Step then runs
        // their Start and a first frame, so the first Show sees a started scene.
        Engine.AddScene("Game", GameScene.Build);
        Engine.LoadScene("Game");
        Engine.Step();
    }

    /// <summary>Runs one command; false when it is unknown.</summary>
    public static bool Run(string line)
    {
        // A blank line gives no words and a null command, which matches nothing and is reported as
        // unknown.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault();
        // Example: "hold W+A 10" holds W and A for ten frames, and GetKeyDown sees them on the
        // first frame only. "press" holds its keys for just one frame, the frame in which
        // GetKeyDown reports them.
        if (command == "hold" && words.Length == 3 && TryKeys(words[1], out KeyCode[] held) && int.TryParse(words[2], out int frames)) Frames(frames, held);
        else if (command == "press" && words.Length == 2 && TryKeys(words[1], out KeyCode[] pressed)) Frames(1, pressed);
        else if (command == "wait" && words.Length == 2 && int.TryParse(words[1], out int waited)) Frames(waited);
        else if (command == "mouse" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
        {
            // The command takes world units: with the camera at (0, 0, -10), "mouse 0 0" gives
            // screen point (800, 450, 10). The stored pixel point is not updated when the camera
            // later moves.
            Input.mousePosition = Player.player.Camera.WorldToScreenPoint(new Vector3(x, y));
        }
        else if (command == "restart" && words.Length == 1)
        {
            GameScene.Game.GoToGame();
            // The scene loads at the end of the first frame and plays in the second.
            Frames(2);
        }
        else if (command == "quit" && words.Length == 1) GameScene.Game.Quit();
        else return false;
        return true;
    }

    static bool TryKeys(string text, out KeyCode[] keys)
    {
        // Key names are case-sensitive KeyCode names: "W+Space" gives [W, Space], while "w", or an
        // empty name between plus signs, fails the command.
        string[] names = text.Split('+');
        keys = names.Where(Enum.GetNames<KeyCode>().Contains).Select(Enum.Parse<KeyCode>).ToArray();
        return keys.Length == names.Length;
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        // The keys stay held for all count frames; a count of zero or less steps nothing. All keys
        // are let go afterwards, so the next command starts with none held.
        Input.Hold(keys);
        for (int i = 0; i < count; i++) Engine.Step();
        Input.Hold();
    }

    static void Show()
    {
        Player player = Player.player;
        // This is null when the player is over no tile, and the map then shows no @.
        Tile under = Tile.GetTile(player.transform.position);
        Console.WriteLine($"clock {Text<GameTimer>()}  score {Text<Score>()}  tank {Text<WaterTankLabel>()}");
        Console.WriteLine($"player {(Vector2)player.transform.position} over {under?.Type}, facing {player.Sprite.transform.rotation.eulerAngles.z:0}°, "
            + $"hose to {(Vector2)player.Hose.transform.up}, camera {(Vector2)player.Camera.transform.position}");
        Console.WriteLine($"cage: {List(player.animalsInCage, a => $"{a.Weight}")} = {player.CageWeightCurrent}/{player.CageWeightCapacity}");
        Console.WriteLine("map, top row first (S safe zone, . neutral, x fire put off, F on fire, W water, @ player):");
        var tiles = TileMap.Tilemap.transform.GetChildrenComponents<Tile>();
        foreach (var row in tiles.GroupBy(t => t.transform.position.y).OrderByDescending(g => g.Key))
        {
            Console.WriteLine("  " + string.Join(" ", row.OrderBy(t => t.transform.position.x).Select(t => t == under ? '@' : GameScene.Letters[(int)t.Type])));
        }
        Console.WriteLine("burning trees: " + List(Object.FindObjectsOfType<Tree>().Where(t => t.OnFire), t => $"{(Vector2)t.transform.position} fire {t.FireLevel}"));
        Console.WriteLine("animals: " + List(Object.FindObjectsOfType<Animal>(), a => $"{a.gameObject.name} {(Vector2)a.transform.position} {(a.Dead ? "dead" : "alive")}"));
        var arrows = Arrows.arrows.transform.GetChildrenComponents<SpriteRenderer>().Where(r => r.gameObject.activeSelf);
        // An arrow with any blue in its colour is reported as pointing to water; any other is
        // reported as pointing to a safe zone.
        Console.WriteLine("arrows: " + List(arrows, r => $"{(r.color.b > 0 ? "water" : "safe zone")} points {(Vector2)r.transform.up}"));
        // Each safe zone tile needs a TextMeshPro child, or First throws.
        Console.WriteLine("safe zones: " + List(TileMap.Tilemap.SafeZoneTiles, t => $"{(Vector2)t.transform.position} holds {t.transform.GetChildrenComponents<TextMeshPro>().First().text}"));
        var end = Object.FindObjectOfType<WinLoseImage>();
        // The end panel is found only once it is active, since FindObjectOfType skips inactive
        // objects. An active Win object means a win; anything else prints as a loss.
        if (end != null) Console.WriteLine($"game over: {(end.Win.activeSelf ? "Win" : "Lose")}, score {Object.FindObjectOfType<ScoreLabel>().text.text}");
    }

    /// <summary>
    /// This throws if no active T exists or if its object has no TextMeshPro.
    /// </summary>
    public static string Text<T>() where T : Component => Object.FindObjectOfType<T>().GetComponent<TextMeshPro>().text;

    static string List<T>(IEnumerable<T> items, Func<T, string> show) => items.Any() ? string.Join(", ", items.Select(show)) : "none";
}
