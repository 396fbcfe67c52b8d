/*
 * Plays each job of the game through text commands, one fresh game per test, and checks the
 * resulting scene state, HUD text and sound log. Commands set the mouse, press or hold keys for a
 * number of frames, or wait. Play's constructor starts the game and captures console output as
 * Heard, so played sounds are asserted as text lines. Tiles are looked up by world position, and
 * scene objects are found by type after the commands have run.
 */
using Assets.Source;
using Assets.Source.Plugin;
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Program;
using Object = UnityEngine.Object;

/// <summary>One test a job of shared/JOBS.md, 2 to 14, in its order.</summary>
public class JobTests : Play
{
    [Fact]
    public void Fly_moves_at_speed_and_the_sprite_hose_blades_and_camera_follow()
    {
        // The blades' starting angle is kept so that the check below can show they turned during
        // the flight.
        Transform blades = Object.FindObjectOfType<HelicopterBlades>().transform;
        float angle = blades.rotation.eulerAngles.z;
        Do("mouse 0 5", "hold W+D 45", "wait 1");
        Vector3 at = Player.transform.position;
        // 45 frames of W+D cover 4.5 units along the diagonal, 0.1 per frame, so each axis gets
        // 4.5/√2 ≈ 3.182 rather than 4.5. The next check shows that both axes moved equally.
        Assert.Equal(4.5f / MathF.Sqrt(2), at.x, 3);
        Assert.Equal(at.x, at.y, 3);
        // 315 is −45 degrees, written in the 0 to 360 range that eulerAngles returns.
        Assert.Equal(315, Player.Sprite.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(1, Player.Hose.transform.up.y, 3);
        Assert.NotEqual(angle, blades.rotation.eulerAngles.z, 1);
        Assert.Equal(at.y, Player.Camera.transform.position.y, 3);
    }

    [Fact]
    public void Space_over_water_fills_the_tank_after_the_wind_up()
    {
        // Hold D 100 covers 10 units at 0.1 per frame, onto the water at (10, 0). The first 20
        // frames of Space only wind up and add nothing, so 17/20 is what 30 frames of spraying
        // left; seven more frames bring one unit.
        Do("mouse 0 -3", "hold Mouse0 30", "hold D 100", "hold Space 20");
        Assert.Equal("17/20", Text<WaterTankLabel>());
        Do("hold Space 7");
        Assert.Equal("18/20", Text<WaterTankLabel>());
        Do("hold Space 100");
        Assert.Equal("20/20", Text<WaterTankLabel>());
        // The loop starts while the tank fills and stops once it is full, as two consecutive log
        // lines.
        Assert.Contains("[sound] play Water_Collect_1 (loop)\n[sound] stop Water_Collect_1\n", Heard);
    }

    [Fact]
    public void The_left_button_sprays_one_shot_per_spray_time_toward_the_mouse()
    {
        Do("mouse -8 3", "hold Mouse0 14");
        Water[] shots = Object.FindObjectsOfType<Water>();
        // Two shots in 14 frames means the spray time is shorter than 14 frames. Each shot costs
        // one unit, taking the tank from 20 to 18, and plays one Water_Spit.
        Assert.Equal(2, shots.Length);
        Assert.All(shots, shot => Assert.Equal(-8, shot.Destination.x, 2));
        Assert.Equal("18/20", Text<WaterTankLabel>());
        Assert.Equal(2, Count(Heard, "play Water_Spit"));
    }

    [Fact]
    public void Putting_out_every_tree_of_a_burning_tile_spawns_animals()
    {
        Tile tile = TileAt(-10, 0);
        var trees = tile.transform.GetChildrenComponents<Tree>();
        foreach (Tree tree in trees)
        {
            // Each tree in turn gets 130 frames of spraying aimed at its position.
            Do($"mouse {tree.transform.position.x} {tree.transform.position.y}", "hold Mouse0 130");
        }
        Do("wait 50");
        Assert.All(trees, tree => Assert.False(tree.OnFire));
        Assert.Equal(TileType.FirePutOff, tile.Type);
        Assert.Equal(PrefabLib.Lib.TileFirePutOff, tile.GetComponent<SpriteRenderer>().color);
        Assert.InRange(tile.transform.GetChildrenComponents<Animal>().Count, 1, 2);
    }

    [Fact]
    public void Shots_on_a_neutral_tile_grow_it_into_a_safe_zone()
    {
        Tile tile = TileAt(0, 0);
        // Lowered to 2 so that two shots convert the tile.
        tile.UnitsToMakeSafeZone = 2;
        // The arrow count is taken first because the new safe zone should add exactly one arrow.
        int arrows = Arrows.arrows.transform.childCount;
        Do("mouse 0 -3", "press Mouse0", "wait 30");
        Assert.Equal(TileType.Neutral, tile.Type);
        // After one unit the tile keeps its type, but its tint moves away from the neutral colour.
        Assert.NotEqual(PrefabLib.Lib.TileNeutral, tile.GetComponent<SpriteRenderer>().color);
        Do("press Mouse0", "wait 30");
        Assert.Equal(TileType.SafeZone, tile.Type);
        Assert.Contains(tile, TileMap.Tilemap.SafeZoneTiles);
        Assert.Equal(arrows + 1, Arrows.arrows.transform.childCount);
        // A new safe zone's label starts at zero weight out of 20.
        Assert.Equal("0/20", tile.transform.GetChildrenComponents<TextMeshPro>().Single().text);
    }

    [Fact]
    public void An_animal_left_alone_dies_turns_and_is_removed()
    {
        TileAt(0, 0).GenerateAnimals(1);
        Animal animal = Object.FindObjectOfType<Animal>();
        // The animal is still alive after 990 frames and is dead by 1010.
        Do("wait 990");
        Assert.False(animal.Dead);
        Do("wait 20");
        Assert.True(animal.Dead);
        Assert.True(animal.XEyes.activeSelf);
        Do("wait 60");
        // The test keeps its reference, so the turned rotation is still readable after the animal
        // has left the scene.
        Assert.Equal(90, animal.transform.rotation.eulerAngles.z, 1);
        Assert.Null(Object.FindObjectOfType<Animal>());
    }

    [Fact]
    public void Space_beside_an_animal_takes_it_into_the_cage()
    {
        TileAt(0, 0).GenerateAnimals(1);
        Animal animal = Object.FindObjectOfType<Animal>();
        FlyTo(animal.transform.position);
        Do("press Space");
        // The collect sound plays on the press, but the animal is in the cage only after the
        // 50-frame wait.
        Assert.Contains("play Animal_Collect_02", Heard);
        Do("wait 50");
        Assert.Equal(new[] { animal.info }, Player.animalsInCage);
        // The weight bar holds one child per caged animal.
        Assert.Equal(1, Object.FindObjectOfType<WeightBar>().transform.childCount);
        Assert.Null(Object.FindObjectOfType<Animal>());
        // Over water with room in the tank, the same press picks up rather than sucks.
        TileAt(10, 0).GenerateAnimals(1);
        animal = Object.FindObjectOfType<Animal>();
        // One shot brings the tank to 19/20, leaving room for water.
        Do("mouse 0 -3", "press Mouse0");
        FlyTo(animal.transform.position);
        Do("press Space", "wait 50");
        Assert.Equal(2, Player.animalsInCage.Count);
        Assert.Null(Object.FindObjectOfType<Animal>());
    }

    [Fact]
    public void Space_over_a_safe_zone_unloads_the_cage_for_score()
    {
        TileAt(0, 0).GenerateAnimals(1);
        Animal animal = Object.FindObjectOfType<Animal>();
        AnimalInfo info = animal.info;
        FlyTo(animal.transform.position);
        Do("press Space", "wait 50");
        // (-18, 18) lies in the starting safe zone, the tile that is read at (-20, 20) below.
        FlyTo(new Vector2(-18, 18));
        Do("press Space", "wait 1");
        Assert.Empty(Player.animalsInCage);
        Assert.Equal($"{info.Score}", Text<Score>());
        Assert.Equal(0, Object.FindObjectOfType<WeightBar>().transform.childCount);
        Assert.Contains("play Animal_Drop", Heard);
        Assert.Equal($"{info.Weight}/20", TileAt(-20, 20).transform.GetChildrenComponents<TextMeshPro>().Single().text);
    }

    [Fact]
    public void Arrows_point_at_the_nearest_water_and_safe_zone_beyond_show_distance()
    {
        // Re-reads the active arrows on each call, since arrows show and hide as the player moves.
        Transform[] Shown() => Arrows.arrows.transform.GetChildrenComponents<Transform>().Where(a => a.gameObject.activeSelf).ToArray();
        // At the start only the safe-zone arrow shows. From (0, 0) toward (-20, 20) its up is (−1,
        // 1)/√2, hence up.x = −up.y.
        Transform safeZone = Assert.Single(Shown());
        Assert.Equal(safeZone.up.x, -safeZone.up.y, 3);
        // 150 frames of A move the player to x = −15, 25 units from the water at (10, 0). The
        // water arrow then shows, pointing along +x and placed 7 units out.
        Do("hold A 150");
        // The water arrow is told apart from the others by a blue component in its colour.
        Transform water = Shown().Single(a => a.GetComponent<SpriteRenderer>().color.b > 0);
        Assert.Equal(1, water.up.x, 3);
        Assert.Equal(7, water.localPosition.x, 3);
    }

    [Fact]
    public void The_hud_shows_clock_score_tank_and_gauge()
    {
        Assert.Equal("2:00", Text<GameTimer>());
        // The clock shows the timer's seconds as minutes and seconds, so 125 shows as 2:05.
        Game.Timer = 125;
        Do("wait 1");
        Assert.Equal("2:05", Text<GameTimer>());
        // Five shots in 60 frames leave 15/20, and the gauge value of 0.25 matches the five units
        // of 20 that were spent.
        Do("mouse 0 -3", "hold Mouse0 60");
        Assert.Equal("0", Text<Score>());
        Assert.Equal("15/20", Text<WaterTankLabel>());
        Assert.Equal(0.25f, Object.FindObjectOfType<AnimateMaterial>().material.GetFloat("_Value"), 3);
        Assert.Equal(new Vector2(1600, 900), Object.FindObjectOfType<SetSize>().GetComponent<RectTransform>().sizeDelta);
    }

    [Fact]
    public void At_zero_the_input_stops_and_the_end_panel_shows_the_result()
    {
        Game.Timer = 2;
        Do("wait 55");
        Assert.Equal("0:01", Text<GameTimer>());
        Do("wait 55");
        Assert.Equal("0:00", Text<GameTimer>());
        WinLoseImage end = Object.FindObjectOfType<WinLoseImage>();
        Assert.True(end.Lose.activeSelf);
        Assert.False(end.Win.activeSelf);
        // Input is ignored once the clock has run out, so 10 frames of D leave x at 0.
        Do("hold D 10");
        Assert.Equal(0, Player.transform.position.x);
    }

    [Fact]
    public void Restart_plays_a_fresh_game_and_quit_ends_the_program()
    {
        Game.Score = 300;
        Game.Timer = 1;
        // With one second left, the game ends during the wait, before the restart.
        Do("wait 60", "restart");
        Assert.Equal("2:00", Text<GameTimer>());
        Assert.Equal("0", Text<Score>());
        Assert.Null(Object.FindObjectOfType<WinLoseImage>());
        Do("quit");
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void Blades_and_music_start_with_the_game_and_each_spray_sounds()
    {
        // The blades sound, then the music, are the first two sounds of a game.
        Assert.StartsWith("[sound] play Helicopter_Blades (loop)\n[sound] play BG (loop)\n", Heard);
        Do("press Mouse0");
        Assert.EndsWith("[sound] play Water_Spit\n", Heard);
    }
}
