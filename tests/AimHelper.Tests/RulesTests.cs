/*
 * Checks each rule that keeps a creature from being targeted. Most cases put one creature 200
 * straight ahead, well inside the cone and the 400 distance, turn a rule on and off, and read the
 * stored target, which is zero when nothing qualifies.
 */
using System;
using RWCustom;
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
    public void Creatures_with_a_blocklisted_ancestor_and_dead_ones_are_skipped()
    {
        var scene = new Scene();
        // The creature's own type is one no list names, so it is skipped only because its ancestor
        // template is a Leech.
        scene.Add(new CreatureTemplate(Host.Plain, new CreatureTemplate(CreatureTemplate.Type.Leech)), ahead);
        scene.Add(Host.Plain, ahead).State.alive = false;
        Assert.Equal(Vector2.zero, scene.Target());
        scene.Add(Host.Plain, ahead);
        // Targeting is checked again with a plain live creature added, so the zero results above
        // came from the rules and not from the setup.
        Assert.Equal(ahead, scene.Target());
    }

    [Fact]
    public void Friends_of_any_tracked_player_are_skipped()
    {
        var scene = new Scene();
        var friendTracker = new FriendTracker { friend = new Scene().player };
        scene.Add(Host.Plain, ahead).abstractCreature.abstractAI = new AbstractCreatureAI { RealAI = new ArtificialIntelligence { friendTracker = friendTracker } };
        // The friend belongs to another scene's player, but it is still skipped, because every
        // listed player counts.
        Assert.Equal(Vector2.zero, scene.Target());
        friendTracker.friend = scene.player;
        Assert.Equal(Vector2.zero, scene.Target());
        friendTracker.friend = null;
        Assert.Equal(ahead, scene.Target());
        // A listed player that is no longer realized is nobody's friend.
        new Scene().player.abstractCreature.realizedCreature = null;
        Assert.Equal(ahead, scene.Target());
    }

    [Fact]
    public void Scavengers_that_like_the_player_or_pack_with_it_are_skipped()
    {
        var scene = new Scene();
        var ai = new ScavengerAI { outpostModule = new ScavengerAI.OutpostModule() };
        scene.Add(CreatureTemplate.Type.Scavenger, ahead).abstractCreature.abstractAI = new AbstractCreatureAI { RealAI = ai };
        var representation = new Tracker.CreatureRepresentation(scene.player.abstractCreature);
        ai.tracker.creatures.Add(representation);
        var relationship = new RelationshipTracker.DynamicRelationship(representation, new CreatureTemplate.Relationship(null));
        ai.relationshipTracker.relationships.Add(relationship);
        // A relationship of null type with no liking leaves the scavenger targetable.
        Assert.Equal(ahead, scene.Target());

        ai.likeOfPlayer = 0.5f;
        // Liking above zero on the AI or on its outpost module, or a Pack relationship, each keeps
        // the scavenger from being targeted.
        Assert.Equal(Vector2.zero, scene.Target());
        ai.likeOfPlayer = 0f;
        ai.outpostModule.likeOfPlayer = 0.5f;
        Assert.Equal(Vector2.zero, scene.Target());
        ai.outpostModule.likeOfPlayer = 0f;
        relationship.currentRelationship = new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Pack);
        Assert.Equal(Vector2.zero, scene.Target());
    }

    [Fact]
    public void Camouflaged_creatures_are_skipped_while_the_camouflage_check_is_on()
    {
        var cases = new (CreatureTemplate template, GraphicsModule graphics, Action<float> camo)[3];
        var hazer = new HazerGraphics();
        var dropBug = new DropBugGraphics();
        var whiteLizard = new LizardGraphics();
        // Each case pairs a template with its graphics module and a setter for the field the
        // camouflage check reads.
        cases[0] = (new CreatureTemplate(CreatureTemplate.Type.Hazer), hazer, value => hazer.camo = value);
        cases[1] = (new CreatureTemplate(CreatureTemplate.Type.DropBug), dropBug, value => dropBug.deepCeilingMode = value);
        cases[2] = (new CreatureTemplate(CreatureTemplate.Type.WhiteLizard, new CreatureTemplate(CreatureTemplate.Type.LizardTemplate)), whiteLizard, value => whiteLizard.whiteCamoColorAmount = value);
        foreach (var (template, graphics, camo) in cases)
        {
            var scene = new Scene();
            scene.Add(template, ahead).graphicsModule = graphics;
            Host.options.camo_check.Value = true;
            // 0.99 and 0.5 fall on either side of the 0.95 the options menu shows as the
            // camouflage level.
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
        // Darkness 0.95 hides the creature and 0.5 does not, each only while the darkness check is
        // on.
        scene.room.darkness = 0.95f;
        Assert.Equal(Vector2.zero, scene.Target());
        Host.options.dark_check.Value = false;
        Assert.Equal(ahead, scene.Target());
        Host.options.dark_check.Value = true;
        scene.room.darkness = 0.5f;
        Assert.Equal(ahead, scene.Target());
    }

    [Fact]
    public void Spiders_count_only_in_a_coalescepede_larger_than_the_set_count()
    {
        var scene = new Scene();
        var spider = scene.Place(new Spider(new AbstractCreature(new CreatureTemplate(CreatureTemplate.Type.Spider)), scene.world), ahead);
        // A lone spider is skipped. A body of six is still skipped and seven is enough, and only
        // the count matters, since the same spider fills every place.
        Assert.Equal(Vector2.zero, scene.Target());
        spider.centipede = new Spider.Centipede();
        for (int i = 0; i < 6; i++) spider.centipede.body.Add(spider);
        Assert.Equal(Vector2.zero, scene.Target());
        spider.centipede.body.Add(spider);
        Assert.Equal(ahead, scene.Target());
    }

    [Fact]
    public void Low_priority_creatures_are_targeted_only_without_a_regular_one()
    {
        var scene = new Scene();
        scene.Add(CreatureTemplate.Type.Fly, new Vector2(600f, 502f));
        // The fly is about 1.1 degrees off the aim, yet the plain creature at 26.6 degrees wins
        // once it is present, because the fly is low priority.
        Assert.Equal(new Vector2(600f, 502f), scene.Target());
        scene.Add(Host.Plain, new Vector2(700f, 600f));
        Assert.Equal(new Vector2(700f, 600f), scene.Target());
    }

    [Fact]
    public void Walls_and_distance_limit_targets()
    {
        // (950, 500) is 450 ahead: out of reach at a distance of 400, in reach at 500.
        var far = new Vector2(950f, 500f);
        var scene = new Scene();
        scene.Add(Host.Plain, far);
        Assert.Equal(Vector2.zero, scene.Target());
        Host.options.distance.Value = 500;
        Assert.Equal(far, scene.Target());
        // A solid tile in the room blocks the target while the line-of-sight check is on.
        scene.room.solidTiles.Add(new IntVector2(30, 25));
        Assert.Equal(Vector2.zero, scene.Target());
        Host.options.los_check.Value = false;
        Assert.Equal(far, scene.Target());
    }
}
