/*
 * Draws per-player aiming aids on the HUD: a direction line, two cone edge lines, a line to the
 * current target and two target sprites. SimpleLine turns a one-pixel sprite into a segment by
 * anchoring it at its bottom centre, rotating it toward the end point and stretching it to the
 * distance between the points. AimHelperVisualsHud keeps one Individual_Tracer per entry in the
 * shared AimHelper.aimHelperPlayers list and rebuilds all of them whenever the two counts differ.
 * On other frames it reads each player's aim data from AimHelper.weak_table to place the pieces
 * and show or hide them. Room positions become screen positions by subtracting the followed
 * camera's position.
 */
using System.Collections.Generic;
using System.Linq;
using HUD;
using RWCustom;
using UnityEngine;

namespace AimHelper;

internal class SimpleLine {
    /// <summary>
    /// Takes its colour from lines_color. The line starts hidden, so a caller must call Set_visible
    /// after placing it.
    /// </summary>
    public SimpleLine(FContainer cont, Vector2 a, Vector2 b, OptionsMenu aimHelperOptions) {
        sprite = new FSprite("pixel") {
            color = aimHelperOptions.lines_color.Value,
            alpha = aimHelperOptions.lines_opacity.Value
        };

        lineThickness = aimHelperOptions.lines_thickness.Value;
        sprite.shader = Custom.rainWorld.Shaders[aimHelperOptions.lines_shader.Value];
        container = cont;
        container.AddChild(sprite);
        Set_invisible();
        SetPoints(a, b);
    }

    /// <summary>
    /// Same as the first constructor, but uses a colour chosen by the caller instead of
    /// lines_color.
    /// </summary>
    public SimpleLine(FContainer cont, Vector2 a, Vector2 b, OptionsMenu aimHelperOptions, Color color) {
        sprite = new FSprite("pixel") {
            color = color,
            alpha = aimHelperOptions.lines_opacity.Value
        };

        lineThickness = aimHelperOptions.lines_thickness.Value;
        sprite.shader = Custom.rainWorld.Shaders[aimHelperOptions.lines_shader.Value];
        container = cont;
        container.AddChild(sprite);
        Set_invisible();
        SetPoints(a, b);
    }

    /// <summary>
    /// Example: a=(0,0) and b=(0,10) give scaleY 10, so the 1×1 pixel becomes a 10-unit segment
    /// starting at a. angle_rot is added in degrees and turns the segment about a, which is how
    /// both cone edges fan out from the same start.
    /// </summary>
    public void SetPoints(Vector2 a, Vector2 b, float angle_rot = 0) {
        sprite.SetAnchor(new Vector2(0.5f, 0f)); //change value between 1 and 0 to move center pivot between sprite edges
        sprite.SetPosition(a);
        sprite.rotation = Custom.VecToDeg(Custom.DirVec(a, b)) + angle_rot;

        sprite.scaleX = lineThickness;
        sprite.scaleY = Custom.Dist(a, b);
    }

    public void Set_invisible() {
        sprite.isVisible = false;
    }

    public void Set_visible() {
        sprite.isVisible = true;
    }

    /// <summary>
    /// A second call does nothing because sprite is already null.
    /// </summary>
    public void ClearSprites() {
        if (sprite != null) {
            sprite.RemoveFromContainer();
            sprite = null;
        }
    }

    private readonly FContainer container;

    private FSprite sprite;

    /// <summary>
    /// Both constructors overwrite this from lines_thickness before SetPoints reads it.
    /// </summary>
    public float lineThickness = 2.0F;
}

internal class AimHelperVisualsHud : HudPart {
    private Vector2 cam_offset;
    private readonly RoomCamera room_camera;

    /// <summary>
    /// Holds every sprite drawn for one player, along with the player it follows.
    /// </summary>
    internal class Individual_Tracer {
        public Individual_Tracer(FContainer container, Player player, OptionsMenu options) {
            this.player = player;
            // Every piece starts at the origin with zero length; Update places them once aim data
            // exists.
            var pos = new Vector2(0, 0);
            var endPos = pos + new Vector2(0, 0);

            var slugcatcol = PlayerGraphics.SlugcatColor((player.State as PlayerState).slugcatCharacter);
            // The cone edges are always yellow, whatever the colour options say.
            line_aim_cone_edge_right = new SimpleLine(container, pos, endPos, options, Color.yellow);

            line_aim_cone_edge_left = new SimpleLine(container, pos, endPos, options, Color.yellow);

            line_to_target = new SimpleLine(container, pos, endPos, options,
                options.lines_slugcat_color.Value ? slugcatcol : options.lines_color.Value);

            line_aim_direction = new SimpleLine(container, pos, endPos, options,
                options.lines_slugcat_color.Value ? slugcatcol : options.lines_color.Value);

            // With the HoloGrid or LocalBlizzard shader, target2 is forced to white. Otherwise it
            // uses the slugcat colour or target2_color, like the other pieces.
            var target2Color = options.target2_shader.Value == "HoloGrid" || options.target2_shader.Value == "LocalBlizzard"
                ? Color.white
                : (options.target2_slugcat_color.Value ? slugcatcol : options.target2_color.Value);

            target2 = new FSprite("Futile_White") {
                width = options.target2_size.Value,
                height = options.target2_size.Value,
                alpha = options.target2_opacity.Value,
                color = target2Color,
                shader = Custom.rainWorld.Shaders[options.target2_shader.Value]
            };

            container.AddChild(target2);

            target1 = new FSprite(options.target_sprite.Value) {
                width = options.target_size.Value,
                height = options.target_size.Value,
                alpha = options.target_opacity.Value,
                color = options.target_slugcat_color.Value ? slugcatcol : options.target_color.Value,
                shader = Custom.rainWorld.Shaders[options.target_shader.Value]
            };

            container.AddChild(target1);
            this.options = options;
        }

        internal OptionsMenu options;
        internal SimpleLine line_aim_direction;
        internal SimpleLine line_aim_cone_edge_right;
        internal SimpleLine line_aim_cone_edge_left;
        internal SimpleLine line_to_target;
        internal FSprite target1;
        internal FSprite target2;
        internal Player player;
    }

    private List<Individual_Tracer> tracers = [];
    private readonly FContainer container;
    private readonly OptionsMenu aimHelperOptions;

    public AimHelperVisualsHud(HUD.HUD hud, RoomCamera cam, OptionsMenu options) : base(hud) {
        this.hud = hud;
        // All tracer sprites are added to the HUD's second container.
        container = hud.fContainers[1];
        room_camera = cam;
        aimHelperOptions = options;
    }
    
    public override void Update() {
        base.Update();
        // With every display option off, nothing is updated, so existing sprites keep whatever
        // position and visibility they last had.
        if (!aimHelperOptions.show_direction.Value && !aimHelperOptions.show_line_to_target.Value && !aimHelperOptions.show_target_sprite.Value && !aimHelperOptions.show_target2_sprite.Value && !aimHelperOptions.show_angle_edges.Value)
            return;

        var cameras = room_camera.game.cameras;
        var currentCam = cameras.FirstOrDefault();
        var follow_crit = currentCam.followAbstractCreature;
        // Is_matching_any_slugcat returns follow_crit only if it is a tracked player. So when the
        // first camera follows a tracked player, cam_offset is that camera's position. When it
        // follows some other creature, cam_offset is zero, and the loop below then skips every
        // tracer.
        cam_offset = follow_crit == Is_matching_any_slugcat(follow_crit) ? cameras.FirstOrDefault(camera => camera.followAbstractCreature == Is_matching_any_slugcat(follow_crit)).pos : Vector2.zero;

        // A change in the number of tracked players throws away all tracers and builds fresh ones
        // rather than matching old tracers to players.
        if (AimHelper.aimHelperPlayers.Count != tracers.Count) {
            Debug.Log("Aim Helper: Starting HUD");
            foreach (var tracer in tracers) {
                tracer.line_to_target.ClearSprites();
                tracer.line_aim_direction.ClearSprites();
                tracer.line_aim_cone_edge_right.ClearSprites();
                tracer.line_aim_cone_edge_left.ClearSprites();
                tracer.line_to_target.ClearSprites();
                tracer.target1?.RemoveFromContainer();
                tracer.target1 = null;
                tracer.target2?.RemoveFromContainer();
                tracer.target2 = null;
            }

            tracers.Clear();
            foreach (var player in AimHelper.aimHelperPlayers) {
                // This branch places nothing, so the new pieces stay hidden at the origin until
                // the next Update.
                tracers.Add(new Individual_Tracer(container, player, aimHelperOptions));
                Debug.Log($"Aim Helper: Building new tracer lines for slugcat {player}");
                
            }
        }
        else {
            foreach (var tracer in tracers) {
                // Players without an aim entry, or frames without a camera offset, leave this
                // tracer's sprites unchanged.
                if (!AimHelper.weak_table.TryGetValue(tracer.player, out var aim) || (cam_offset == Vector2.zero)) continue;
                Vector2 newPos;
                var direction = aim.final_input_direction;
                var coneAngle = aimHelperOptions.angle.Value;
                // Converts the body position from room space to screen space. The direction line
                // runs input_lenght units from there along final_input_direction.
                var start = tracer.player.mainBodyChunk.pos - cam_offset;
                newPos = start + (direction * aimHelperOptions.input_lenght.Value);
                var target_creature = aim.target_creature_pos;
                // The direction line needs show_direction. When show_lines_pointing is set, it
                // also needs the hand to be pointing, and when hide_direction_target is set, it
                // also needs no target. A target position of Vector2.zero means no target.
                if (aimHelperOptions.show_direction.Value && (!aimHelperOptions.show_lines_pointing.Value || tracer.player.handPointing > -1) && (!aimHelperOptions.hide_direction_target.Value || target_creature == Vector2.zero))
                    {
                        tracer.line_aim_direction.SetPoints(start, newPos);
                        tracer.line_aim_direction.Set_visible();
                    }
                else {
                        tracer.line_aim_direction.Set_invisible();
                    }

                // Both edges reuse the direction line's end point, turned by minus and plus the
                // angle option about the start.
                if (aimHelperOptions.show_angle_edges.Value && (!aimHelperOptions.show_lines_pointing.Value || tracer.player.handPointing > -1)) {
                    tracer.line_aim_cone_edge_left.SetPoints(start, newPos, -coneAngle);
                    tracer.line_aim_cone_edge_right.SetPoints(start, newPos, coneAngle);
                    tracer.line_aim_cone_edge_left.Set_visible();
                    tracer.line_aim_cone_edge_right.Set_visible();
                }
                else {
                    tracer.line_aim_cone_edge_left.Set_invisible();
                    tracer.line_aim_cone_edge_right.Set_invisible();
                }

                // The line to the target follows the same pointing rule and needs a target. Its
                // end point is set further down.
                if (aimHelperOptions.show_line_to_target.Value && target_creature != Vector2.zero && (!aimHelperOptions.show_lines_pointing.Value || tracer.player.handPointing > -1)) {
                    tracer.line_to_target.Set_visible();
                }
                else {
                    tracer.line_to_target.Set_invisible();
                }
                
                // The target sprites depend only on their options and on a target existing, not on
                // pointing.
                tracer.target1.isVisible = aimHelperOptions.show_target_sprite.Value && target_creature != Vector2.zero;
                tracer.target2.isVisible = aimHelperOptions.show_target2_sprite.Value && target_creature != Vector2.zero;

                // These are placed every frame even when hidden. With no target, they sit at the
                // negated camera offset.
                newPos = target_creature - cam_offset;
                tracer.line_to_target.SetPoints(start, newPos);
                tracer.target1.SetPosition(newPos);
                tracer.target2.SetPosition(newPos);
                // This check runs last, so a player outside the camera's room has all pieces
                // hidden whatever the checks above decided.
                if (room_camera.room != tracer.player.room) {
                    tracer.line_aim_direction.Set_invisible();
                    tracer.line_aim_cone_edge_left.Set_invisible();
                    tracer.line_aim_cone_edge_right.Set_invisible();
                    tracer.line_to_target.Set_invisible();
                    tracer.target1.isVisible = false;
                    tracer.target2.isVisible = false;
                }
            }
        }
    }

    /// <summary>
    /// Removes every tracer's sprites, then empties both the tracer list and the shared player
    /// list. Players added to that list later cause a count mismatch, and the next Update rebuilds.
    /// </summary>
    public override void ClearSprites() {
        base.ClearSprites();
        foreach (var tracer in tracers) {
            tracer.line_aim_direction.ClearSprites();
            tracer.line_aim_cone_edge_right.ClearSprites();
            tracer.line_aim_cone_edge_left.ClearSprites();
            tracer.line_to_target.ClearSprites();
            if (tracer.target1 != null) {
                tracer.target1.RemoveFromContainer();
                tracer.target1 = null;
            }

            if (tracer.target2 != null) {
                tracer.target2.RemoveFromContainer();
                tracer.target2 = null;
            }
        }

        tracers.Clear();
        AimHelper.aimHelperPlayers.Clear();
    }
    
    /// <summary>
    /// Returns p when some tracked player's abstractCreature is p, and otherwise null.
    /// </summary>
    private AbstractCreature Is_matching_any_slugcat(AbstractCreature p) {
        foreach (var _player in AimHelper.aimHelperPlayers) {
            if (_player.abstractCreature == p) return p;
        }

        return null;
    }
}
