using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays a fresh "Game" scene through the example, with input as a player gives it.</summary>
public abstract class Play
{
    readonly StringWriter heard = new StringWriter();

    protected Play()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.SetOut(heard);
        Program.Start();
    }

    /// <summary>What the stand-in's loudspeaker has played so far.</summary>
    protected string Heard => heard.ToString();
    protected static Player Player => Player.player;
    protected static Tile TileAt(float x, float y) => Tile.GetTile(new Vector2(x, y));

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Assert.True(Program.Run(command), command);
    }

    /// <summary>Flies along x, then along y, for as many frames as the way takes at Speed.</summary>
    protected static void FlyTo(Vector2 target)
    {
        Vector2 way = target - (Vector2)Player.transform.position;
        float step = Player.Speed * Time.deltaTime;
        Do($"hold {(way.x > 0 ? "D" : "A")} {Math.Round(Math.Abs(way.x) / step)}", $"hold {(way.y > 0 ? "W" : "S")} {Math.Round(Math.Abs(way.y) / step)}");
    }

    protected static int Count(string text, string part) => text.Split(part).Length - 1;
}
