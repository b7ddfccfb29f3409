/*
 * Steers thrown weapons toward nearby creatures through game hooks. Each non-NPC player gets an
 * AimHelperDirection record in a weak table when constructed. Each update reads the player's input
 * into final_input_direction, scans the room for eligible creatures and stores the chosen target
 * position. On a weapon throw, the same scan and selection replace the weapon's velocity with one
 * aimed at the target, or along the aim direction when none is found. Static blocklist and
 * low-priority type lists filter and rank the candidates, and the shared options object built in
 * OnModsInit steers every step.
 */
using BepInEx;
using System.Collections.Generic;
using System.Linq;
using HUD;
using UnityEngine;
using System.Runtime.CompilerServices;
using RWCustom;

namespace AimHelper
{

    [BepInPlugin("SoldaTix.AimHelper", "Aim Helper", "5.0")]
    public class AimHelper : BaseUnityPlugin
    {
        /// <summary>
        /// Per-player aim state, reached through weak_table and rewritten by the Update and
        /// ThrowObject hooks.
        /// </summary>
        public class AimHelperDirection
        {
            /// <summary>
            /// Starts as a rightward unit vector, so a throw before any input has been read still
            /// has a direction.
            /// </summary>
            internal Vector2 final_input_direction = new Vector2(1f, 0f);
            /// <summary>
            /// Vector2.zero means "no target"; the Update hook writes it back whenever target
            /// selection returns null.
            /// </summary>
            internal Vector2 target_creature_pos = Vector2.zero;
        }
        /// <summary>
        /// Keyed weakly by Player, so an entry lives only as long as its player object; OnDisable
        /// swaps in a new empty table instead of clearing this one.
        /// </summary>
        public static ConditionalWeakTable<Player, AimHelperDirection> weak_table = new ConditionalWeakTable<Player, AimHelperDirection>();
        /// <summary>
        /// Registered players, kept as strong references; the scan excludes creatures whose friend
        /// is any of them, and the constructor hook prunes players that are no longer their
        /// creature's realized object.
        /// </summary>
        public static List<Player> aimHelperPlayers = new List<Player>();
        private OptionsMenu aimHelperOptions;
        bool initialized;
        /// <summary>
        /// Filled once by Build_checklists; entries are compared with a creature's TopAncestor
        /// type, so listing an ancestor also covers its descendants.
        /// </summary>
        public static List<CreatureTemplate.Type> creatures_blocklisted = new List<CreatureTemplate.Type>();
        public static List<CreatureTemplate.Type> creatures_low_priority = new List<CreatureTemplate.Type>();
        /// <summary>
        /// Runs the game's own mod init first, then loads images, builds the options menu and fills
        /// the type lists once.
        /// </summary>
        public void RainWorld_OnModsInit(On.RainWorld.orig_OnModsInit orig, RainWorld self)
        {
            orig(self);

            // Prevent multiple initialization.
            if (initialized) return;
            // Set before the work below, so a repeated call returns straight after orig and the
            // type lists never get duplicate entries.
            initialized = true;

            // Loads the plugin's HUD images into Futile's atlas manager.
            Futile.atlasManager.LoadImage("atlases/Aim_Helper/Aim_Helper_Logo");
            Futile.atlasManager.LoadImage("atlases/Aim_Helper/Aim_Helper_360_degrees_number");
            Futile.atlasManager.LoadImage("atlases/Aim_Helper/Aim_Helper_360_degrees_arrow");
            Futile.atlasManager.LoadImage("atlases/Aim_Helper/Aim_Helper_8_Directions");
            Futile.atlasManager.LoadImage("atlases/Aim_Helper/Aim_Helper_2_Directions");
            Futile.atlasManager.LoadImage("atlases/Aim_Helper/Aim_Helper_Ruler");


            aimHelperOptions = new OptionsMenu(this);

            // Called only behind the initialized guard, because each call appends to the static
            // lists.
            Build_checklists();

            try
            {
                // A failed registration is only logged; aimHelperOptions still exists, and the
                // hooks keep reading their settings from it.
                MachineConnector.SetRegisteredOI("SoldaTix.AimHelper", aimHelperOptions);
            }
            catch(System.Exception e)
            {
                Debug.Log($"Aim Helper hook init options init error {aimHelperOptions}{e}");
                Logger.LogError(e);
                Logger.LogMessage("WHOOPS");
            }
        }
        /// <summary>
        /// Subscribes every hook; the lambdas capture this instance and read aimHelperOptions from
        /// it on each call.
        /// </summary>
        public void OnEnable()
        {

            On.RainWorld.OnModsInit += RainWorld_OnModsInit;
            On.HUD.HUD.InitSinglePlayerHud += HUD_InitSinglePlayerHud;
            On.Player.ctor += (orig, self, abstractCreature, world) =>
            {
                orig(self, abstractCreature, world);

                AimHelperDirection AimHelperDirections;
                // Only non-NPC players with no entry yet get one; the else branch logs and returns
                // both for NPCs and for a player that is already registered.
                if (!self.isNPC && !weak_table.TryGetValue(self, out AimHelperDirections))
                {
                    weak_table.Add(self, new AimHelperDirection());
                    // Players that are no longer their creature's realized object are dropped.
                    aimHelperPlayers.RemoveAll((Player listed) => listed.abstractCreature.realizedCreature != listed);
                    // Added after the pruning, so the new player is always kept in the list.
                    aimHelperPlayers.Add(self);
                }
                else { Debug.Log($"Aim Helper: Failed construct of Aim Directions class, because player is an NPC? {self.isNPC}!"); return; }
            };

            On.Player.Update += (orig, self, eu) =>
            {
                // Early abort to fix a niche issue when throwing in the read state.
                if (!aimHelperOptions.show_direction.Value &&
                        !aimHelperOptions.show_angle_edges.Value &&
                        !aimHelperOptions.show_line_to_target.Value &&
                        !aimHelperOptions.show_target_sprite.Value &&
                        !aimHelperOptions.show_target2_sprite.Value)
                {
                    // With all five display options off, only the original update runs; the stored
                    // direction and target keep their last values.
                    orig(self, eu);
                    return;
                }

                if (weak_table.TryGetValue(self, out AimHelperDirection AimHelperDirections) && !self.isNPC)
                {
                    // The original update runs first, so the aim data is computed from the
                    // player's state after this frame's update.
                    orig(self, eu);
                    Get_player_input(self, AimHelperDirections, aimHelperOptions);
                    // The scan result is ranked against the current aim direction; a null result
                    // becomes the zero "no target" marker below.
                    Vector2? target_pos = Get_target_position(Scan_room_for_creatures(self), AimHelperDirections.final_input_direction, self);

                    if (target_pos == null)
                    {
                        AimHelperDirections.target_creature_pos = Vector2.zero;
                    }
                    else
                    {
                        AimHelperDirections.target_creature_pos = (Vector2)target_pos;
                    }
                }
                else { orig(self, eu); return; }
            };


            On.Player.ThrowObject += (orig, self, grasp, eu) =>
            {
                // The grabbed object is read before orig, since the original throw can release the
                // grasp and leave the slot empty.
                object obj = self.grasps?[grasp]?.grabbed;

                orig(self, grasp, eu);

                if (self.isNPC) { return; }

                // Only weapons thrown by registered players are redirected; any other throw keeps
                // the velocity orig gave it.
                if (obj is Weapon wepObj && weak_table.TryGetValue(self, out AimHelperDirection AimHelperDirections))
                {
                    // Input is re-read at throw time because Update skips Get_player_input while
                    // every display option is off.
                    Get_player_input(self, AimHelperDirections, aimHelperOptions);

                    Vector2 modified_throw_vector = Vector2.zero;

                    foreach (var _ in wepObj.bodyChunks)
                    {
                        Creature player_cached = self.abstractCreature.realizedCreature;
                        // Adrenaline 0 gives 1x and 1 gives 1.5x; for example, adrenaline 0.5
                        // gives 1.25x, so the base speed 40 becomes 50.
                        float power_multiplyer = Mathf.Lerp(1f, 1.5f, self.Adrenaline);

                        // In mode 2, unless the hand is pointing, the direction comes from the
                        // velocity orig just gave the weapon, not from the stored input.
                        if (aimHelperOptions.direction_mode.Value == 2 && self.handPointing <= -1)
                        {
                            // A weapon with zero velocity gives a zero vector here, which leads to
                            // the Free-mode branch below when no target is found.
                            Vector2 velocity_vector = wepObj.firstChunk.vel.normalized;

                            Vector2? target_pos = Get_target_position(Scan_room_for_creatures(self), velocity_vector, self);


                            if (target_pos == null)
                            {
                                modified_throw_vector = velocity_vector;
                            }
                            else
                            {
                                // With a target, the direction is the unit vector from the
                                // player's main body chunk to the target position.
                                modified_throw_vector = ((Vector2)target_pos - self.mainBodyChunk.pos).normalized;
                            }

                        }
                        else
                        {
                            Vector2? target_pos = Get_target_position(Scan_room_for_creatures(self), AimHelperDirections.final_input_direction, self);


                            if (target_pos == null)
                            {
                                modified_throw_vector = AimHelperDirections.final_input_direction;
                            }
                            else
                            {
                                modified_throw_vector = ((Vector2)target_pos - self.mainBodyChunk.pos).normalized;
                            }

                        }


                        // Any horizontal component: horizontal velocity is reset, half the
                        // player's vertical velocity is kept, and then 40×power is added along the
                        // vector plus lift; e.g. vector (1,0), power 1, player vel.y 2, spear:
                        // (40, 1+1.5) = (40, 2.5).
                        if (modified_throw_vector.x != 0)
                        {
                            wepObj.firstChunk.vel.y = (player_cached.mainBodyChunk.vel.y * 0.5f);
                            wepObj.firstChunk.vel.x = (player_cached.mainBodyChunk.vel.x * 0f);

                            wepObj.firstChunk.vel.x += modified_throw_vector.x * 40f * power_multiplyer;
                            wepObj.firstChunk.vel.y += modified_throw_vector.y * 40f * power_multiplyer + (wepObj is Spear ? 1.5f : 3f);

                        }
                        else if (modified_throw_vector.y == 0)
                        {
                            // A zero vector means there is no direction at all: the weapon is set
                            // to Free mode and the hook returns before setRotation is applied.
                            wepObj.ChangeMode(Weapon.Mode.Free);
                            return;
                        }
                        else
                        {
                            wepObj.firstChunk.vel.x = (player_cached.mainBodyChunk.vel.x * 0f);
                            // A purely vertical vector gets ±40×power with no added lift and no
                            // inherited player velocity.
                            wepObj.firstChunk.vel.y = modified_throw_vector.y * 40f * power_multiplyer;
                        }
                    }

                    // Turns the weapon to face along the final throw vector.
                    wepObj.setRotation = modified_throw_vector;
                }


            };
        }

        public void Build_checklists()
        {
            //== Creatures blocklisted ==
            // Not allowed are the: slugcat, overseers, leeches, worms and permanent plants
            creatures_blocklisted.Add(CreatureTemplate.Type.Slugcat);
            creatures_blocklisted.Add(CreatureTemplate.Type.Overseer);
            creatures_blocklisted.Add(CreatureTemplate.Type.GarbageWorm);
            creatures_blocklisted.Add(CreatureTemplate.Type.Leech);
            creatures_blocklisted.Add(CreatureTemplate.Type.SeaLeech);
            creatures_blocklisted.Add(CreatureTemplate.Type.TentaclePlant);
            creatures_blocklisted.Add(CreatureTemplate.Type.PoleMimic);
            creatures_blocklisted.Add(CreatureTemplate.Type.Deer);
            creatures_blocklisted.Add(CreatureTemplate.Type.TubeWorm);
            creatures_blocklisted.Add(CreatureTemplate.Type.BigEel);

            //== Creatures low priority ==
            // Seen as less dangerous or not of interest
            creatures_low_priority.Add(CreatureTemplate.Type.Fly);
            creatures_low_priority.Add(CreatureTemplate.Type.Snail);
            creatures_low_priority.Add(CreatureTemplate.Type.LanternMouse);
            creatures_low_priority.Add(CreatureTemplate.Type.JetFish);
            creatures_low_priority.Add(CreatureTemplate.Type.CicadaA);
            creatures_low_priority.Add(CreatureTemplate.Type.CicadaB);
            creatures_low_priority.Add(CreatureTemplate.Type.VultureGrub);
            creatures_low_priority.Add(CreatureTemplate.Type.EggBug);
            creatures_low_priority.Add(CreatureTemplate.Type.Hazer);
            creatures_low_priority.Add(CreatureTemplate.Type.DaddyLongLegs);

            // These types exist only when the MSC flag is set, so they are added only in that
            // case.
            if (ModManager.MSC)
            {
                creatures_blocklisted.Add(MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.SlugNPC);
                creatures_blocklisted.Add(DLCSharedEnums.CreatureTemplateType.JungleLeech);
                creatures_low_priority.Add(DLCSharedEnums.CreatureTemplateType.Yeek);
                creatures_low_priority.Add(DLCSharedEnums.CreatureTemplateType.Inspector);
            }
        }

        /// <summary>
        /// Tracks player direction on the menu's modes
        /// </summary>
        /// <param name="self"></param>
        /// <param name="AimHelperDirections"></param>
        /// <param name="aimHelperOptions"></param>
        static void Get_player_input(Player self, AimHelperDirection AimHelperDirections, OptionsMenu aimHelperOptions)
        {
            // With no input frames, the previous direction is kept unchanged.
            if (self.input == null || self.input.Length == 0) { return; }

            // Fixed analogue input at mode = 0
            Vector2 modeless_player_input;
            // Mode 0, or a pointing hand, uses the analogue stick; other modes use the digital
            // direction, e.g. IntVec (1,1) normalizes to about (0.707, 0.707), while analogue
            // (0.3, 0.4) becomes (0.6, 0.8).
            if(aimHelperOptions.direction_mode.Value == 0 || self.handPointing > -1)
            {

                modeless_player_input = self.mapInput.analogueDir;
            }
            else
            {

                modeless_player_input = self.mapInput.IntVec.ToVector2();
            }

            Vector2 player_input = modeless_player_input.normalized;

            // Nonzero input is used directly, except in mode 2 without pointing, where input is
            // ignored and the facing direction below is used.
            if (player_input.magnitude > 0 && (aimHelperOptions.direction_mode.Value != 2 || self.handPointing > -1))
            {
                AimHelperDirections.final_input_direction = player_input;
                return;
            }

            // No input, or mode 2 without pointing: a horizontal vector built from ThrowDirection.
            AimHelperDirections.final_input_direction = new Vector2(self.ThrowDirection, 0);
        }

       
        /// <summary>
        /// Adds the aim visuals part to each single-player HUD after the game builds it, passing
        /// the shared options.
        /// </summary>
        private void HUD_InitSinglePlayerHud(On.HUD.HUD.orig_InitSinglePlayerHud orig, HUD.HUD self, RoomCamera cam)
        {
            orig(self, cam);
            self.AddPart(new AimHelperVisualsHud(self, cam, aimHelperOptions));
        }

        /// <summary>
        /// Takes all the creatures on the current room that the player is in and puts it into a list.
        /// (probably surely is gonna be used as a list of best candidates to highlight)
        /// </summary>
        /// <param name="player_slugcat">should always be a player slugcat</param>
        /// <returns></returns>
        List<AbstractCreature> Scan_room_for_creatures(Player player_slugcat)
        {

            // Both the player position and the room list are null-propagated, so a missing player,
            // room or abstract room yields an empty list below.
            Vector2? player_pos = player_slugcat?.mainBodyChunk.pos;

            List<AbstractCreature> creature_room_list = player_slugcat?.room?.abstractRoom?.creatures;

            // An aim angle of 0 turns targeting off: an empty list means no target is found in
            // Update or ThrowObject.
            if (aimHelperOptions.angle.Value == 0 || creature_room_list == null || player_pos == null)
            {
                return new List<AbstractCreature>();
            }

            List<AbstractCreature> output_list = new List<AbstractCreature>();
            foreach (AbstractCreature crit in creature_room_list)
            {
                // Blocklist, scavenger, drop bug and spider checks use the top ancestor type; the
                // hazer and white lizard checks use the exact type.
                CreatureTemplate.Type cached_topAnc_type = crit.creatureTemplate.TopAncestor().type;

                float cached_DarkneesOfPoint;
                if (crit.realizedCreature != null)
                {
                    // Darkness is measured at the creature's position using the first camera;
                    // unrealized creatures get 1, though the check below rejects them anyway.
                    cached_DarkneesOfPoint = player_slugcat.room.DarknessOfPoint(player_slugcat.room.game.cameras.FirstOrDefault(), crit.realizedCreature.mainBodyChunk.pos);
                }
                else cached_DarkneesOfPoint = 1f;

                // Excludes a creature whose AI tracks this player, or any registered player, as
                // its friend.
                bool creatureIsFriendOfPlayer = crit?.abstractAI?.RealAI?.friendTracker?.friend == player_slugcat?.abstractCreature?.realizedCreature || aimHelperPlayers.Any((Player selfCrit) => selfCrit == crit?.abstractAI?.RealAI?.friendTracker?.friend);

                // Kept only if realized, not blocklisted, alive, not friendly and, when dark_check
                // is on, strictly darker-free than dark_level.
                if (crit.realizedCreature != null && cached_topAnc_type != null && !creatures_blocklisted.Contains(cached_topAnc_type) && crit.state.alive && (!aimHelperOptions.dark_check.Value || cached_DarkneesOfPoint < aimHelperOptions.dark_level.Value) && !creatureIsFriendOfPlayer)
                {
                    if (cached_topAnc_type == CreatureTemplate.Type.Scavenger)
                    {
                        ScavengerAI scavAi = crit.abstractAI?.RealAI as ScavengerAI;
                        Tracker.CreatureRepresentation scavRep = scavAi?.tracker?.RepresentationForCreature(player_slugcat.abstractCreature, false);
                        RelationshipTracker.DynamicRelationship scavangedRelationship = scavAi?.relationshipTracker?.relationships?.Find((RelationshipTracker.DynamicRelationship eachRelationship) => scavRep == eachRelationship.trackerRep);
                        float? scavLikeFriendValue = scavangedRelationship == null ? null : scavAi?.LikeOfPlayer(scavangedRelationship);
                        float? scavLikeModifierValue = scavAi?.outpostModule?.LikeModifier(player_slugcat.abstractCreature);
                        CreatureTemplate.Relationship.Type scavCurrentRelationship = scavRep?.dynamicRelationship?.currentRelationship.type;

                        // Restricted to when: the scavenger is NOT a friend and friendly scavengers specifically.
                        if (!(scavLikeFriendValue > 0f) && !(scavLikeModifierValue > 0f) && scavCurrentRelationship != CreatureTemplate.Relationship.Type.Pack)
                        {
                            output_list.Add(crit);
                        }
                    }
                    else if (crit.creatureTemplate.type == CreatureTemplate.Type.Hazer && crit.realizedCreature.graphicsModule != null)
                    {
                        // Camouflaged types are kept only while their camo value is strictly below
                        // camo_level; one with no graphics module skips these branches and is
                        // added by the final else.
                        if (!aimHelperOptions.camo_check.Value || (crit.realizedCreature.graphicsModule as HazerGraphics).camo < aimHelperOptions.camo_level.Value)
                        {
                            output_list.Add(crit);
                        }
                    }
                    else if (cached_topAnc_type == CreatureTemplate.Type.DropBug && crit.realizedCreature.graphicsModule != null)
                    {
                        if (!aimHelperOptions.camo_check.Value || (crit.realizedCreature.graphicsModule as DropBugGraphics).deepCeilingMode < aimHelperOptions.camo_level.Value)
                        {
                            output_list.Add(crit);
                        }
                    }
                    else if (crit.creatureTemplate.type == CreatureTemplate.Type.WhiteLizard && crit.realizedCreature.graphicsModule != null)
                    {
                        if (!aimHelperOptions.camo_check.Value || (crit.realizedCreature.graphicsModule as LizardGraphics).whiteCamoColorAmount < aimHelperOptions.camo_level.Value)
                        {
                            output_list.Add(crit);
                        }
                    }
                    else if (cached_topAnc_type == CreatureTemplate.Type.Spider)
                    {
                        Spider crit_spider = crit.realizedCreature as Spider;
                        // Spiders count only as part of a group larger than coalescepede_count;
                        // e.g. with a count of 5, a group of 6 qualifies, and a lone spider with a
                        // null centipede never does.
                        if (crit_spider.centipede != null && crit_spider.centipede.body.Count > aimHelperOptions.coalescepede_count.Value)
                        {
                            output_list.Add(crit);
                        }
                    }
                    else { output_list.Add(crit); }
                }
            }
            return output_list;
        }
        /// <summary>
        /// Picks a target position inside the aim angle
        /// </summary>
        /// <param name="crits">this would be the scan_room/candidates</param>
        /// <param name="direction"></param>
        /// <param name="self"></param>
        /// <returns>The chosen target's position, or null if there is none.</returns>
        private Vector2? Get_target_position(List<AbstractCreature> crits, Vector2 direction, Player self)
        {
            // Preference 2 turns target selection off, so throws follow the raw direction and the
            // stored target stays zero.
            if (aimHelperOptions.target_preference_precise_closest.Value == 2)
            {
                return null;
            }

            // 180 is the largest angle Vector2.Angle returns; in distance mode, a target 3000 or
            // more away is never chosen, whatever the distance option.
            float current_angle = 180f;
            float short_distance = 3000f;
            var candidates_closer_to_throw = new List<AbstractCreature>();
            var candidates_low_priority = new List<AbstractCreature>();
            Vector2? output_vector_position = null;

            Vector2 player_position = self.mainBodyChunk.pos;

            // First pass, which aims for better creatures first.
            foreach (AbstractCreature crit in crits)
            {
                Vector2 creature_position = crit.realizedCreature.mainBodyChunk.pos;
                CreatureTemplate.Type cached_topAnc_type = crit.creatureTemplate.TopAncestor().type;

                // For lizards, the angle and distance are measured to body chunk 1 rather than the
                // main chunk.
                if (cached_topAnc_type == CreatureTemplate.Type.LizardTemplate) creature_position = crit.realizedCreature.bodyChunks[1].pos;
                Vector2 offsetPoint = creature_position - player_position;
                float directDistanceToTarget = offsetPoint.magnitude;

                if (Vector2.Angle(direction, offsetPoint) < aimHelperOptions.angle.Value && directDistanceToTarget < aimHelperOptions.distance.Value)
                {
                    if (!aimHelperOptions.los_check.Value || self.room.VisualContact(player_position, creature_position))
                    {
                        if (!creatures_low_priority.Contains(cached_topAnc_type))
                        {
                            candidates_closer_to_throw.Add(crit);
                        }
                        else
                        {
                            candidates_low_priority.Add(crit);
                        }
                    }
                }
            }
            // Low-priority creatures are considered only when no other creature passes the first
            // pass.
            var second_pass_candidate_list = candidates_closer_to_throw;
            if (candidates_closer_to_throw.Count == 0) second_pass_candidate_list = candidates_low_priority;

            // Second pass, which determines the best candidate to aim for.
            foreach (AbstractCreature crit in second_pass_candidate_list)
            {
                Vector2 creature_pos = crit.realizedCreature.mainBodyChunk.pos;
                if (crit.creatureTemplate.TopAncestor().type == CreatureTemplate.Type.LizardTemplate) creature_pos = crit.realizedCreature.bodyChunks[1].pos;
                Vector2 offsetpPos = creature_pos - player_position;
                float distanceToTarget = offsetpPos.magnitude;
                float angleToCreature = Vector2.Angle(direction, offsetpPos);

                if (angleToCreature < aimHelperOptions.angle.Value && distanceToTarget < aimHelperOptions.distance.Value)
                {
                    if (!aimHelperOptions.los_check.Value || self.room.VisualContact(player_position, creature_pos))
                    {
                        // Closest to throw direction
                        if (aimHelperOptions.target_preference_precise_closest.Value == 0)
                        {
                            // Strict comparison keeps the earliest creature on ties; e.g. with
                            // creatures at 20° and 10° inside a 30° cone, the 10° one wins.
                            if (angleToCreature < current_angle)
                            {
                                output_vector_position = creature_pos;
                                current_angle = angleToCreature;
                            }
                        }
                        // Closest to player
                        else if (aimHelperOptions.target_preference_precise_closest.Value == 1)
                        {
                            // Same rule by distance: the nearest creature in the list wins, and on
                            // a tie the earlier one stays.
                            if (distanceToTarget < short_distance)
                            {
                                output_vector_position = creature_pos;
                                short_distance = distanceToTarget;
                            }
                        }
                    }
                }
            }

            // Null when no candidate passed, which the callers treat as having no target.
            return output_vector_position;
        }

        /// <summary>
        /// Drops all per-player aim state by swapping in an empty weak table and clearing the
        /// player list.
        /// </summary>
        public void OnDisable()
        {
            weak_table = new ConditionalWeakTable<Player, AimHelperDirection>();
            aimHelperPlayers.Clear();
        }
    }
}
