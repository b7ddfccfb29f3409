/*
 * Builds the Remix settings screen for aim snapping. It binds each setting to a saved
 * Configurable, lays out three tabs of controls and artwork, and keeps live preview sprites in
 * step with the controls. The constructor does all the binding, including the check settings
 * through OptionsMenuConstructorChecks, because Initialize reads those Configurables when it
 * creates controls bound to them. Initialize builds the Options, Visuals and Checks tabs and keeps
 * in private fields every control and sprite it touches later. Update runs after that each frame.
 * It reads the controls' current, unsaved values to animate the previews, pick colours and
 * shaders, and grey out settings that have no effect, then hands the Checks tab to UpdateChecks.
 */
using HUD;
using Menu.Remix.MixedUI;
using Menu.Remix.MixedUI.ValueTypes;
using RWCustom;
using System;
using UnityEngine;


namespace AimHelper
{
    public class OptionsMenu : OptionInterface
	{
		//CHECKS
		public Configurable<bool> los_check;
		/// <summary>
		/// Turns the darkness threshold on or off. UpdateChecks greys the darkness slider whenever
		/// this checkbox's live value is unticked.
		/// </summary>
		public Configurable<bool> dark_check;
		/// <summary>
		/// Defaults to 0.9. Its slider is limited to 0.60 through 0.97, and the caption reads it as
		/// a cutoff that snapping happens below.
		/// </summary>
		public Configurable<float> dark_level;
		public Configurable<bool> camo_check;
		/// <summary>
		/// Defaults to 0.95, inside the same 0.60 to 0.97 slider range as dark_level.
		/// </summary>
		public Configurable<float> camo_level;
		/// <summary>
		/// Defaults to 6. The slider allows 0 to 7, and the caption describes it as the count above
		/// which snapping happens.
		/// </summary>
		public Configurable<int> coalescepede_count;
		/// <summary>
		/// Kept as fields so UpdateChecks can read the two checkboxes and grey the two sliders each
		/// frame. They stay null until InitializeChecks assigns them.
		/// </summary>
		private OpCheckBox cb_camo_check;
		private OpCheckBox cb_dark_check;
		private OpFloatSlider sl_camo_level;
		private OpFloatSlider sl_dark_level;
		/// <summary>
		/// Binds the Checks-tab settings. These fields are not readonly, so they can be assigned in
		/// a helper like this rather than in the constructor body; the constructor calls it after
		/// its own bindings.
		/// </summary>
		public void OptionsMenuConstructorChecks(AimHelper plugin)
		{
			// Each key string is the name the value is saved and loaded under. The second argument
			// is the default used when nothing has been saved under that key.
			los_check = config.Bind("AimHelper_los_check", true);
            camo_check = config.Bind("AimHelper_camo_check", true);
            camo_level = config.Bind("AimHelper_camo_level", 0.95f);
            dark_check = config.Bind("AimHelper_dark_check", true);
            dark_level = config.Bind("AimHelper_dark_level", 0.9f);
            coalescepede_count = config.Bind("AimHelper_coalescepede_count", 6);

        }

        /// <summary>
        /// Lays out the Checks tab: a title and logo, then one box holding the line-of-sight
        /// checkbox, the camouflage checkbox and slider, the darkness checkbox and slider, and the
        /// spider-count slider, from top to bottom. From the camouflage slider down, each row's y
        /// is taken from the control above it, so moving one row shifts every row beneath it.
        /// </summary>
        public void InitializeChecks(OpTab opTabChecks)
        {
            // Holds raw FSprites, which can't be added to a tab as items. Placing it at the origin
            // lets the logo's coordinates line up with the tab's other items.
            OpContainer opContainerC = new OpContainer(Vector2.zero);
            opTabChecks.AddItems(opContainerC);
            opTabChecks.AddItems(new OpLabel(10f, 550f, "Aim Helper Options", bigText: true));

            //Mod Logo
            Vector2 vector2C = new Vector2(200f, 550f);
            int sizeC = 30;
            // The logo is drawn 30 by 30 with its bottom-left corner, set by the zero anchor, at
            // (200, 550), beside the title.
            FSprite spriteLogoC = new FSprite("atlases/Aim_Helper/Aim_Helper_Logo", true);
            spriteLogoC.SetPosition(vector2C);
            spriteLogoC.SetAnchor(Vector2.zero);
            spriteLogoC.width = sizeC;
            spriteLogoC.height = sizeC;
            opContainerC.container.AddChild(spriteLogoC);

			
		//CHECKS
            float heightC = 5f;
			// The box is 285 tall and its top sits 5 below the title line, so its bottom edge is
			// 550 - 5 - 285 = 260.
			float heightCS = 285f;
			float heightCR = 550f - heightC - heightCS;
			// The rect spans x 10 to 500 and y 260 to 545. MoveToBack keeps it behind the controls
			// placed on top of it.
			OpRect opRectC = new OpRect(new Vector2(10f, heightCR), new Vector2(490f, heightCS)); // Container
            opTabChecks.AddItems(opRectC); opRectC.MoveToBack();
            // The header sits 25 below the box top, at y 520.
            OpLabel opLabelC = new OpLabel(opRectC.PosX + 10f, opRectC.PosY + opRectC.size.y - 25f, "Sanity checks you can disable if you really want to...", bigText: false);
            opTabChecks.AddItems(opLabelC);
			// Vertical step for each slider row. A slider's caption sits 60 percent of the step,
			// 30 units, above the slider's own y.
			float heightC2 = 50f;
			float heightC2H = heightC2*0.6f;
			// - Toggle LoS check
			opTabChecks.AddItems(
				new OpCheckBox(los_check, 10f + opRectC.PosX, opRectC.PosY + opRectC.size.y - 10f - 20f - 25f),
				new OpLabel(10f + opRectC.PosX + 25f + 5f, opRectC.PosY + opRectC.size.y - 10f - 20f - 25f + 2f, "Line of sight check, only snap if unobstructed by terrain geometry", bigText: false)
			);
			// - Toggle Camou check
			opTabChecks.AddItems(cb_camo_check = 
				new OpCheckBox(camo_check, 10f + opRectC.PosX, opRectC.PosY + opRectC.size.y - 10f - 20f - 50f),
				new OpLabel(10f + opRectC.PosX + 25f + 5f, cb_camo_check.PosY + 2f, "Camouflage check, only snap if creature is not camouflaged", bigText: false)
			); 
			// The checkbox rows are 25 apart: line of sight at 545 - 10 - 20 - 25 = 490 and
			// camouflage at 465. The camouflage slider goes one 60-unit step lower, to 405, with
			// its caption at 435. The darkness checkbox follows at 380, its slider at 320, and the
			// spider slider at 260, the box's bottom edge, with its caption at 290. cb_camo_check
			// is assigned inside the argument list, and C# evaluates arguments left to right, so
			// the label in the same call can already read its PosY. Sliders are 470 wide, the box
			// width less 20.
			opTabChecks.AddItems(sl_camo_level = 
				new OpFloatSlider(camo_level, new Vector2(10f + opRectC.PosX, (cb_camo_check.PosY - heightC2 - 10f)), (int)(opRectC.size.x - 20f), 2)
				{ min = 0.60f, max = 0.97f },
				new OpLabel(10f + opRectC.PosX, sl_camo_level.PosY + heightC2H, "Camouflage threshold, snap below this percentage", bigText: false)
			);
			// - Toggle Darkness check
			opTabChecks.AddItems(
				cb_dark_check = new OpCheckBox(dark_check, 10f + opRectC.PosX, sl_camo_level.PosY - 25f),
				new OpLabel(10f + opRectC.PosX + 25f + 5f, cb_dark_check.PosY + 2f, "Darkness check, only snap if creature is visible enough", bigText: false),
				sl_dark_level = new OpFloatSlider(dark_level, new Vector2(10f + opRectC.PosX, (cb_dark_check.PosY - heightC2 - 10f)), (int)(opRectC.size.x - 20f))
					{ min = 0.60f, max = 0.97f },
				new OpLabel(10f + opRectC.PosX, sl_dark_level.PosY + heightC2H, "Darkness threshold, snap below this percentage", bigText: false),
				new OpLabel(10f + opRectC.PosX, sl_dark_level.PosY - heightC2 - 10f + heightC2H, "Coalescepede spider count, snap above this value, at 8 or more it can attack slugcats", bigText: false),
				new OpSlider(coalescepede_count, new Vector2(10f + opRectC.PosX, (sl_dark_level.PosY - heightC2 - 10f)), (int)(opRectC.size.x - 20f)) { min = 0, max = 7 }
			);
			// Runs after every Checks item has been added and moves both threshold sliders to the
			// front of the tab's draw order.
			sl_camo_level.MoveToFront();
			sl_dark_level.MoveToFront();

        }
		/// <summary>
		/// Greys each threshold slider while its checkbox is unticked. It reads the checkboxes'
		/// current values, not the saved Configurables, so the greying follows unsaved clicks.
		/// Update calls it each frame, and it needs InitializeChecks to have run first because the
		/// four fields start out null.
		/// </summary>
		public void UpdateChecks()
		{
			sl_camo_level.greyedOut = !cb_camo_check.GetValueBool();
			sl_dark_level.greyedOut = !cb_dark_check.GetValueBool();	
		}






		//CONFIGURABLES
		public readonly Configurable<int> direction_mode;
		/// <summary>
		/// Update reads this through its radio group. Value 2, the third button, greys both the
		/// angle and the distance slider.
		/// </summary>
		public readonly Configurable<int> target_preference_precise_closest;
		
		/// <summary>
		/// Half-width of the snapping cone in degrees; the slider goes up to 180. The previews draw
		/// the cone edges at the direction plus and minus this value, so 30 puts them at -60 and
		/// -120 around a -90 direction, 60 degrees apart.
		/// </summary>
		public readonly Configurable<int> angle;
		/// <summary>
		/// Snap range. Defaults to 400; its slider goes up to 1200.
		/// </summary>
		public readonly Configurable<int> distance;

		public readonly Configurable<bool> show_direction;
		/// <summary>
		/// Length of the direction line, defaulting to 100 with a slider maximum of 400. On the
		/// Visuals tab, Update also applies it to both cone-edge lines. Its save key spells the
		/// name differently from the field.
		/// </summary>
		public readonly Configurable<int> input_lenght;
		public readonly Configurable<bool> hide_direction_target;
		public readonly Configurable<bool> show_angle_edges;
		public readonly Configurable<bool> show_line_to_target;
		/// <summary>
		/// Used as scaleX of the one-pixel preview lines, so a value of 2 draws them 2 units wide.
		/// The slider goes up to 8.
		/// </summary>
		public readonly Configurable<float> lines_thickness;
		/// <summary>
		/// Used as the alpha of each preview line, but only while that line is shown.
		/// </summary>
		public readonly Configurable<float> lines_opacity;
		public readonly Configurable<bool> show_lines_pointing;
		public readonly Configurable<Color> lines_color;
		/// <summary>
		/// While this is ticked and any line preview is on, Update greys the lines colour picker.
		/// </summary>
		public readonly Configurable<bool> lines_slugcat_color;
		/// <summary>
		/// Must name an entry in the game's shader table, because the preview indexes that table
		/// with the chosen value. The default appears in the dropdown's list.
		/// </summary>
		public readonly Configurable<string> lines_shader;

		public readonly Configurable<bool> show_target_sprite;
		/// <summary>
		/// Atlas element name for the target marker. The preview passes it to the FSprite
		/// constructor and to SetElementByName, so it must name a loaded element.
		/// </summary>
		public readonly Configurable<string> target_sprite;
		/// <summary>
		/// Width and height of the target marker. Defaults to 25; the slider goes up to 100.
		/// </summary>
		public readonly Configurable<int> target_size;
		public readonly Configurable<Color> target_color;
		public readonly Configurable<bool> target_slugcat_color;
		public readonly Configurable<float> target_opacity;
		public readonly Configurable<string> target_shader;

		/// <summary>
		/// Settings for the larger sprite drawn under the target marker. By default it is 100 units
		/// wide, fully opaque, shaded with HoloGrid and tinted with the slugcat colour.
		/// </summary>
		public readonly Configurable<bool> show_target2_sprite;
		public readonly Configurable<int> target2_size;
		public readonly Configurable<Color> target2_color;
		public readonly Configurable<bool> target2_slugcat_color;
		public readonly Configurable<float> target2_opacity;
		public readonly Configurable<string> target2_shader;
		

		/// <summary>
		/// Arrow drawn over the 360-degree icon. Update turns it by 1 degree each frame.
		/// </summary>
		private FSprite dm_sprite_all_rot;
		private OpCheckBox cb_show_direction;
		private OpCheckBox cb_hide_direction_target;
		private OpCheckBox cb_show_angle_edges;
        private OpCheckBox cb_show_line_to_target;
        private OpCheckBox cb_show_lines_pointing;
        private OpCheckBox cb_show_target_sprite;
        private OpCheckBox cb_show_target2_sprite;
		private OpSlider sl_input_lenght;
		private OpFloatSlider sl_lines_thickness;
		private OpFloatSlider sl_lines_opacity;
		private OpSlider sl_target_size;
		private OpFloatSlider sl_target_opacity;
		private OpSlider sl_target2_size;
		private OpFloatSlider sl_target2_opacity;
		private OpColorPicker cp_lines_color;
		private OpColorPicker cp_target_color;
		private OpColorPicker cp_target2_color;
		private OpCheckBox cb_lines_slugcat_color;
		private OpCheckBox cb_target_slugcat_color;
		private OpCheckBox cb_target2_slugcat_color;
		/// <summary>
		/// The dropdowns use BetterComboBox so their open list is drawn fully opaque. Update reads
		/// their value strings each frame.
		/// </summary>
		private BetterComboBox lb_lines_shader;
		private BetterComboBox lb_target_shader;
		private BetterComboBox lb_target2_shader;
		private BetterComboBox lb_target_sprite;
		/// <summary>
		/// Kept so Update can read the selected modes before they are saved.
		/// </summary>
		private OpRadioButtonGroup dm_radio_button_group;
		private OpRadioButtonGroup target_preference_radio_button_group;
		/// <summary>
		/// Kept so Update can read their live values and grey them while snapping is disabled.
		/// </summary>
		private OpSlider angle_slider;
		private OpSlider dist_slider;

        /// <summary>
        /// Binds every readonly setting. Readonly fields can only be assigned in a constructor, so
        /// these bindings must stay here. The check settings are bound at the end through
        /// OptionsMenuConstructorChecks.
        /// </summary>
        public OptionsMenu(AimHelper plugin)
		{
			//Directional Mode Bind, 0 is aim anywhere (default), 1 is 8-way Omnithrow, 2 is vanilla throws
			direction_mode = config.Bind("AimHelper_direction_mode", 0);
			//Angle of the "Cone"
			angle = config.Bind("AimHelper_angle", 30);
			//Max distance between player and target to snap
			distance = config.Bind("AimHelper_distance", 400);
			//Bind to know what to snap: 0 = precise toss aiming, 1 = closest distance, 2 = disabled snapping 
			target_preference_precise_closest = config.Bind("AimHelper_precise_closest", 0);



			//Show the direction line, no snapping
			show_direction = config.Bind("AimHelper_show_direction", false);
			//How long is the direction line, default to 100
			input_lenght = config.Bind("AimHelper_direction_lenght", 100);
			//Hide extra direction line if there's target
			hide_direction_target = config.Bind("AimHelper_hide_direction_target", false);
			//Show angle cone
			show_angle_edges = config.Bind("AimHelper_show_angle_edges", false);
			//Show correction line
			show_line_to_target = config.Bind("AimHelper_show_correction_to_target", false);
			//Thickness of all lines
			lines_thickness = config.Bind("AimHelper_lines_thickness", 2f);
			//Opacity of all lines
			lines_opacity = config.Bind("AimHelper_lines_opacity", 0.9f);
			//Color of all lines
			lines_color = config.Bind("AimHelper_lines_color", new Color(1f, 0.5f, 0f));
			//Use slugcat color instead of normal color
			lines_slugcat_color = config.Bind("AimHelper_lines_slugcat_color", false);
			//Only show lines when pointing
			show_lines_pointing = config.Bind("AimHelper_show_lines_holding_pointing", false);
			//Shader used in lines
			lines_shader = config.Bind("AimHelper_lines_shader", "HologramBehindTerrain");


			//Show target sprite
			show_target_sprite = config.Bind("AimHelper_show_target_sprite", false);
			//What does the sprite look like name
			target_sprite = config.Bind("AimHelper_target_sprite", "Sandbox_ClearAll");
			//What size the sprite should be
			target_size = config.Bind("AimHelper_target_size", 25);
			//Target opacity
			target_opacity = config.Bind("AimHelper_target_opacity", 0.9f);
			//Target color
			target_color = config.Bind("AimHelper_target_color", Color.red);
			//Use slugcat color instead?
			target_slugcat_color = config.Bind("AimHelper_target_slugcat_color", false);
			//Write shader name
			target_shader = config.Bind("AimHelper_target_shader", "Hologram");


			//Show target background sprite
			show_target2_sprite = config.Bind("AimHelper_show_target2_sprite", false);
			//What size the sprite should be
			target2_size = config.Bind("AimHelper_target2_size", 100);
			//What Opacity the sprite should be
			target2_opacity = config.Bind("AimHelper_target2_opacity", 1f);
			//And finally, what is the color of the sprite
			target2_color = config.Bind("AimHelper_target2_color", Color.white);
			//Use slugcat color instead?
			target2_slugcat_color = config.Bind("AimHelper_target2_slugcat_color", true);
			//Write shader name
			target2_shader = config.Bind("AimHelper_target2_shader", "HoloGrid");		
		
		
			OptionsMenuConstructorChecks(plugin);

			
		}
		/// <summary>
		/// A dropdown whose drawing step forces part of its open list back to full opacity.
		/// </summary>
		private class BetterComboBox : OpComboBox
		{
			public BetterComboBox(Configurable<string> config, Vector2 pos, float width, string[] array) : base(config, pos, width, array)
			{
			}
			/// <summary>
			/// Runs the base drawing first. Then, while a list rectangle exists and is shown, it
			/// sets sprites 0 through 8 of that rectangle to alpha 1, overwriting whatever alpha
			/// the base update just gave those nine sprites each frame. The loop indexes nine
			/// sprites, so the rectangle must hold at least that many.
			/// </summary>
			public override void GrafUpdate(float timeStacker)
			{
				base.GrafUpdate(timeStacker);
				if(_rectList != null && !_rectList.isHidden)
				{
					for(int i = 0; i < 9; i++)
					{
						_rectList.sprites[i].alpha = 1f;
					}
				}
			}
		}
		/// <summary>
		/// Builds all three tabs. It runs after the constructor, so every Configurable read here,
		/// such as angle.Value or target_sprite.Value, already holds its saved or default value.
		/// Controls and sprites that Update changes are stored in fields; everything else stays
		/// local and only lives on through the tab it was added to.
		/// </summary>
		public override void Initialize()
		{
            
            // Sets the global shader vector _spriteRect to the full unit rectangle (0, 0, 1, 1)
            // before any preview sprite is given a game shader.
            Shader.SetGlobalVector("_spriteRect", new Vector4(0f, 0f, 1f, 1f));
			OpTab opTabForceStart = new OpTab(this, "Options");
			OpTab opTabColors = new OpTab(this, "Visuals");
			OpTab opTabChecks = new OpTab(this, "Checks");
			// Tabs appear in this array's order: Options, Visuals, Checks.
			Tabs = new OpTab[]
			{
				opTabForceStart,
				opTabColors,
				opTabChecks
			};




			
			





            //OPTIONS
            OpContainer opContainer = new OpContainer(Vector2.zero);
			// Holds the FSprite artwork for the Options tab; at the origin, its sprite coordinates
			// line up with the tab's item layout.
			opTabForceStart.AddItems(opContainer);
			Vector2 vector2 = new Vector2(200f, 550f);
			opTabForceStart.AddItems(new OpLabel(10f, 550f, "Aim Helper Options", bigText: true));


			//Mod Logo
			int size2FS = 30;
			FSprite spriteLogoFS = new FSprite("atlases/Aim_Helper/Aim_Helper_Logo");
			spriteLogoFS.SetPosition(vector2);
			spriteLogoFS.SetAnchor(Vector2.zero);
			spriteLogoFS.width = size2FS;
			spriteLogoFS.height = size2FS;
			opContainer.container.AddChild(spriteLogoFS);

			//direction mode
			FSprite spriteLogoDM0 = new FSprite("atlases/Aim_Helper/Aim_Helper_Logo");
			// This second copy of the logo gets its position now but is only added to the Visuals
			// tab's container further down, beside that tab's title.
			spriteLogoDM0.SetPosition(vector2);
			spriteLogoDM0.SetAnchor(Vector2.zero);
			spriteLogoDM0.width = size2FS;
			spriteLogoDM0.height = size2FS;

			// Direction-mode icons are 50 units square. sizeDM is then reused at 40 for the
			// snapping-mode icons and both standing-slugcat symbols.
			float sizeDM = 50f;
			FSprite spriteDM_360_numbersFSPD = new FSprite("atlases/Aim_Helper/Aim_Helper_360_degrees_number");
			spriteDM_360_numbersFSPD.width = sizeDM;
			spriteDM_360_numbersFSPD.height = sizeDM;
			opContainer.container.AddChild(spriteDM_360_numbersFSPD);
			// Stored in a field because Update spins it. Once the 360 icon is placed, this arrow
			// is moved onto the same spot.
			dm_sprite_all_rot = new FSprite("atlases/Aim_Helper/Aim_Helper_360_degrees_arrow");
			dm_sprite_all_rot.width = sizeDM;
			dm_sprite_all_rot.height = sizeDM;
			opContainer.container.AddChild(dm_sprite_all_rot);
            FSprite spriteDM_8_DirectionsFSPD = new FSprite("atlases/Aim_Helper/Aim_Helper_8_Directions");
            spriteDM_8_DirectionsFSPD.width = sizeDM;
			spriteDM_8_DirectionsFSPD.height = sizeDM;
			opContainer.container.AddChild(spriteDM_8_DirectionsFSPD);
			FSprite spriteDM_2_DirectionsFSPD = new FSprite("atlases/Aim_Helper/Aim_Helper_2_Directions");
			spriteDM_2_DirectionsFSPD.width = sizeDM;
			spriteDM_2_DirectionsFSPD.height = sizeDM;
			opContainer.container.AddChild(spriteDM_2_DirectionsFSPD);


			//Target PRECISE_CLOSEST
			sizeDM = 40f;
			FSprite spritePRECISE_CLOSEST_MLFSP = new FSprite("atlases/Aim_Helper/Aim_Helper_Logo");
			spritePRECISE_CLOSEST_MLFSP.width = sizeDM;
			spritePRECISE_CLOSEST_MLFSP.height = sizeDM;
			spritePRECISE_CLOSEST_MLFSP.color = new Color(0f, 0.5f, 1f, 1f);
			opContainer.container.AddChild(spritePRECISE_CLOSEST_MLFSP);
			FSprite spritePRECISE_CLOSEST_RulerFSP = new FSprite("atlases/Aim_Helper/Aim_Helper_Ruler");
			spritePRECISE_CLOSEST_RulerFSP.width = sizeDM;
			spritePRECISE_CLOSEST_RulerFSP.height = sizeDM;
			spritePRECISE_CLOSEST_RulerFSP.color = new Color(1f, 0.5f, 0f, 1f);
			opContainer.container.AddChild(spritePRECISE_CLOSEST_RulerFSP);
			FSprite spritePRECISE_CLOSEST_CrossFSP = new FSprite("Menu_Symbol_Clear_All");
			spritePRECISE_CLOSEST_CrossFSP.width = sizeDM;
			spritePRECISE_CLOSEST_CrossFSP.height = sizeDM;
			spritePRECISE_CLOSEST_CrossFSP.color = new Color(0.5f, 0f, 0f, 1f);
			opContainer.container.AddChild(spritePRECISE_CLOSEST_CrossFSP);

			//Aim Angle/Tilt
			FSprite spriteAngleFSPD = new FSprite("playerStandingSymbol");
			// The negative width flips the symbol horizontally while keeping it 40 units across.
			spriteAngleFSPD.width = -sizeDM;
			spriteAngleFSPD.height = sizeDM;
			opContainer.container.AddChild(spriteAngleFSPD);

			//Direction Mode Container
			// The box is tall enough for the header, a 50-unit icon, the radio buttons 25 below
			// it, and a 60-unit caption: 20+50+25+60 = 155.
			float heightDMR = 20f + spriteDM_360_numbersFSPD.height + 25f + 60f;
			// With heightDMR at 155, the box runs from y 390 to 545, 5 below the title line, and
			// is 400 wide.
			OpRect opRectDM = new OpRect(new Vector2(10f, 545f - heightDMR), new Vector2(400f, heightDMR)); // Container
			opTabForceStart.AddItems(opRectDM); opRectDM.MoveToBack();
			OpLabel opLabelDM = new OpLabel(opRectDM.PosX + 10f, opRectDM.PosY + opRectDM.size.y - 25f, "Control Direction Mode", bigText: false);
			opTabForceStart.AddItems(opLabelDM);
			// Splits the 400-wide box into thirds of about 133.3 units. Offsetting by half a
			// third, about 66.7, centres each icon in its third, so the icons land at x 76.7, 210
			// and 343.3.
			float posXSpacingDM = (opRectDM.size.x / 3f) / 2f;    //idk
            float posXSpacing2DM = opRectDM.size.x / 3f;    //idk
            // Icons are centred 25 below the header, at y 520 - 25 = 495.
            spriteDM_360_numbersFSPD.SetPosition(new Vector2(opRectDM.PosX + posXSpacingDM, opLabelDM.PosY - spriteDM_360_numbersFSPD.height / 2f));
            dm_sprite_all_rot.SetPosition(spriteDM_360_numbersFSPD.GetPosition());
            spriteDM_8_DirectionsFSPD.SetPosition(new Vector2(opRectDM.PosX + posXSpacingDM + posXSpacing2DM, opLabelDM.PosY - spriteDM_360_numbersFSPD.height / 2f));
			spriteDM_2_DirectionsFSPD.SetPosition(new Vector2(opRectDM.PosX + posXSpacingDM + posXSpacing2DM*2f, opLabelDM.PosY - spriteDM_360_numbersFSPD.height / 2f));
			// Each button's position in the array is the int it stores in direction_mode: 0 under
			// the 360 icon, 1 under the eight-direction icon and 2 under the two-direction icon,
			// matching the cases Update animates. Each button sits 12 left of its icon's centre
			// and 25 below the icon's bottom edge, at y 445.
			dm_radio_button_group = new OpRadioButtonGroup(direction_mode);
			opTabForceStart.AddItems(dm_radio_button_group);
			dm_radio_button_group.SetButtons(new OpRadioButton[]
			{
				new OpRadioButton(spriteDM_360_numbersFSPD.GetPosition() + new Vector2(-12f, (-spriteDM_360_numbersFSPD.height / 2f) - 25f)),
				new OpRadioButton(spriteDM_8_DirectionsFSPD.GetPosition() + new Vector2(-12f, (-spriteDM_360_numbersFSPD.height / 2f) - 25f)),
				new OpRadioButton(spriteDM_2_DirectionsFSPD.GetPosition() + new Vector2(-12f, (-spriteDM_360_numbersFSPD.height / 2f) - 25f))
			});
			// Captions are 60 tall and a third of the box wide, centred on each icon, with their
			// text aligned to the top edge, which is the radio buttons' y.
			OpLabelLong opLabelLDM0 = new OpLabelLong(spriteDM_360_numbersFSPD.GetPosition() + new Vector2(-(posXSpacing2DM /2f), (-spriteDM_360_numbersFSPD.height / 2f) - 25f-60f), new Vector2(posXSpacing2DM, 60f), "Aim Anywhere\nPrecise Gamepad Joystick", true, FLabelAlignment.Center);
			opLabelLDM0.verticalAlignment = OpLabel.LabelVAlignment.Top;
			OpLabelLong opLabelLDM1 = new OpLabelLong(spriteDM_8_DirectionsFSPD.GetPosition() + new Vector2(-(posXSpacing2DM / 2f), (-spriteDM_8_DirectionsFSPD.height / 2f) - 25f - 60f), new Vector2(posXSpacing2DM, 60f), "Omnithrow\n8 principal points\nOrtho-diagonal", true, FLabelAlignment.Center);
			opLabelLDM1.verticalAlignment = OpLabel.LabelVAlignment.Top;
			OpLabelLong opLabelLDM2 = new OpLabelLong(spriteDM_2_DirectionsFSPD.GetPosition() + new Vector2(-(posXSpacing2DM / 2f), (-spriteDM_2_DirectionsFSPD.height / 2f) - 25f - 60f), new Vector2(posXSpacing2DM, 60f), "Vanilla\nNormal throws\nOnly Aim Assist Snap", true, FLabelAlignment.Center);
			opLabelLDM2.verticalAlignment = OpLabel.LabelVAlignment.Top;
			opTabForceStart.AddItems(opLabelLDM0);
			opTabForceStart.AddItems(opLabelLDM1);
			opTabForceStart.AddItems(opLabelLDM2);


		//Aim Target Mode
			//Holds sprite and Title container
			float titleHeightAM = 115f; //padding height
			// Snapping-mode box: 115 tall and 5 below the direction box, so it spans y 270 to 385
			// and is 360 wide.
			OpRect opRectAM = new OpRect(new Vector2(10f, (opRectDM.PosY - titleHeightAM)-5f), new Vector2(360f, titleHeightAM)); // Container
			opTabForceStart.AddItems(opRectAM); opRectAM.MoveToBack();
			OpLabel opLabelAM = new OpLabel(opRectAM.PosX + 10f, opRectAM.PosY + opRectAM.size.y - 25f, "Aim Correction Snapping Mode", bigText: false);


			// Thirds of 120, offset by half a third (60), put the three icons at x 70, 190 and
			// 310. They sit 20 below the header line, at y 340.
			float posXSpacingAM = (opRectAM.size.x / 3f) / 2f;    //idk
            float posXSpacing2AM = opRectAM.size.x / 3f;    //idk
            spritePRECISE_CLOSEST_MLFSP.SetPosition(new Vector2(opRectAM.PosX + posXSpacingAM, opLabelAM.PosY - spritePRECISE_CLOSEST_MLFSP.height / 2f));
			spritePRECISE_CLOSEST_RulerFSP.SetPosition(new Vector2(spritePRECISE_CLOSEST_MLFSP.GetPosition().x+ posXSpacing2AM, opLabelAM.PosY - spritePRECISE_CLOSEST_MLFSP.height / 2f));
			spritePRECISE_CLOSEST_CrossFSP.SetPosition(new Vector2(spritePRECISE_CLOSEST_RulerFSP.GetPosition().x + posXSpacing2AM, opLabelAM.PosY - spritePRECISE_CLOSEST_CrossFSP.height / 2f));
			//Container radiobuttons option
			target_preference_radio_button_group = new OpRadioButtonGroup(target_preference_precise_closest);
			// Button order sets target_preference_precise_closest: first precise, second closest,
			// third snapping disabled, which is the value 2 that Update tests.
			opTabForceStart.AddItems(target_preference_radio_button_group);
			target_preference_radio_button_group.SetButtons(new OpRadioButton[]
			{
				new OpRadioButton(spritePRECISE_CLOSEST_MLFSP.GetPosition() + new Vector2(-12f, (-spritePRECISE_CLOSEST_MLFSP.height / 2f) - 25f)),
				new OpRadioButton(spritePRECISE_CLOSEST_RulerFSP.GetPosition() + new Vector2(-12f, (-spritePRECISE_CLOSEST_RulerFSP.height / 2f) - 25f)),
				new OpRadioButton(spritePRECISE_CLOSEST_CrossFSP.GetPosition() + new Vector2(-12f, (-spritePRECISE_CLOSEST_RulerFSP.height / 2f) - 25f))
			});
			// Captions are 20 tall, under each radio button. opLabelAM is created earlier but only
			// added to the tab here, together with these.
			OpLabel opLabelLAM0 = new OpLabelLong(spritePRECISE_CLOSEST_MLFSP.GetPosition() + new Vector2(-posXSpacing2AM/2f, (-spritePRECISE_CLOSEST_MLFSP.height / 2f) - 25f-20f), new Vector2(posXSpacing2AM, 20f), "Precise", true, FLabelAlignment.Center);
			opLabelLAM0.verticalAlignment = OpLabel.LabelVAlignment.Top;
			OpLabel opLabelLAM1 = new OpLabelLong(spritePRECISE_CLOSEST_RulerFSP.GetPosition() + new Vector2(-posXSpacing2AM/2f, (-spritePRECISE_CLOSEST_RulerFSP.height / 2f) - 25f-20f), new Vector2(posXSpacing2AM, 20f), "Closest", true, FLabelAlignment.Center);
			opLabelLAM1.verticalAlignment = OpLabel.LabelVAlignment.Top;
			OpLabel opLabelLAM2 = new OpLabelLong(spritePRECISE_CLOSEST_CrossFSP.GetPosition() + new Vector2(-posXSpacing2AM/2f, (-spritePRECISE_CLOSEST_CrossFSP.height / 2f) - 25f-20f), new Vector2(posXSpacing2AM, 20f), "Snapping Disabled", true, FLabelAlignment.Center);
			opLabelLAM2.verticalAlignment = OpLabel.LabelVAlignment.Top;
			opTabForceStart.AddItems(
				opLabelAM,
				opLabelLAM0,
				opLabelLAM1,
				opLabelLAM2
			);






		//ANGLE SLIDER options or on-off (background rect)
			float heightSA = 160f; //padding height
			// Angle box: 160 tall, from y 105 to 265, and 490 wide.
			OpRect opRectSA = new OpRect(new Vector2(10f, (opRectAM.PosY - heightSA)-5f), new Vector2(490f, heightSA)); // Container
			opTabForceStart.AddItems(opRectSA); opRectSA.MoveToBack();
			OpLabel opLabelSA = new OpLabel(opRectSA.PosX + 10f, opRectSA.PosY + opRectSA.size.y - 25f, "Angle of Aim Snapping", bigText: false);
			

			
				// - Slider options
				angle_slider = new OpSlider(angle, new Vector2(opRectSA.PosX + 20f, (opLabelSA.PosY - 40f)), (int)(opRectSA.size.x - 40f), vertical: false) { max = 180 };
				// Tick labels are 20 wide and shifted left by 10, so each is centred on its
				// fraction of the slider width. The fractions follow the 180-degree maximum: 0.125
				// × 180 = 22.5, shown rounded as 23, then 45 at 0.25, 90 at 0.5 and 180 at the
				// full width.
				OpLabel sl_o_1 = new OpLabel(new Vector2((angle_slider.PosX + (angle_slider.size.x * 0f)) - 10f, (angle_slider.PosY - 10f)), new Vector2(20f, 20f), "0", bigText: false);
				sl_o_1.verticalAlignment = OpLabel.LabelVAlignment.Top;
				OpLabel sl_o_2 = new OpLabel(new Vector2((angle_slider.PosX + (angle_slider.size.x * 0.125f)) - 10f, (angle_slider.PosY - 10f)), new Vector2(20f, 20f), "23", bigText: false);
				sl_o_2.verticalAlignment = OpLabel.LabelVAlignment.Top;
				OpLabel sl_o_3 = new OpLabel(new Vector2((angle_slider.PosX + (angle_slider.size.x * 0.25f)) - 10f, (angle_slider.PosY - 10f)), new Vector2(20f, 20f), "45", bigText: false);
				sl_o_3.verticalAlignment = OpLabel.LabelVAlignment.Top;
				OpLabel sl_o_4 = new OpLabel(new Vector2((angle_slider.PosX + (angle_slider.size.x * 0.5f)) - 10f, (angle_slider.PosY - 10f)), new Vector2(20f, 20f), "90", bigText: false);
				sl_o_4.verticalAlignment = OpLabel.LabelVAlignment.Top;
				OpLabel sl_o_5 = new OpLabel(new Vector2((angle_slider.PosX + (angle_slider.size.x * 1f)) - 10f, (angle_slider.PosY - 10f)), new Vector2(20f, 20f), "180", bigText: false);
				sl_o_5.verticalAlignment = OpLabel.LabelVAlignment.Top;

				// Help text fills the box below the slider, 10 in from the box edges, with the
				// text aligned to its bottom.
				OpLabel sl_l = new OpLabelLong(opRectSA.GetPos() + new Vector2(10f, 10f), new Vector2(opRectSA.size.x - 20f, 100f), "At 0 degree angle it's just an improved Omnithrow, disables snapping.\nAt 23 degrees it helps fine adjust to cover exactly one direction. An eight of a circle.\nAt 45 degrees it's good for gamepad joysticks and diagonals. A quarter of a circle.\nAt 90 degrees you can pretty much just vaguely look at their direction. Half a circle.\nAt 180 degrees, total aimbot, that's a lot more help than you will ever need xD", false, FLabelAlignment.Left);
				sl_l.verticalAlignment = OpLabel.LabelVAlignment.Bottom;
				opTabForceStart.AddItems(
					opLabelSA, //header title label
					angle_slider, //angle slider
					sl_o_1, //angle slider labels
					sl_o_2,
					sl_o_3,
					sl_o_4,
					sl_o_5,
					sl_l//aim presets help info
				);

			
			//Container of Distance
			float heightDP = 90f; 
			// Distance box: 90 tall, from y 10 to 100, and 550 wide. It is the lowest block on the
			// tab.
			OpRect opRectDP = new OpRect(new Vector2(10f, (opRectSA.PosY - heightDP)-5f), new Vector2(550f, heightDP)); // Container
			opTabForceStart.AddItems(opRectDP); opRectDP.MoveToBack();
			
			OpLabel opLabelSB = new OpLabel(opRectDP.PosX + 10f, opRectDP.PosY + opRectDP.size.y - 25f, "Maximum Distance that the aim can snap", bigText: false);
				// The slider sits at x 30, y 35 and is 450 wide. Its maximum is set to 1200 after
				// construction.
				dist_slider = new OpSlider(distance, new Vector2(opRectDP.PosX + 20f, (opLabelSB.PosY - 40f)), 450, vertical: false);
				dist_slider.max = 1200;
				opTabForceStart.AddItems(
					opLabelSB, 
					dist_slider,
					new OpLabel(opRectDP.PosX + 10f, dist_slider.PosY - 20f, "500 is about half screen, Recommend < 500 as gravity falloff may cause misses after that range", bigText: false)
				);
			


			//Foreground sprite and direction

			
			
			float heightRS = 175f; //padding height
			
			// Preview box, 175 square. It sits 5 right of the direction box (x 415) and 5 above
			// the angle box (y 270), filling the space beside the snapping-mode box.
			OpRect opRectRS = new OpRect(new Vector2(opRectDM.PosX + 5f + opRectDM.size.x, opRectSA.PosY + 5f + opRectSA.size.y), new Vector2(heightRS, heightRS)); // Container
			opTabForceStart.AddItems(opRectRS); opRectRS.MoveToBack();
			// The standing symbol sits two thirds across and just below the middle: x 415 + 116.7
			// + 10 = 541.7, y 270 + 87.5 - 10 = 347.5.
			spriteAngleFSPD.SetPosition(opRectRS.PosX + (opRectRS.size.x/3f)*2f + (10f), opRectRS.PosY + (opRectRS.size.y/2f) - 10f);
			// The lines start 10 left of and 10 above the symbol, at (531.7, 357.5). vec2P2 lies
			// 77.5 to the left (half the box height less 10), and that distance is the length of
			// all three preview lines.
			Vector2 vec2P = spriteAngleFSPD.GetPosition() + new Vector2(-10f, +10f);
			Vector2 vec2P2 = vec2P+new Vector2(-((opRectRS.size.y/2f)-10f),+0f);
			// Replaces the sprite created by the field initializer. Update rotates whichever
			// instance the field holds, so this one is what gets drawn.
			prev_coneR = new FSprite("pixel");
			prev_coneR.color = new Color(0f, 1f, 0.7f, 1f);
            prev_coneR.rotation = -90 + angle.Value;
            prev_coneR.scaleX = 2;
            prev_coneR.scaleY = Custom.Dist(vec2P, vec2P2);
            prev_coneR.SetAnchor(new Vector2(0.5f, 0f));
            prev_coneR.SetPosition(vec2P);
            opContainer.container.AddChild(prev_coneR);
            prev_coneL = new FSprite("pixel");
            prev_coneL.color = new Color(0f, 0.7f, 1f, 1f);
            prev_coneL.rotation = -90 - angle.Value;
            prev_coneL.scaleX = 2;
            prev_coneL.scaleY = Custom.Dist(vec2P, vec2P2);
            prev_coneL.SetAnchor(new Vector2(0.5f, 0f));
            prev_coneL.SetPosition(vec2P);
            opContainer.container.AddChild(prev_coneL);
            // Yellow direction line. Update sets its rotation each frame from the selected
            // direction mode.
            prev_dir = new FSprite("pixel");
            prev_dir.color = Color.yellow;
            prev_dir.rotation = -90;
            prev_dir.scaleX = 2;
            prev_dir.scaleY = Custom.Dist(vec2P, vec2P2);
            prev_dir.SetAnchor(new Vector2(0.5f, 0f));
            prev_dir.SetPosition(vec2P);
            opContainer.container.AddChild(prev_dir);


			
			
			
			
			
			
			
			//VISUALS (Second Page)
			//Title
			opTabColors.AddItems(new OpLabel(10f, 550f, "Aim Helper Visuals", bigText: true));


			// A separate container for the Visuals tab's sprites, also at the origin.
			OpContainer opContainer2 = new OpContainer(Vector2.zero);
			opTabColors.AddItems(opContainer2);

			//SPRITES FOR SECOND TAB [KEEP THOSE LIKE THIS FOR THE BACKGROUND AND OTHER OPTIONS]
            opContainer2.container.AddChild(spriteLogoDM0);
            //Aim Angle/Tilt
            FSprite spriteAngleFSP = new FSprite("playerStandingSymbol");
            // The same flipped 40-unit symbol as on the Options tab, positioned inside the preview
            // box further down.
            spriteAngleFSP.width = -sizeDM;
            spriteAngleFSP.height = sizeDM;
            opContainer2.container.AddChild(spriteAngleFSP);
			
			
			//Check Options Container
			float heightSB = 195f; //padding height
			// Box for the visibility toggles: 280 wide, spanning y 355 to 550.
			OpRect opRectSB = new OpRect(new Vector2(10f, 550f - heightSB), new Vector2(280f, heightSB)); // Container
			opTabColors.AddItems(opRectSB); opRectSB.MoveToBack();
			// Seven checkboxes 25 apart, starting 35 below the box top: y 515, 490, 465 and so on
			// down to 365. Their labels are placed 30 to the right and 2 higher.
			cb_show_direction = new OpCheckBox(show_direction, 10f + opRectSB.PosX, opRectSB.PosY + opRectSB.size.y - 10f - 25f);
			cb_show_angle_edges = new OpCheckBox(show_angle_edges, 10f + opRectSB.PosX, opRectSB.PosY + opRectSB.size.y - 10f - 50f);
			cb_show_line_to_target = new OpCheckBox(show_line_to_target, 10f + opRectSB.PosX, opRectSB.PosY + opRectSB.size.y - 10f - 75f);
			cb_show_lines_pointing = new OpCheckBox(show_lines_pointing, 10f + opRectSB.PosX, opRectSB.PosY + opRectSB.size.y - 10f - 100f);
			cb_hide_direction_target = new OpCheckBox(hide_direction_target, 10f + opRectSB.PosX, opRectSB.PosY + opRectSB.size.y - 10f - 125f);			
			cb_show_target_sprite = new OpCheckBox(show_target_sprite, 10f + opRectSB.PosX, opRectSB.PosY + opRectSB.size.y - 10f - 150f);
			cb_show_target2_sprite = new OpCheckBox(show_target2_sprite, 10f + opRectSB.PosX, opRectSB.PosY + opRectSB.size.y - 10f - 175f);
			opTabColors.AddItems(
				cb_show_direction,
				new OpLabel(10f + opRectSB.PosX + 25f + 5f, cb_show_direction.PosY + 2, "Show Input Direction line", bigText: false),
				cb_show_angle_edges,
				new OpLabel(10f + opRectSB.PosX + 25f + 5f, cb_show_angle_edges.PosY + 2, "Show Angle Cone", bigText: false),
				cb_show_line_to_target,
				new OpLabel(10f + opRectSB.PosX + 25f + 5f, cb_show_line_to_target.PosY + 2, "Show Line to Target", bigText: false),
				cb_show_lines_pointing,
				new OpLabel(10f + opRectSB.PosX + 25f + 5f, cb_show_lines_pointing.PosY + 2, "Only show lines while Pointing emote", bigText: false),
				cb_hide_direction_target,
				new OpLabel(10f + opRectSB.PosX + 25f + 5f, cb_hide_direction_target.PosY + 2, "Hide direction when there's a target", bigText: false),	
				cb_show_target_sprite,
				new OpLabel(10f + opRectSB.PosX + 25f + 5f, cb_show_target_sprite.PosY + 2, "Show Target Sprite", bigText: false),
				cb_show_target2_sprite,
				new OpLabel(10f + opRectSB.PosX + 25f + 5f, cb_show_target2_sprite.PosY + 2, "Show Target Background Sprite", bigText: false)
			);

			

			
			//Check Options besides Container
			float heightAS2 = 340f; //padding height
			
			// Slider column box: 180 wide and 340 tall, 5 below the toggles box, spanning y 10 to
			// 350.
			OpRect opRectAS2 = new OpRect(new Vector2(10f, opRectSB.PosY - 5f - heightAS2), new Vector2(180f, heightAS2)); // Container
			opTabColors.AddItems(opRectAS2); opRectAS2.MoveToBack();
			// Splits the box height, less 5 of padding at top and bottom, into seven rows: (340 -
			// 10) / 7 ≈ 47.1. Slider k sits at 345 - 47.1k, so the first is at about 297.9 and the
			// seventh at 15. Each caption is raised 60 percent of a row, about 28.3, above its
			// slider.
			float size_height_AS2 = (heightAS2-(5f*2))/7f;
			float size_height_AS2H = size_height_AS2*0.6f;
			// Captions are listed first and sliders after, both in the same top-to-bottom order.
			// Sliders are 160 wide, the box width less 20.
			opTabColors.AddItems(
				new OpLabel(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - size_height_AS2 + size_height_AS2H, "Input Line length", bigText: false),
				new OpLabel(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*2) + size_height_AS2H, "Lines Thickness", bigText: false),
				new OpLabel(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*3) + size_height_AS2H, "Lines Opacity", bigText: false),
				new OpLabel(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*4) + size_height_AS2H, "Target size", bigText: false),
				new OpLabel(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*5) + size_height_AS2H, "Target opacity", bigText: false),
				new OpLabel(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*6) + size_height_AS2H, "Target BG size", bigText: false),
				new OpLabel(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*7) + size_height_AS2H, "Target BG opacity", bigText: false),
				sl_input_lenght = new OpSlider(input_lenght, new Vector2(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - size_height_AS2), (int)opRectAS2.size.x - 20)
					{ max = 400 },
				sl_lines_thickness = new OpFloatSlider(lines_thickness, new Vector2(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*2)), (int)(opRectAS2.size.x - 20f))
					{ max = 8 },
				sl_lines_opacity = new OpFloatSlider(lines_opacity, new Vector2(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*3)), (int)(opRectAS2.size.x - 20f)),
				sl_target_size = new OpSlider(target_size, new Vector2(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*4)), (int)opRectAS2.size.x - 20) { max = 100 },
				sl_target_opacity = new OpFloatSlider(target_opacity, new Vector2(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*5)), (int)(opRectAS2.size.x - 20f)),
				sl_target2_size = new OpSlider(target2_size, new Vector2(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*6)), (int)opRectAS2.size.x - 20) { max = 100 },
				sl_target2_opacity = new OpFloatSlider(target2_opacity, new Vector2(10f + opRectAS2.PosX, opRectAS2.PosY + opRectAS2.size.y - 5f - (size_height_AS2*7)), (int)(opRectAS2.size.x - 20f))
			);
            
            			
			
			
			//Color Options Container
			float titlePos = 150f;
			// The colour pickers sit at x 450, at heights 300, 150 and 0. colorSizeW = 450 - 220 -
			// 5 = 225 is the left edge of the 220-wide strips that end 5 before the pickers. The
			// shader boxes, 150 wide from x 295, end at the same place.
			float colorSize = 220f;
			float colorSizeW = (450f-colorSize)-5f;
			// Each colour picker has a 25-tall strip beside its bottom edge that holds its
			// use-slugcat-colour checkbox. Each shader dropdown sits on a 50-tall box whose title
			// label is 27 above the dropdown.
			opTabColors.AddItems(
				cp_lines_color = new OpColorPicker(lines_color, new Vector2(450f, 300f)),
				cp_target_color = new OpColorPicker(target_color, new Vector2(450f, 150f)),
				cp_target2_color = new OpColorPicker(target2_color, new Vector2(450f, 0f)),
				new OpRect(new Vector2(colorSizeW, 300f), new Vector2(colorSize, 25f)),
				cb_lines_slugcat_color = new OpCheckBox(lines_slugcat_color, colorSizeW, 300f),
				new OpLabel((colorSizeW+25f)+2f, 302f, "Use Slugcat color for lines", bigText: false),
				new OpRect(new Vector2(colorSizeW, 150f), new Vector2(colorSize, 25f)),
				cb_target_slugcat_color = new OpCheckBox(target_slugcat_color, colorSizeW, 150f),
				new OpLabel((colorSizeW+25f)+2f, 152f, "Use Slugcat color for Target", bigText: false),
				new OpRect(new Vector2(colorSizeW, 0f), new Vector2(colorSize, 25f)),
				cb_target2_slugcat_color = new OpCheckBox(target2_slugcat_color, colorSizeW, 0f),
				new OpLabel((colorSizeW+25f)+2f, 2f, "Use Slugcat color for Target BG", bigText: false),
				new OpRect(new Vector2(colorSizeW, 235f), new Vector2(colorSize, 50f)),
				new OpLabel((colorSizeW)+2f + 10f, 262f, "Target Sprite selected", bigText: false),

				new OpRect(new Vector2(450f-titlePos-5f, 330f), new Vector2(titlePos, 50f)),
				new OpLabel((450f-titlePos)+2f + 10f - 5f, 357f, "Lines Shader", bigText: false),
				new OpRect(new Vector2(450f-titlePos-5f, 180f), new Vector2(titlePos, 50f)),
				new OpLabel((450f-titlePos)+2f + 10f - 5f, 207f, "Target Shader", bigText: false),
				new OpRect(new Vector2(450f-titlePos-20f-5f, 30f), new Vector2(titlePos + 20f, 50f)),
				new OpLabel((450f-titlePos)+2f + 10f - 20f - 5f, 57f, "Target Background Shader", bigText: false),
				
				lb_target_shader = new BetterComboBox(target_shader, new Vector2(450f-titlePos-5f, 180f), titlePos, new string[] {
						"Basic",
						"Hologram",
						"HologramBehindTerrain",
						"GateHologram",
						"Projection",
                        "MenuText",
                    }),
				
				lb_target_sprite = new BetterComboBox(target_sprite, new Vector2(colorSizeW, 235f), colorSize, new string[] {
						"atlases/Aim_Helper/Aim_Helper_Logo",
						"buttonCrossA",
						"buttonCrossB",
						"Sandbox_ClearAll",
						"smallKarma9-9",
						"Menu_Symbol_Clear_All",
						"buttonCircleA",
						"buttonCircleB",
						"karmaRing",
						"karmaRingReinforced",
						"Menu_Subtle_Slider_Nob",
						"smallEmptyCircle",
						"buttonSquareA",
						"buttonSquareB",
						"Multiplayer_Bones",
						"Multiplayer_Star",
						"Symbol_Rock",
						"Symbol_Spear",
						"Symbol_Pearl",
						"Symbol_StunBomb",
						"Multiplayer_Arrow",
						"Sandbox_QuestionMark",
						"Sandbox_SmallQuestionmark",
					})
				{
					// The sprite names in this list go straight to the preview marker's element.
					// The shader names in all three lists are keys that the previews look up in
					// the game's shader table, so any new entry must exist there.
					listHeight = 9,
				
				},


				lb_lines_shader = new BetterComboBox(lines_shader, new Vector2(450f-titlePos-5f, 330f), titlePos, new string[] {
						"Basic",
						"Hologram",
						"HologramBehindTerrain",
						"GateHologram",
						"LevelMelt2",
                        "Bloom",
                        "LightAndSkyBloom",
                        "MenuText",
                    })
				{
					listHeight = 7,
				}
				,

				
				lb_target2_shader = new BetterComboBox(target2_shader, new Vector2(450f-titlePos-20f-5f, 30f), titlePos + 20f, new string[] {
						"HoloGrid",
						"FlatLightBehindTerrain",
						"LocalBlizzard",
						"FlatWaterLight",
						"UnderWaterLight",
						"LocalBloom",
						"WaterNut",
						"FireSmoke",
                        "Smoke",
                        "Spores",
                        "Steam",
                        "HeatDistortion",
                        "GhostDistortion",
                        "GravityDisruptor",
                        "CellDist",
						"Adrenaline",
						"HazerHaze",
                    })
				{
					listHeight = 18,

				}
			);
			







			//Special options
			float heightRS2 = 150f;
			//Holds the slugcat front line
			OpRect opRectRS2 = new OpRect(new Vector2(600f-(heightRS2*1.6f), (450f+5f)), new Vector2(heightRS2*1.6f, heightRS2-5f)); // Container
			// Visuals preview box: 240 by 145, with its right edge at x 600 and its bottom at 455.
			opTabColors.AddItems(opRectRS2); opRectRS2.MoveToBack();
			
			// The symbol sits at x 360 + 160 + 10 = 530, y 455 + 72.5 - 10 = 517.5, so the lines
			// start at (520, 527.5).
			spriteAngleFSP.SetPosition(opRectRS2.PosX + (opRectRS2.size.x/3f)*2f + (10f), opRectRS2.PosY + (opRectRS2.size.y/2f) - 10f);
			
			//Preview result
			Vector2 vec2 = spriteAngleFSP.GetPosition() + new Vector2(-10f, +10f);
			// vec22 starts 62.5 left of vec2, which sets the cone-edge length here. Update later
			// replaces both cone lengths with the input-length slider's value.
			Vector2 vec22 = vec2+new Vector2(-((opRectRS2.size.y/2f)-10f),+0f);
			// Unlike the Options-tab preview, these lines take their colour and thickness from the
			// saved line settings.
			prev_coneR2 = new FSprite("pixel");
			prev_coneR2.color = lines_color.Value;
            prev_coneR2.rotation = -90 + angle.Value;
            prev_coneR2.scaleX = lines_thickness.Value;
            prev_coneR2.scaleY = Custom.Dist(vec2, vec22);
            prev_coneR2.SetAnchor(new Vector2(0.5f, 0f));
            prev_coneR2.SetPosition(vec2);
            opContainer2.container.AddChild(prev_coneR2);
            prev_coneL2 = new FSprite("pixel");
            prev_coneL2.color = lines_color.Value;
            prev_coneL2.rotation = -90 - angle.Value;
            prev_coneL2.scaleX = lines_thickness.Value;
            prev_coneL2.scaleY = Custom.Dist(vec2, vec22);
            prev_coneL2.SetAnchor(new Vector2(0.5f, 0f));
            prev_coneL2.SetPosition(vec2);
            opContainer2.container.AddChild(prev_coneL2);
            prev_dir2 = new FSprite("pixel");
            prev_dir2.color = lines_color.Value;
            prev_dir2.rotation = -90;
            prev_dir2.scaleX = lines_thickness.Value;
            // The direction line uses the saved input length, 100 by default, rather than the
            // distance to vec22.
            prev_dir2.scaleY = input_lenght.Value;
            prev_dir2.SetAnchor(new Vector2(0.5f, 0f));
            prev_dir2.SetPosition(vec2);
            opContainer2.container.AddChild(prev_dir2);
			//Preview align with slugcat
			vec22 = vec2+new Vector2(-100f,+20f);
			// vec22 is reused as the mock target, 100 left of and 20 above the line start. The
			// target line is rotated toward it and stretched to that distance, √(100² + 20²) ≈
			// 102.
			targ_line = new FSprite("pixel");
			targ_line.color = lines_color.Value;
			targ_line.rotation = Custom.VecToDeg(Custom.DirVec(vec2, vec22));
            targ_line.scaleX = lines_thickness.Value;
            targ_line.scaleY = Custom.Dist(vec2, vec22);
            targ_line.SetAnchor(new Vector2(0.5f, 0f));
            targ_line.SetPosition(vec2);
            opContainer2.container.AddChild(targ_line);
            // Background square under the target marker, sized, coloured and shaded from the
            // target2 settings. Both markers are centred on vec22.
            targ2 = new FSprite("Futile_White");
            targ2.color = target2_color.Value;
			targ2.width = target2_size.Value;
			targ2.height = target2_size.Value;
            targ2.SetPosition(vec22);
            // The shader table is indexed with the saved name, so that name must be a key in it.
            targ2.shader = Custom.rainWorld.Shaders[target2_shader.Value];
            opContainer2.container.AddChild(targ2);
			// Added after targ2, so the marker is drawn on top of its background.
			targ1 = new FSprite(target_sprite.Value);
            targ1.color = target_color.Value;
			targ1.width = target_size.Value;
			targ1.height = target_size.Value;
            targ1.SetPosition(vec22);
            targ1.shader = Custom.rainWorld.Shaders[target_shader.Value];
            opContainer2.container.AddChild(targ1);


			// Fills the Checks tab last. UpdateChecks depends on the fields this assigns.
			InitializeChecks(opTabChecks);
		}
		/// <summary>
		/// Initialize replaces all nine of these with the sprites it positions and adds to the
		/// containers.
		/// </summary>
		private FSprite prev_dir = new FSprite("pixel"); //Direction Sprite
		private FSprite prev_coneR = new FSprite("pixel"); //Angle Right Border
		private FSprite prev_coneL = new FSprite("pixel"); //Angle Left Border
		private FSprite prev_dir2 = new FSprite("pixel"); //Direction Sprite
		private FSprite prev_coneR2 = new FSprite("pixel"); //Angle Right Border
		private FSprite prev_coneL2 = new FSprite("pixel"); //Angle Left Border
		private FSprite targ_line = new FSprite("Futile_White");
		private FSprite targ1 = new FSprite("Menu_Symbol_Clear_All");
		private FSprite targ2 = new FSprite("Futile_White");

		
		/// <summary>
		/// Frame counter for the direction preview. It goes up by 1 on each Update and is never
		/// reset.
		/// </summary>
		private float numberGoUp; //Dummy value for dummy animation
		/// <summary>
		/// Runs each frame after Initialize, because it dereferences controls and sprites that
		/// Initialize stores. It reads the controls' current values rather than the Configurables,
		/// so previews and greying react before the user saves. Order: the Options-tab preview, the
		/// Visuals-tab preview, greying by section, then the Checks tab.
		/// </summary>
		public override void Update()
        {
            base.Update();
			numberGoUp++;
			
			// Spins the arrow over the 360 icon by one degree per frame.
			dm_sprite_all_rot.rotation+=1f;
			// Mode 0 swings the direction ±30 degrees around straight left on a sine wave.
			// numberGoUp / 16 advances one radian every 16 frames, so one full swing takes about
			// 2π × 16 ≈ 100 frames.
			if(dm_radio_button_group.GetValueInt() == 0){
                prev_dir.rotation = -90 + (Mathf.Sin((numberGoUp / 16f)) * 30f);
			}else if(dm_radio_button_group.GetValueInt() == 1){
				//fancy math meath
				// Sweeps the preview through seven 45-degree steps and back, one full cycle every
				// 80 frames. calcAngle climbs 0..2 over 80 frames, and |calcAngle-1| goes 1 -> 0
				// -> 1. Multiplying by 2.99 and flooring gives 2,1,0,1,2, and subtracting 1 gives
				// 1,0,-1,0,1. So the arrow rocks between -45, 0 and +45 degrees around the base
				// direction.
				float calcAngle = numberGoUp / 40f % 2f;
				float calcAngle2 = Mathf.Abs(calcAngle - 1) * 2.99f;
				// At numberGoUp 0, calcAngle2 = 1 × 2.99 = 2.99, which floors to 2 and gives a
				// step of +1, so the arrow is at -45. At numberGoUp 20, calcAngle is 0.5 and
				// calcAngle2 = 1.495, which floors to 1 and gives 0, so the arrow points straight
				// left.
				float calcAngle3 = -1+(Mathf.FloorToInt(calcAngle2));
				prev_dir.rotation = -90 + (calcAngle3 * 45f);
			}else{
				// Mode 2, and any other value, keeps the line fixed pointing left.
				prev_dir.rotation = -90;
			}
			
			// The cone edges follow the animated direction, offset by the slider's live value, so
			// dragging the angle slider shows up at once.
			prev_coneR.rotation = prev_dir.rotation+(angle_slider.GetValueFloat());
			prev_coneL.rotation = prev_dir.rotation-(angle_slider.GetValueFloat());

			// Value 2 is the third button, snapping disabled.
			if(target_preference_radio_button_group.GetValueInt() == 2){
				angle_slider.greyedOut = true;
				dist_slider.greyedOut = true;
			}else{
				angle_slider.greyedOut = false;
				dist_slider.greyedOut = false;
			}


			




			// The Visuals cone stays centred on a fixed left-pointing direction. All three Visuals
			// lines take their length from the input-length slider, so the 62.5 set in Initialize
			// is overwritten on the first frame.
			prev_coneR2.rotation = -90+angle_slider.GetValueFloat();
			prev_coneL2.rotation = -90-angle_slider.GetValueFloat();
			prev_dir2.scaleY = sl_input_lenght.GetValueInt();
			prev_coneR2.scaleY = sl_input_lenght.GetValueInt();
			prev_coneL2.scaleY = sl_input_lenght.GetValueInt();
			


			//Update Colors
			prev_dir2.color = cp_lines_color.valueColor;
			// The cone edges are drawn yellow every frame whatever the lines colour is. Only the
			// direction and target lines use the picker's colour.
			prev_coneR2.color = Color.yellow;
			prev_coneL2.color = Color.yellow;
			targ_line.color = cp_lines_color.valueColor;
			targ1.color = cp_target_color.valueColor;

			// With these two shader names, the background is drawn white instead of in the
			// picker's colour.
			if(lb_target2_shader.value == "HoloGrid" || lb_target2_shader.value == "LocalBlizzard"){
				targ2.color = Color.white;
			}else{
				targ2.color = cp_target2_color.valueColor;
			}
			prev_coneR2.scaleX = sl_lines_thickness.GetValueFloat();
			prev_coneL2.scaleX = sl_lines_thickness.GetValueFloat();
			prev_dir2.scaleX = sl_lines_thickness.GetValueFloat();
			targ_line.scaleX = sl_lines_thickness.GetValueFloat();
			// Swaps the marker's atlas element to the dropdown's current name each frame.
			targ1.SetElementByName(lb_target_sprite.value);
			targ1.width = sl_target_size.GetValueInt();
			targ1.height = sl_target_size.GetValueInt();
			targ2.width = sl_target2_size.GetValueInt();
			targ2.height = sl_target2_size.GetValueInt();

			
            // The line settings apply to all three line previews, so they stay editable while at
            // least one of those is ticked. Otherwise every line setting is greyed, including the
            // colour picker.
            if (cb_show_direction.GetValueBool() || cb_show_angle_edges.GetValueBool() || cb_show_line_to_target.GetValueBool())
            {
				sl_input_lenght.greyedOut = false;
				sl_lines_opacity.greyedOut = false;
				sl_lines_thickness.greyedOut = false;
                cb_show_lines_pointing.greyedOut = false;
                cb_lines_slugcat_color.greyedOut = false;
                // The colour picker is also greyed while the use-slugcat-colour checkbox is
                // ticked.
                cp_lines_color.greyedOut = cb_lines_slugcat_color.GetValueBool();
            }
            else
            {
				sl_input_lenght.greyedOut = true;
				sl_lines_opacity.greyedOut = true;
				sl_lines_thickness.greyedOut = true;
                cb_show_lines_pointing.greyedOut = true;
                cb_lines_slugcat_color.greyedOut = true;
                cp_lines_color.greyedOut = true;
            }

            
			// Opacity and shader are only applied while the line is visible. The
			// hide-when-targeting option can only be edited while the direction line is shown.
			if(cb_show_direction.GetValueBool()){
                prev_dir2.isVisible = true;
				prev_dir2.alpha = sl_lines_opacity.GetValueFloat();
				prev_dir2.shader = Custom.rainWorld.Shaders[lb_lines_shader.value];
                cb_hide_direction_target.greyedOut = false;

            }else{
                prev_dir2.isVisible = false;
				cb_hide_direction_target.greyedOut = true;
            }
            if (cb_show_angle_edges.GetValueBool())
            {
                prev_coneR2.isVisible = true;
                prev_coneL2.isVisible = true;
				prev_coneR2.alpha = sl_lines_opacity.GetValueFloat();
				prev_coneL2.alpha = sl_lines_opacity.GetValueFloat();
				prev_coneR2.shader = Custom.rainWorld.Shaders[lb_lines_shader.value];
                prev_coneL2.shader = Custom.rainWorld.Shaders[lb_lines_shader.value];

            }else{
                prev_coneR2.isVisible = false;
                prev_coneL2.isVisible = false;
            }
            if (cb_show_line_to_target.GetValueBool())
            {
                targ_line.isVisible = true;
				targ_line.alpha = sl_lines_opacity.GetValueFloat();
				targ_line.shader = Custom.rainWorld.Shaders[lb_lines_shader.value];

            }else{
                targ_line.isVisible = false;
            }
			// Target marker section. While unticked, the marker is hidden and its size, opacity,
			// slugcat-colour checkbox and colour picker are greyed. While ticked, the picker
			// follows the slugcat-colour checkbox, as it does for the lines.
			if(cb_show_target_sprite.GetValueBool()){
                targ1.isVisible = true;
				targ1.alpha = sl_target_opacity.GetValueFloat();
				targ1.shader = Custom.rainWorld.Shaders[lb_target_shader.value];
				sl_target_size.greyedOut = false;
				sl_target_opacity.greyedOut = false;
                cb_target_slugcat_color.greyedOut = false;
                cp_target_color.greyedOut = cb_target_slugcat_color.GetValueBool();
            }else{
                targ1.isVisible = false;
				sl_target_size.greyedOut = true;
				sl_target_opacity.greyedOut = true;
                cb_target_slugcat_color.greyedOut = true;
                cp_target_color.greyedOut = true;
            }
			// The background sprite follows the same pattern, using its own size, opacity, shader
			// and colour controls.
			if(cb_show_target2_sprite.GetValueBool()){
                targ2.isVisible = true;
				targ2.alpha = sl_target2_opacity.GetValueFloat();
				targ2.shader = Custom.rainWorld.Shaders[lb_target2_shader.value];
				sl_target2_size.greyedOut = false;
				sl_target2_opacity.greyedOut = false;
                cb_target2_slugcat_color.greyedOut = false;
                cp_target2_color.greyedOut = cb_target2_slugcat_color.GetValueBool();
            }else{
                targ2.isVisible = false;
				sl_target2_size.greyedOut = true;
				sl_target2_opacity.greyedOut = true;
                cb_target2_slugcat_color.greyedOut = true;
                cp_target2_color.greyedOut = true;
            }


			

			//Check Update
			UpdateChecks();
		}
	}
}
