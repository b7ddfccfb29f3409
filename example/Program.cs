// Plays the game's part on the stand-in host: loads the plugin as the game would, opens its
// options, builds a room with a player, a lizard, a fly and a dead creature, runs a few frames
// of player and HUD updates, throws a spear, and prints what the mod computed.
using System;
using System.IO;
using System.Reflection;
using BepInEx;
using UnityEngine;

var rainWorld = new RainWorld();
ModManager.MSC = true;
ModManager.ActiveMods.Add(new ModManager.Mod(Path.Combine(AppContext.BaseDirectory, "mod")));
var plugin = new AimHelper.AimHelper();
plugin.OnEnable();
rainWorld.OnModsInit();

// The player opens the mod's options.
string pluginId = typeof(AimHelper.AimHelper).GetCustomAttribute<BepInPlugin>().GUID;
var options = (AimHelper.OptionsMenu)MachineConnector.GetRegisteredOI(pluginId);
options.Initialize();
for (int frame = 0; frame < 3; frame++) options.Update();
foreach (var tab in options.Tabs) Console.WriteLine($"Options tab {tab.name}: {tab.items.Count} items");

// Saved settings with every visual aid on.
options.show_direction.Value = true;
options.show_angle_edges.Value = true;
options.show_line_to_target.Value = true;
options.show_target_sprite.Value = true;
options.show_target2_sprite.Value = true;

var world = new World();
var game = new RainWorldGame();
var room = new Room(game);
var camera = new RoomCamera(game) { room = room, pos = new Vector2(100f, 100f) };
game.cameras = new[] { camera };
T Add<T>(T crit, Vector2 pos) where T : Creature
{
    foreach (var chunk in crit.bodyChunks) chunk.pos = pos;
    room.AddObject(crit);
    return crit;
}
Creature NewCreature(CreatureTemplate.Type type) => new Creature(new AbstractCreature(new CreatureTemplate(type)), world);

var player = Add(new Player(new AbstractCreature(new CreatureTemplate(CreatureTemplate.Type.Slugcat)), world), new Vector2(500f, 500f));
var spear = new Spear();
player.grasps[0] = new Creature.Grasp(spear);
camera.followAbstractCreature = player.abstractCreature;
var lizard = Add(NewCreature(CreatureTemplate.Type.LizardTemplate), new Vector2(790f, 555f));
lizard.bodyChunks[1].pos = new Vector2(780f, 550f);
Add(NewCreature(CreatureTemplate.Type.Fly), new Vector2(620f, 505f));
Add(NewCreature(CreatureTemplate.Type.Scavenger), new Vector2(650f, 525f)).State.alive = false;

var hud = new HUD.HUD();
hud.InitSinglePlayerHud(camera);
player.mapInput.analogueDir = new Vector2(0.95f, 0.2f);
for (int frame = 0; frame < 3; frame++)
{
    player.Update(false);
    hud.Update();
}

AimHelper.AimHelper.weak_table.TryGetValue(player, out var aim);
Console.WriteLine($"Aim direction {aim.final_input_direction}, target {aim.target_creature_pos} (lizard's second chunk {lizard.bodyChunks[1].pos})");
var sprites = hud.fContainers[1].children;
void PrintSprite(string name, FNode node) =>
    Console.WriteLine($"{name}: visible {node.isVisible}, position {node.GetPosition()}, rotation {node.rotation:0.0}, length {node.scaleY:0.0}");
PrintSprite("Direction line", sprites[3]);
PrintSprite("Line to target", sprites[2]);
PrintSprite("Target sprite", sprites[5]);

player.ThrowObject(0, false);
Console.WriteLine($"Thrown spear: velocity {spear.firstChunk.vel}, rotation {spear.setRotation}");
plugin.OnDisable();
Console.WriteLine($"Disabled: {AimHelper.AimHelper.aimHelperPlayers.Count} players tracked");
