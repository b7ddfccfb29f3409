/*
 * Runs players through the game's hooks: which players get an aim entry, how each direction mode
 * sets the stored direction, how a target is picked and how a throw is bent toward it.
 */
using MoreSlugcats;
using RWCustom;
using UnityEngine;
using Xunit;

namespace AimHelper.Tests;

/// <summary>
/// Players built, updated and throwing through the game's hooks. Each scene has the player at
/// (500, 500) holding the stick to the right.
/// </summary>
public class PlayTests
{
    public PlayTests() => Host.Defaults();

    [Fact]
    public void Players_that_are_not_npcs_get_an_aim_entry_and_are_listed()
    {
        var scene = new Scene();
        var npc = scene.AddPlayer(new Vector2(600f, 500f), MoreSlugcatsEnums.CreatureTemplateType.SlugNPC);

        Assert.NotNull(scene.Aim);
        Assert.Contains(scene.player, AimHelper.aimHelperPlayers);
        Assert.False(AimHelper.weak_table.TryGetValue(npc, out _));
        Assert.DoesNotContain(npc, AimHelper.aimHelperPlayers);

        // Realized again, the player is listed once, under its new object.
        var again = new Player(scene.player.abstractCreature, scene.world);
        Assert.Contains(again, AimHelper.aimHelperPlayers);
        Assert.DoesNotContain(scene.player, AimHelper.aimHelperPlayers);
    }

    [Fact]
    public void Player_update_stores_the_aim_of_the_direction_mode()
    {
        var scene = new Scene();
        var player = scene.player;
        player.mapInput.analogueDir = new Vector2(3f, 4f);
        player.mapInput.IntVec = new IntVector2(1, 1);
        player.ThrowDirection = -1;

        player.Update(false);
        // Mode 0 normalizes the stick: (3, 4) over 5 gives (0.6, 0.8).
        Host.AssertNear(new Vector2(0.6f, 0.8f), scene.Aim.final_input_direction);
        Host.options.direction_mode.Value = 1;
        player.Update(false);
        // Mode 1 uses the 8-way input (1, 1), normalized to about 0.707 on each axis.
        Host.AssertNear(new Vector2(0.70711f, 0.70711f), scene.Aim.final_input_direction);
        Host.options.direction_mode.Value = 2;
        player.Update(false);
        // Mode 2 follows the throw direction -1 to (-1, 0); with handPointing at 0, the stick is
        // used again.
        Host.AssertNear(new Vector2(-1f, 0f), scene.Aim.final_input_direction);
        player.handPointing = 0;
        player.Update(false);
        Host.AssertNear(new Vector2(0.6f, 0.8f), scene.Aim.final_input_direction);

        Host.options.show_direction.Value = false;
        player.mapInput.analogueDir = new Vector2(0f, 1f);
        player.Update(false);
        // With the direction line off, the stored direction is not updated and keeps the last
        // value.
        Host.AssertNear(new Vector2(0.6f, 0.8f), scene.Aim.final_input_direction);
    }

    [Fact]
    public void Target_is_the_most_precise_or_the_closest_creature_in_the_cone()
    {
        var scene = new Scene();
        scene.Add(Host.Plain, new Vector2(850f, 520f));
        scene.Add(Host.Plain, new Vector2(600f, 550f));

        // From (500, 500), (850, 520) is about 3.3 degrees off the aim and 351 away, while (600,
        // 550) is 26.6 degrees off and 112 away. Mode 0 takes the first and mode 1 the second, and
        // mode 2 or a zero angle gives none.
        Assert.Equal(new Vector2(850f, 520f), scene.Target());
        Host.options.target_preference_precise_closest.Value = 1;
        Assert.Equal(new Vector2(600f, 550f), scene.Target());
        Host.options.target_preference_precise_closest.Value = 2;
        Assert.Equal(Vector2.zero, scene.Target());
        Host.options.target_preference_precise_closest.Value = 0;
        Host.options.angle.Value = 0;
        Assert.Equal(Vector2.zero, scene.Target());

        Host.options.angle.Value = 30;
        var lizard = scene.Add(CreatureTemplate.Type.LizardTemplate, new Vector2(700f, 500f));
        lizard.bodyChunks[1].pos = new Vector2(690f, 505f);
        // The stored target for a lizard is the position of its second body chunk.
        Assert.Equal(new Vector2(690f, 505f), scene.Target());
    }

    [Fact]
    public void Thrown_weapons_are_bent_toward_the_target()
    {
        var scene = new Scene();
        var player = scene.player;
        player.mainBodyChunk.vel = new Vector2(3f, 2f);
        player.Adrenaline = 0.5f;
        var lizard = scene.Add(Host.Plain, new Vector2(700f, 600f));

        var spear = scene.Throw();
        var toTarget = new Vector2(200f, 100f).normalized;
        // The target at offset (200, 100) sets the direction. With adrenaline the speed is 50, and
        // y also gets 1 and 1.5 added.
        Host.AssertNear(new Vector2(toTarget.x * 50f, 1f + toTarget.y * 50f + 1.5f), spear.firstChunk.vel);
        Host.AssertNear(toTarget, spear.setRotation.Value);

        lizard.State.alive = false;
        player.Adrenaline = 0f;
        player.mapInput.analogueDir = new Vector2(0.6f, 0.8f);
        // With no live target the stick direction is used: 40 times (0.6, 0.8) is (24, 32), plus
        // the same y additions. Straight up gives just (0, 40).
        Host.AssertNear(new Vector2(24f, 1f + 32f + 1.5f), scene.Throw().firstChunk.vel);
        player.mapInput.analogueDir = new Vector2(0f, 1f);
        Host.AssertNear(new Vector2(0f, 40f), scene.Throw().firstChunk.vel);

        // In mode 2 the game throws up while up is held; the target sits just off that line.
        Host.options.direction_mode.Value = 2;
        player.mapInput.IntVec = new IntVector2(0, 1);
        scene.Add(Host.Plain, new Vector2(520f, 700f));
        toTarget = new Vector2(20f, 200f).normalized;
        // The target at offset (20, 200) is about 5.7 degrees off straight up, inside the 30
        // degree cone, so the throw bends toward it.
        Host.AssertNear(new Vector2(toTarget.x * 40f, 1f + toTarget.y * 40f + 1.5f), scene.Throw().firstChunk.vel);

        var empty = new Scene();
        empty.player.mapInput.analogueDir = Vector2.zero;
        empty.player.ThrowDirection = 0;
        // With no stick, no throw direction and no creature, the spear is left in Free mode.
        Assert.Equal(Weapon.Mode.Free, empty.Throw().mode);
    }

    [Fact]
    public void Disable_empties_the_player_list()
    {
        new Scene();
        // This calls OnDisable on the plugin object that every test shares.
        Host.plugin.OnDisable();
        Assert.Empty(AimHelper.aimHelperPlayers);
    }
}
