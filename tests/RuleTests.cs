/*
 * Checks the edge rules behind the jobs: the movement bound, which of two opposite keys wins, the
 * suck wind-up, the empty-tank sound, cage and safe-zone refusals, tile growth, fire regrowth,
 * timelines and the win threshold. Each test starts from a fresh game through Play. Several set a
 * field such as Speed, a capacity, Timer or Score directly to reach their case quickly. Some call
 * game methods such as AddGrowingUnit, Hit or TimeLine.Update directly instead of through
 * commands.
 */
using Assets;
using Assets.Source;
using Assets.Source.AI.Actions;
using Assets.Source.AI.Core;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void A_step_onto_the_bound_is_dropped_and_the_camera_clamps()
    {
        Player.Speed = 50;
        Player.MovementBounderies = new Vector2(1, 30);
        // A step that would end past the bound of 1 is dropped whole, so x stays at 0 instead of
        // stopping at 1.
        Do("hold D 1");
        Assert.Equal(0, Player.transform.position.x);
        Do("hold W 24", "wait 1");
        // The camera follows the player upward but stops at y = 20.
        Assert.Equal(20, Player.Camera.transform.position.y);
    }

    [Fact]
    public void With_opposite_keys_held_the_one_already_driving_keeps_control()
    {
        // D drives for 10 frames, covering 1 unit, and keeps control while A is also held, so x
        // reaches 2 after 20 frames at 0.1 per frame.
        Do("hold D 10", "hold A+D 10");
        Assert.Equal(2, Player.transform.position.x, 3);
    }

    [Fact]
    public void The_suck_wind_up_starts_over_when_space_is_let_go()
    {
        // One shot leaves 19/20. The released frame between the two 20-frame holds restarts the
        // wind-up, so neither hold finishes it and the tank stays at 19/20.
        Do("mouse 0 -3", "press Mouse0", "hold D 100", "hold Space 20", "wait 1", "hold Space 20");
        Assert.Equal("19/20", Text<WaterTankLabel>());
    }

    [Fact]
    public void No_shot_while_sucking_and_the_empty_tank_sound_once_per_emptying()
    {
        // Over the water at (10, 0), one shot spits, and sucking blocks the 20 frames of Mouse0
        // held together with Space.
        Do("mouse 10 -3", "hold D 100", "press Mouse0", "hold Space+Mouse0 20");
        Assert.Equal(1, Count(Heard, "play Water_Spit"));
        // Holding Mouse0 on an empty tank plays the empty sound once, not once per frame.
        Do("hold Mouse0 300");
        Assert.Equal(1, Count(Heard, "play Empty_Water_Tank"));
        // Refilling with Space and emptying the tank again plays the sound a second time.
        Do("hold Space 40", "hold Mouse0 100");
        Assert.Equal(2, Count(Heard, "play Empty_Water_Tank"));
    }

    [Fact]
    public void A_pickup_is_refused_past_the_cage_capacity_and_for_a_dead_animal()
    {
        TileAt(0, 0).GenerateAnimals(1);
        Animal animal = Object.FindObjectOfType<Animal>();
        FlyTo(animal.transform.position);
        // A capacity one below the animal's weight makes the press a refusal.
        Player.CageWeightCapacity = animal.info.Weight - 1;
        Do("press Space");
        Player.CageWeightCapacity = 10;
        while (!animal.Dead) Do("wait 1");
        Do("press Space", "wait 60");
        Assert.Empty(Player.animalsInCage);
        // Neither press played the collect sound.
        Assert.DoesNotContain("Animal_Collect_02", Heard);
    }

    [Fact]
    public void Unloading_stops_at_the_first_animal_the_safe_zone_refuses()
    {
        // Every prefab animal's info goes into the cage, in reverse order.
        Player.animalsInCage.AddRange(PrefabLib.Lib.Animals.Select(a => a.GetComponent<Animal>().info).Reverse());
        TileAt(-20, 20).MaxTileAnimalWeight = 3;
        FlyTo(new Vector2(-18, 18));
        Do("press Space");
        // Unloading stops at the animal that the tile's weight limit of 3 refuses, leaving two
        // animals in the cage and adding no score.
        Assert.Equal(2, Player.animalsInCage.Count);
        Assert.Equal("0", Text<Score>());
    }

    [Fact]
    public void Only_neutral_tiles_grow_clamped_and_only_the_converting_unit_says_so()
    {
        Tile neutral = TileAt(0, 0), burning = TileAt(-10, 0);
        neutral.UnitsToMakeSafeZone = 3;
        // With 3 units needed, 2 units do not convert the tile. The next 5 do, and that call
        // returns true; a further unit on the tile, now a safe zone, returns false.
        Assert.False(neutral.AddGrowingUnit(2));
        Assert.True(neutral.AddGrowingUnit(5));
        Assert.False(neutral.AddGrowingUnit(1));
        // A burning tile refuses growth however large the amount, and it stays on fire.
        Assert.False(burning.AddGrowingUnit(500));
        Assert.Equal(TileType.OnFire, burning.Type);
    }

    [Fact]
    public void A_hit_fire_regrows_only_after_the_decay_time_and_one_at_zero_stays_out()
    {
        Tree tree = TileAt(-10, 0).transform.GetChildrenComponents<Tree>()[0];
        // One hit lowers the fire level to 9. It is back at 10 after 105 frames, but not after 95.
        tree.Hit();
        Do("wait 95");
        Assert.Equal(9, tree.FireLevel);
        Do("wait 10");
        Assert.Equal(10, tree.FireLevel);
        // Ten hits bring the level to 0, where it stays out.
        for (int i = 0; i < 10; i++) tree.Hit();
        Do("wait 200");
        Assert.Equal(0, tree.FireLevel);
        Assert.False(tree.OnFire);
    }

    [Fact]
    public void A_timeline_waits_on_its_condition_and_stops_or_loops_at_its_end()
    {
        var panel = new GameObject("Panel");
        panel.SetActive(false);
        var show = new ActivateGameObjectAction { obj = panel, value = true };
        var once = new TimeLine { Loop = false, Condition = new GameOverCondition(), Actions = new IAction[] { new TimedRotation { time = 0.05f, angle = 90 }, show } };
        Game.Timer = 5;
        // With 5 seconds left, the game-over condition fails and nothing runs.
        once.Update(panel);
        Assert.Equal(0, panel.transform.rotation.eulerAngles.z);
        Game.Timer = 0;
        once.Update(panel);
        // The 0.05-second rotation runs over these two updates and holds back the show action.
        once.Update(panel);
        Assert.False(panel.activeSelf);
        once.Update(panel);
        Assert.True(panel.activeSelf);
        panel.SetActive(false);
        // A timeline with Loop set to false does not run its actions again after the last one.
        once.Update(panel);
        Assert.False(panel.activeSelf);
        Assert.Equal(90, panel.transform.rotation.eulerAngles.z, 3);
        // Loop and Condition are left unset, and the test expects the show action to run again
        // after the panel is hidden.
        var looping = new TimeLine { Actions = new IAction[] { show } };
        looping.Update(panel);
        panel.SetActive(false);
        looping.Update(panel);
        Assert.True(panel.activeSelf);
    }

    [Fact]
    public void A_score_equal_to_the_win_score_wins()
    {
        // A score exactly equal to WinScore counts as a win once the clock runs out.
        Game.Score = Game.WinScore;
        Game.Timer = 1;
        Do("wait 60");
        Assert.True(Object.FindObjectOfType<WinLoseImage>().Win.activeSelf);
    }
}
