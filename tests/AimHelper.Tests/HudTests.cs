/*
 * Drives the HUD through a whole scene: each player update stores that player's aim, then each HUD
 * update places the per-player sprites in camera space and hides the ones that don't apply. Every
 * expected position is a world position minus the camera's (100, 100).
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace AimHelper.Tests;

public class HudTests
{
    public HudTests() => Host.Defaults();

    [Fact]
    public void Hud_draws_each_players_aim_and_target_in_the_camera_room()
    {
        var options = Host.options;
        options.show_angle_edges.Value = options.show_line_to_target.Value = true;
        options.show_target_sprite.Value = options.show_target2_sprite.Value = true;
        options.lines_opacity.Value = 0.4f;
        // The player list is static and shared by all tests, so clearing it leaves only the two
        // players built next: two tracers of six sprites, 12 in all, with the other room's tracer
        // hidden.
        AimHelper.aimHelperPlayers.Clear();
        var scene = new Scene();
        var elsewhere = new Scene().player;
        var lizard = scene.Add(CreatureTemplate.Type.LizardTemplate, new Vector2(700f, 500f));
        var hud = new HUD.HUD();
        hud.InitSinglePlayerHud(scene.camera);
        // Per tracer: cone right, cone left, line to target, direction line, target BG, target.
        var sprites = hud.fContainers[1].children;
        scene.player.Update(false);
        elsewhere.Update(false);

        hud.Update();
        Assert.Equal(12, sprites.Count);
        hud.Update();
        var line = (FSprite)sprites[3];
        Assert.True(line.isVisible);
        // The player at (500, 500) minus the camera gives (400, 400), and a stick held right gives
        // a rotation of 90.
        Assert.Equal(new Vector2(400f, 400f), line.GetPosition());
        Assert.Equal(90f, line.rotation, 3);
        Assert.Equal(100f, line.scaleY, 3);
        Assert.Equal(0.4f, line.alpha);
        // The cone edges are the aim's 90 turned 30 degrees each way, so 120 and 60.
        Assert.Equal(120f, sprites[0].rotation, 3);
        Assert.Equal(60f, sprites[1].rotation, 3);
        Assert.All(sprites.Take(6), sprite => Assert.True(sprite.isVisible));
        // The lizard at (700, 500) is 200 from the player, and on screen it sits at (600, 400).
        Assert.Equal(200f, sprites[2].scaleY, 3);
        Assert.Equal(new Vector2(600f, 400f), sprites[5].GetPosition());
        Assert.All(sprites.Skip(6), sprite => Assert.False(sprite.isVisible));

        options.show_lines_pointing.Value = true;
        hud.Update();
        Assert.All(sprites.Take(4), sprite => Assert.False(sprite.isVisible));
        Assert.True(sprites[5].isVisible);

        options.show_lines_pointing.Value = false;
        // Once the target is dead, the line to it and both target sprites hide, but the direction
        // line stays.
        lizard.State.alive = false;
        scene.player.Update(false);
        hud.Update();
        Assert.True(sprites[3].isVisible);
        Assert.All(new[] { sprites[2], sprites[4], sprites[5] }, sprite => Assert.False(sprite.isVisible));

        hud.ClearAllSprites();
        Assert.Empty(sprites);
    }
}
