using System;
using System.IO;
using UnityEngine;
using Xunit;

// The plugin keeps static state and the hooks are static events, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AimHelper.Tests;

/// <summary>
/// Plays the game's part: loads the plugin once per test process, as the game does, and builds
/// rooms with a camera, players and creatures through the stand-in.
/// </summary>
internal static class Host
{
    internal static readonly RainWorld rainWorld = new RainWorld();
    internal static readonly AimHelper plugin = new AimHelper();
    internal static readonly OptionsMenu options;
    // A creature type that no list or rule of the mod names.
    internal static readonly CreatureTemplate.Type Plain = new CreatureTemplate.Type("Vulture");

    static Host()
    {
        ModManager.MSC = true;
        ModManager.ActiveMods.Add(new ModManager.Mod(Path.Combine(AppContext.BaseDirectory, "mod")));
        plugin.OnEnable();
        rainWorld.OnModsInit();
        options = (OptionsMenu)MachineConnector.GetRegisteredOI("SoldaTix.AimHelper");
    }

    /// <summary>
    /// Puts back the settings that tests change, with the direction line on so that players are
    /// tracked.
    /// </summary>
    internal static void Defaults()
    {
        options.direction_mode.Value = 0;
        options.target_preference_precise_closest.Value = 0;
        options.angle.Value = 30;
        options.distance.Value = 400;
        options.show_direction.Value = true;
        options.show_angle_edges.Value = false;
        options.show_line_to_target.Value = false;
        options.show_target_sprite.Value = false;
        options.show_target2_sprite.Value = false;
        options.show_lines_pointing.Value = false;
        options.lines_opacity.Value = 0.9f;
        options.los_check.Value = true;
        options.camo_check.Value = true;
        options.dark_check.Value = true;
    }

    internal static void AssertNear(Vector2 expected, Vector2 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
    }
}

/// <summary>
/// A room with a camera at (100, 100) and a player at (500, 500) holding the stick to the right.
/// </summary>
internal class Scene
{
    internal readonly World world = new World();
    internal readonly RainWorldGame game = new RainWorldGame();
    internal readonly Room room;
    internal readonly RoomCamera camera;
    internal readonly Player player;

    internal Scene()
    {
        room = new Room(game);
        camera = new RoomCamera(game) { room = room, pos = new Vector2(100f, 100f) };
        game.cameras = new[] { camera };
        player = AddPlayer(new Vector2(500f, 500f));
        player.mapInput.analogueDir = new Vector2(1f, 0f);
        camera.followAbstractCreature = player.abstractCreature;
    }

    internal Player AddPlayer(Vector2 pos, CreatureTemplate.Type type = null)
    {
        var added = new Player(new AbstractCreature(new CreatureTemplate(type ?? CreatureTemplate.Type.Slugcat)), world);
        return Place(added, pos);
    }

    internal Creature Add(CreatureTemplate template, Vector2 pos) => Place(new Creature(new AbstractCreature(template), world), pos);

    internal Creature Add(CreatureTemplate.Type type, Vector2 pos) => Add(new CreatureTemplate(type), pos);

    internal T Place<T>(T crit, Vector2 pos) where T : Creature
    {
        foreach (var chunk in crit.bodyChunks) chunk.pos = pos;
        room.AddObject(crit);
        return crit;
    }

    internal AimHelper.AimHelperDirection Aim => AimHelper.weak_table.TryGetValue(player, out var aim) ? aim : null;

    /// <summary>
    /// Runs a player update and gives the stored target, zero for none.
    /// </summary>
    internal Vector2 Target()
    {
        player.Update(false);
        return Aim.target_creature_pos;
    }

    /// <summary>
    /// Puts a spear in the player's hand and throws it.
    /// </summary>
    internal Spear Throw()
    {
        var spear = new Spear();
        player.grasps[0] = new Creature.Grasp(spear);
        player.ThrowObject(0, false);
        return spear;
    }
}
