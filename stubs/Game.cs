// Stand-in for the game host: the game's classes that src/ calls, with the fields and
// constructors that the host's part needs to build a room and fire the hooks. Sight lines and
// hook chaining are computed for real; the creatures' own behaviour is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using RWCustom;
using UnityEngine;

public class RainWorld
{
    // Every shader the options menu offers.
    public readonly Dictionary<string, FShader> Shaders = new Dictionary<string, FShader>();

    public RainWorld()
    {
        Custom.rainWorld = this;
        foreach (string name in new[]
        {
            "Basic", "Hologram", "HologramBehindTerrain", "GateHologram", "LevelMelt2", "Bloom",
            "LightAndSkyBloom", "MenuText", "Projection", "HoloGrid", "FlatLightBehindTerrain",
            "LocalBlizzard", "FlatWaterLight", "UnderWaterLight", "LocalBloom", "WaterNut", "FireSmoke",
            "Smoke", "Spores", "Steam", "HeatDistortion", "GhostDistortion", "GravityDisruptor",
            "CellDist", "Adrenaline", "HazerHaze"
        })
        {
            Shaders[name] = new FShader(name);
        }
    }

    public void OnModsInit() => On.RainWorld.Run_OnModsInit(self => { }, this);
}

public static class ModManager
{
    public static bool MSC;
    public static readonly List<Mod> ActiveMods = new List<Mod>();

    /// <summary>
    /// A mod folder, known by the id in its modinfo.json.
    /// </summary>
    public class Mod
    {
        public readonly string path;
        public readonly string id;

        public Mod(string path)
        {
            this.path = path;
            id = Regex.Match(File.ReadAllText(Path.Combine(path, "modinfo.json")), "\"id\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
        }
    }
}

public class RainWorldGame
{
    public RoomCamera[] cameras = new RoomCamera[0];
}

public class World
{
}

public class AbstractRoom
{
    public readonly List<AbstractCreature> creatures = new List<AbstractCreature>();
}

public class Room
{
    private const float TileSize = 20f;
    public readonly RainWorldGame game;
    public readonly AbstractRoom abstractRoom = new AbstractRoom();
    public readonly HashSet<IntVector2> solidTiles = new HashSet<IntVector2>();
    public float darkness;

    public Room(RainWorldGame game)
    {
        this.game = game;
    }

    /// <summary>
    /// Puts an object in the room; a creature is listed among the room's creatures.
    /// </summary>
    public void AddObject(PhysicalObject obj)
    {
        obj.room = this;
        if (obj is Creature creature) abstractRoom.creatures.Add(creature.abstractCreature);
    }

    /// <summary>
    /// False when the segment from a to b crosses a solid tile.
    /// </summary>
    public bool VisualContact(Vector2 a, Vector2 b)
    {
        int steps = Math.Max(1, (int)Math.Ceiling(Custom.Dist(a, b)));
        for (int i = 0; i <= steps; i++)
        {
            Vector2 point = a + (b - a) * (i / (float)steps);
            if (solidTiles.Contains(new IntVector2((int)Math.Floor(point.x / TileSize), (int)Math.Floor(point.y / TileSize)))) return false;
        }
        return true;
    }

    /// <summary>
    /// Gives the room's single darkness value for every point and ignores both the camera and the
    /// position. In the game, darkness is worked out for the point that is asked about.
    /// </summary>
    public float DarknessOfPoint(RoomCamera rCam, Vector2 pos) => darkness;
}

public class RoomCamera
{
    public readonly RainWorldGame game;
    public Room room;
    public Vector2 pos;
    public AbstractCreature followAbstractCreature;

    public RoomCamera(RainWorldGame game)
    {
        this.game = game;
    }
}

public class BodyChunk
{
    public Vector2 pos;
    public Vector2 vel;
}

public class GraphicsModule
{
}

public class HazerGraphics : GraphicsModule
{
    public float camo;
}

public class DropBugGraphics : GraphicsModule
{
    public float deepCeilingMode;
}

public class LizardGraphics : GraphicsModule
{
    public float whiteCamoColorAmount;
}

public class PlayerGraphics : GraphicsModule
{
    // The stand-in knows one slugcat, the white one.
    public static Color SlugcatColor(SlugcatStats.Name i) => Color.white;
}

public class SlugcatStats
{
    public class Name
    {
        public static readonly Name White = new Name();
    }
}

public class PhysicalObject
{
    public readonly BodyChunk[] bodyChunks;
    public Room room;
    public GraphicsModule graphicsModule;

    public PhysicalObject(int chunkCount)
    {
        bodyChunks = new BodyChunk[chunkCount];
        for (int i = 0; i < chunkCount; i++) bodyChunks[i] = new BodyChunk();
    }

    public BodyChunk firstChunk => bodyChunks[0];
}

public class Weapon : PhysicalObject
{
    public enum Mode
    {
        Free,
        Carried,
        Thrown
    }

    public Mode mode = Mode.Carried;
    public Vector2? setRotation;

    public Weapon() : base(1)
    {
    }

    public void ChangeMode(Mode newMode) => mode = newMode;
}

public class Spear : Weapon
{
}

public class CreatureState
{
    public bool alive = true;
}

public class PlayerState : CreatureState
{
    public SlugcatStats.Name slugcatCharacter = SlugcatStats.Name.White;
}

public class Creature : PhysicalObject
{
    public class Grasp
    {
        public readonly PhysicalObject grabbed;

        public Grasp(PhysicalObject grabbed)
        {
            this.grabbed = grabbed;
        }
    }

    public readonly AbstractCreature abstractCreature;
    public readonly Grasp[] grasps = new Grasp[2];

    /// <summary>
    /// Every creature gets two body chunks here, whatever its type. In the game, the number of
    /// chunks depends on the kind of creature.
    /// </summary>
    public Creature(AbstractCreature abstractCreature, World world) : base(2)
    {
        this.abstractCreature = abstractCreature;
        abstractCreature.realizedCreature = this;
    }

    public BodyChunk mainBodyChunk => bodyChunks[0];
    public CreatureState State => abstractCreature.state;
}

public class Spider : Creature
{
    public class Centipede
    {
        public readonly List<Spider> body = new List<Spider>();
    }

    public Centipede centipede;

    public Spider(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
    }
}

public class Player : Creature
{
    public struct InputPackage
    {
        public Vector2 analogueDir;
        public IntVector2 IntVec;
    }

    public InputPackage[] input;
    public InputPackage mapInput;
    public int handPointing = -1;
    public int ThrowDirection = 1;
    public float Adrenaline;

    public Player(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
        // In this stub, the game's own part of the constructor only makes the ten-slot input
        // history, with the hooks wrapped around it. The game's Player constructor sets up much
        // more of the player.
        On.Player.Run_ctor((self, abstractPlayer, playerWorld) => self.input = new InputPackage[10], this, abstractCreature, world);
    }

    public bool isNPC => abstractCreature.creatureTemplate.type == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC;

    /// <summary>
    /// The game's own part of the update is an empty body here, so only the hooks act: the player
    /// neither moves nor reads input, unlike in the game's Player.Update.
    /// </summary>
    public void Update(bool eu) => On.Player.Run_Update((self, frameEu) => { }, this, eu);

    /// <summary>
    /// The game's own throw releases the grasp and sends a weapon up or down while that is held,
    /// else along ThrowDirection.
    /// </summary>
    public void ThrowObject(int grasp, bool eu) => On.Player.Run_ThrowObject((self, throwGrasp, throwEu) =>
    {
        PhysicalObject thrown = self.grasps[throwGrasp]?.grabbed;
        self.grasps[throwGrasp] = null;
        if (thrown is Weapon weapon)
        {
            Vector2 direction = self.mapInput.IntVec.y != 0 ? new Vector2(0f, self.mapInput.IntVec.y) : new Vector2(self.ThrowDirection, 0f);
            weapon.ChangeMode(Weapon.Mode.Thrown);
            weapon.firstChunk.vel = direction * 40f;
            weapon.setRotation = direction;
        }
    }, this, grasp, eu);
}

public class AbstractCreature
{
    public readonly CreatureTemplate creatureTemplate;
    public readonly CreatureState state;
    public Creature realizedCreature;
    public AbstractCreatureAI abstractAI;

    public AbstractCreature(CreatureTemplate creatureTemplate)
    {
        this.creatureTemplate = creatureTemplate;
        state = creatureTemplate.TopAncestor().type == CreatureTemplate.Type.Slugcat ? new PlayerState() : new CreatureState();
    }
}

public class AbstractCreatureAI
{
    public ArtificialIntelligence RealAI;
}

public class CreatureTemplate
{
    public class Type
    {
        public readonly string value;

        public Type(string value)
        {
            this.value = value;
        }

        public static readonly Type Slugcat = new Type("Slugcat");
        public static readonly Type Overseer = new Type("Overseer");
        public static readonly Type GarbageWorm = new Type("GarbageWorm");
        public static readonly Type Leech = new Type("Leech");
        public static readonly Type SeaLeech = new Type("SeaLeech");
        public static readonly Type TentaclePlant = new Type("TentaclePlant");
        public static readonly Type PoleMimic = new Type("PoleMimic");
        public static readonly Type Deer = new Type("Deer");
        public static readonly Type TubeWorm = new Type("TubeWorm");
        public static readonly Type BigEel = new Type("BigEel");
        public static readonly Type Fly = new Type("Fly");
        public static readonly Type Snail = new Type("Snail");
        public static readonly Type LanternMouse = new Type("LanternMouse");
        public static readonly Type JetFish = new Type("JetFish");
        public static readonly Type CicadaA = new Type("CicadaA");
        public static readonly Type CicadaB = new Type("CicadaB");
        public static readonly Type VultureGrub = new Type("VultureGrub");
        public static readonly Type EggBug = new Type("EggBug");
        public static readonly Type Hazer = new Type("Hazer");
        public static readonly Type DaddyLongLegs = new Type("DaddyLongLegs");
        public static readonly Type Scavenger = new Type("Scavenger");
        public static readonly Type DropBug = new Type("DropBug");
        public static readonly Type LizardTemplate = new Type("LizardTemplate");
        public static readonly Type WhiteLizard = new Type("WhiteLizard");
        public static readonly Type Spider = new Type("Spider");
    }

    public struct Relationship
    {
        public class Type
        {
            public static readonly Type Pack = new Type();
        }

        public Type type;

        public Relationship(Type type)
        {
            this.type = type;
        }
    }

    public readonly Type type;
    public readonly CreatureTemplate ancestor;

    public CreatureTemplate(Type type, CreatureTemplate ancestor = null)
    {
        this.type = type;
        this.ancestor = ancestor;
    }

    public CreatureTemplate TopAncestor() => ancestor == null ? this : ancestor.TopAncestor();
}

public class FriendTracker
{
    public Creature friend;
}

public class ArtificialIntelligence
{
    public FriendTracker friendTracker;
}

public class Tracker
{
    public class CreatureRepresentation
    {
        public readonly AbstractCreature representedCreature;
        public RelationshipTracker.DynamicRelationship dynamicRelationship;

        public CreatureRepresentation(AbstractCreature representedCreature)
        {
            this.representedCreature = representedCreature;
        }
    }

    public readonly List<CreatureRepresentation> creatures = new List<CreatureRepresentation>();

    /// <summary>
    /// The addIfMissing argument is ignored, so a creature that is not yet listed gives null. In
    /// the game, a true addIfMissing makes the tracker add a representation for that creature.
    /// </summary>
    public CreatureRepresentation RepresentationForCreature(AbstractCreature crit, bool addIfMissing) => creatures.Find(rep => rep.representedCreature == crit);
}

public class RelationshipTracker
{
    public class DynamicRelationship
    {
        public readonly Tracker.CreatureRepresentation trackerRep;
        public CreatureTemplate.Relationship currentRelationship;

        public DynamicRelationship(Tracker.CreatureRepresentation trackerRep, CreatureTemplate.Relationship currentRelationship)
        {
            this.trackerRep = trackerRep;
            this.currentRelationship = currentRelationship;
            trackerRep.dynamicRelationship = this;
        }
    }

    public readonly List<DynamicRelationship> relationships = new List<DynamicRelationship>();
}

public class ScavengerAI : ArtificialIntelligence
{
    /// <summary>
    /// How much the scavengers' outpost likes a creature.
    /// </summary>
    public class OutpostModule
    {
        public float likeOfPlayer;

        public float LikeModifier(AbstractCreature player) => likeOfPlayer;
    }

    public readonly Tracker tracker = new Tracker();
    public readonly RelationshipTracker relationshipTracker = new RelationshipTracker();
    public OutpostModule outpostModule;
    public float likeOfPlayer;

    /// <summary>
    /// Returns the fixed likeOfPlayer field and ignores the relationship passed in. In the game's
    /// scavenger AI, this value depends on which creature the relationship is about.
    /// </summary>
    public float LikeOfPlayer(RelationshipTracker.DynamicRelationship dRelation) => likeOfPlayer;
}

namespace MoreSlugcats
{
    public static class MoreSlugcatsEnums
    {
        public static class CreatureTemplateType
        {
            public static readonly CreatureTemplate.Type SlugNPC = new CreatureTemplate.Type("SlugNPC");
        }
    }
}

public static class DLCSharedEnums
{
    public static class CreatureTemplateType
    {
        public static readonly CreatureTemplate.Type JungleLeech = new CreatureTemplate.Type("JungleLeech");
        public static readonly CreatureTemplate.Type Yeek = new CreatureTemplate.Type("Yeek");
        public static readonly CreatureTemplate.Type Inspector = new CreatureTemplate.Type("Inspector");
    }
}

namespace RWCustom
{
    public struct IntVector2
    {
        public int x;
        public int y;

        public IntVector2(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector2 ToVector2() => new Vector2(x, y);
    }

    public static class Custom
    {
        public static RainWorld rainWorld;

        public static float Dist(Vector2 A, Vector2 B) => (B - A).magnitude;

        public static Vector2 DirVec(Vector2 A, Vector2 B) => (B - A).normalized;

        /// <summary>
        /// Degrees clockwise from straight up, the way a sprite's rotation turns: (1, 0) gives 90,
        /// (-1, 0) gives -90.
        /// </summary>
        public static float VecToDeg(Vector2 v) => (float)(Math.Atan2(v.x, v.y) * 180.0 / Math.PI);
    }
}

namespace HUD
{
    public class HUD
    {
        public readonly FContainer[] fContainers = { new FContainer(), new FContainer() };
        public readonly List<HudPart> parts = new List<HudPart>();

        public void AddPart(HudPart part) => parts.Add(part);

        /// <summary>
        /// The game's own part of the HUD set-up is empty here, so the HUD gets only the parts that
        /// hooks add. The game's InitSinglePlayerHud adds its own parts as well.
        /// </summary>
        public void InitSinglePlayerHud(RoomCamera cam) => On.HUD.HUD.Run_InitSinglePlayerHud((self, camera) => { }, this, cam);

        public void Update()
        {
            foreach (HudPart part in parts) part.Update();
        }

        public void ClearAllSprites()
        {
            foreach (HudPart part in parts) part.ClearSprites();
        }
    }

    public class HudPart
    {
        public HUD hud;

        public HudPart(HUD hud)
        {
            this.hud = hud;
        }

        public virtual void Update()
        {
        }

        public virtual void ClearSprites()
        {
        }
    }
}
