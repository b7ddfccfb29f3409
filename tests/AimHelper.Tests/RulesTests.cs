using System;
using UnityEngine;
using Xunit;

namespace AimHelper.Tests;

/// <summary>
/// The rules that decide which creatures may be targeted. Each scene has the player at
/// (500, 500) aiming right.
/// </summary>
public class RulesTests
{
    private static readonly Vector2 ahead = new Vector2(700f, 500f);

    public RulesTests() => Host.Defaults();

    [Fact]
    public void Camouflaged_creatures_are_skipped_while_the_camouflage_check_is_on()
    {
        var cases = new (CreatureTemplate template, GraphicsModule graphics, Action<float> camo)[3];
        var hazer = new HazerGraphics();
        var dropBug = new DropBugGraphics();
        var whiteLizard = new LizardGraphics();
        cases[0] = (new CreatureTemplate(CreatureTemplate.Type.Hazer), hazer, value => hazer.camo = value);
        cases[1] = (new CreatureTemplate(CreatureTemplate.Type.DropBug), dropBug, value => dropBug.deepCeilingMode = value);
        cases[2] = (new CreatureTemplate(CreatureTemplate.Type.WhiteLizard, new CreatureTemplate(CreatureTemplate.Type.LizardTemplate)), whiteLizard, value => whiteLizard.whiteCamoColorAmount = value);
        foreach (var (template, graphics, camo) in cases)
        {
            var scene = new Scene();
            scene.Add(template, ahead).graphicsModule = graphics;
            Host.options.camo_check.Value = true;
            camo(0.99f);
            Assert.Equal(Vector2.zero, scene.Target());
            camo(0.5f);
            Assert.Equal(ahead, scene.Target());
            camo(0.99f);
            Host.options.camo_check.Value = false;
            Assert.Equal(ahead, scene.Target());
        }
    }

    [Fact]
    public void Creatures_in_the_dark_are_skipped_while_the_darkness_check_is_on()
    {
        var scene = new Scene();
        scene.Add(Host.Plain, ahead);
        scene.room.darkness = 0.95f;
        Assert.Equal(Vector2.zero, scene.Target());
        Host.options.dark_check.Value = false;
        Assert.Equal(ahead, scene.Target());
        Host.options.dark_check.Value = true;
        scene.room.darkness = 0.5f;
        Assert.Equal(ahead, scene.Target());
    }
}
