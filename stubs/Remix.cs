// Stand-in for the game host: the options-menu framework as src/ calls it. Elements keep their
// place, size and value; nothing is drawn and no input is read.
using System;
using System.Collections.Generic;
using System.Globalization;
using Menu.Remix.MixedUI;
using UnityEngine;

/// <summary>
/// Holds each mod's options interface, under the id of a mod that is active.
/// </summary>
public static class MachineConnector
{
    private static readonly Dictionary<string, OptionInterface> registered = new Dictionary<string, OptionInterface>();

    public static void SetRegisteredOI(string modID, OptionInterface oi)
    {
        if (!ModManager.ActiveMods.Exists(mod => mod.id == modID))
        {
            throw new ArgumentException($"No active mod with id {modID}");
        }
        registered[modID] = oi;
    }

    public static OptionInterface GetRegisteredOI(string modID) => registered.TryGetValue(modID, out OptionInterface oi) ? oi : null;
}

namespace Menu.Remix.MixedUI
{
    public abstract class ConfigurableBase
    {
        public readonly string key;

        protected ConfigurableBase(string key)
        {
            this.key = key;
        }

        public abstract object BoxedValue { get; }
    }

    public class Configurable<T> : ConfigurableBase
    {
        public T Value;

        public Configurable(string key, T defaultValue) : base(key)
        {
            Value = defaultValue;
        }

        public override object BoxedValue => Value;
    }

    public class ConfigHolder
    {
        /// <summary>
        /// In this stub, Bind only makes a new configurable that holds the default value, and the
        /// holder keeps nothing. The game's config holder keeps each bound configurable and loads
        /// the saved value for it.
        /// </summary>
        public Configurable<T> Bind<T>(string key, T defaultValue) => new Configurable<T>(key, defaultValue);
    }

    public class OptionInterface
    {
        public readonly ConfigHolder config = new ConfigHolder();
        public OpTab[] Tabs;

        public virtual void Initialize()
        {
        }

        public virtual void Update()
        {
        }
    }

    public class OpTab
    {
        public readonly string name;
        public readonly List<UIelement> items = new List<UIelement>();

        public OpTab(OptionInterface owner, string name = "")
        {
            this.name = name;
        }

        public void AddItems(params UIelement[] elements)
        {
            foreach (UIelement element in elements)
            {
                items.Add(element);
                element.tab = this;
            }
        }
    }

    public class UIelement
    {
        public OpTab tab;
        public Vector2 size;
        public bool greyedOut;
        private Vector2 pos;

        public UIelement(Vector2 pos, Vector2 size)
        {
            this.pos = pos;
            this.size = size;
        }

        public float PosX => pos.x;
        public float PosY => pos.y;

        public Vector2 GetPos() => pos;

        /// <summary>
        /// Drawn below every other element of its tab.
        /// </summary>
        public void MoveToBack()
        {
            tab.items.Remove(this);
            tab.items.Insert(0, this);
        }

        /// <summary>
        /// Drawn above every other element of its tab.
        /// </summary>
        public void MoveToFront()
        {
            tab.items.Remove(this);
            tab.items.Add(this);
        }
    }

    /// <summary>
    /// An element bound to a configurable; value is what the player has set, as text, and starts
    /// from the configurable's Value.
    /// </summary>
    public class UIconfig : UIelement
    {
        public readonly ConfigurableBase cfgEntry;
        public string value;

        public UIconfig(ConfigurableBase cfgEntry, Vector2 pos, Vector2 size) : base(pos, size)
        {
            this.cfgEntry = cfgEntry;
            value = Convert.ToString(cfgEntry.BoxedValue, CultureInfo.InvariantCulture);
        }
    }

    public class OpContainer : UIelement
    {
        public readonly FContainer container = new FContainer();

        public OpContainer(Vector2 pos) : base(pos, Vector2.zero)
        {
        }
    }

    public class OpRect : UIelement
    {
        public OpRect(Vector2 pos, Vector2 size) : base(pos, size)
        {
        }
    }

    public class OpLabel : UIelement
    {
        public enum LabelVAlignment
        {
            Center,
            Top,
            Bottom
        }

        public LabelVAlignment verticalAlignment;

        public OpLabel(float posX, float posY, string text = "TEXT", bool bigText = false)
            : this(new Vector2(posX, posY), new Vector2(100f, bigText ? 30f : 20f), text, FLabelAlignment.Left, bigText)
        {
        }

        /// <summary>
        /// The text and alignment are dropped in this stub, so a label holds no text. The game's
        /// label keeps its text and shows it.
        /// </summary>
        public OpLabel(Vector2 pos, Vector2 size, string text = "TEXT", FLabelAlignment alignment = FLabelAlignment.Center, bool bigText = false) : base(pos, size)
        {
        }
    }

    public class OpLabelLong : OpLabel
    {
        public OpLabelLong(Vector2 pos, Vector2 size, string text = "TEXT", bool autoWrap = true, FLabelAlignment alignment = FLabelAlignment.Left)
            : base(pos, size, text, alignment)
        {
        }
    }

    public class OpCheckBox : UIconfig
    {
        public OpCheckBox(Configurable<bool> config, float posX, float posY) : base(config, new Vector2(posX, posY), new Vector2(24f, 24f))
        {
        }
    }

    public class OpSlider : UIconfig
    {
        public int min;
        public int max = 100;

        public OpSlider(Configurable<int> config, Vector2 pos, int length, bool vertical = false)
            : base(config, pos, vertical ? new Vector2(30f, length) : new Vector2(length, 30f))
        {
        }
    }

    public class OpFloatSlider : UIconfig
    {
        public float min;
        public float max = 1f;

        /// <summary>
        /// The decimalNum argument is ignored here, so no rounding is applied to the value. The
        /// game's float slider uses it for the number of decimals it shows and keeps.
        /// </summary>
        public OpFloatSlider(Configurable<float> config, Vector2 pos, int length, byte decimalNum = 1, bool vertical = false)
            : base(config, pos, vertical ? new Vector2(30f, length) : new Vector2(length, 30f))
        {
        }
    }

    public class OpColorPicker : UIconfig
    {
        public Color valueColor;

        public OpColorPicker(Configurable<Color> config, Vector2 pos) : base(config, pos, new Vector2(150f, 150f))
        {
            valueColor = config.Value;
        }
    }

    public class OpRadioButton : UIelement
    {
        public OpRadioButton(Vector2 pos) : base(pos, new Vector2(24f, 24f))
        {
        }
    }

    public class OpRadioButtonGroup : UIconfig
    {
        public OpRadioButton[] buttons = new OpRadioButton[0];

        public OpRadioButtonGroup(Configurable<int> config) : base(config, Vector2.zero, Vector2.zero)
        {
        }

        public void SetButtons(OpRadioButton[] buttons) => this.buttons = buttons;
    }

    /// <summary>
    /// The sprites of a drawn box.
    /// </summary>
    public class DyeableRect
    {
        public bool isHidden;
        public readonly FSprite[] sprites = new FSprite[17];

        public DyeableRect()
        {
            for (int i = 0; i < sprites.Length; i++) sprites[i] = new FSprite("pixel");
        }
    }

    public class OpComboBox : UIconfig
    {
        public int listHeight = 5;
        // The open list's box; null while the list is closed.
        protected DyeableRect _rectList;

        public OpComboBox(Configurable<string> config, Vector2 pos, float width, string[] array) : base(config, pos, new Vector2(width, 24f))
        {
        }

        public void OpenList() => _rectList = new DyeableRect();

        public FSprite[] ListSprites => _rectList?.sprites;

        /// <summary>
        /// Each frame the open list's box is drawn see-through.
        /// </summary>
        public virtual void GrafUpdate(float timeStacker)
        {
            if (_rectList == null) return;
            foreach (FSprite sprite in _rectList.sprites) sprite.alpha = 0.3f;
        }
    }
}

namespace Menu.Remix.MixedUI.ValueTypes
{
    public static class ValueGetters
    {
        public static bool GetValueBool(this UIconfig config) => bool.Parse(config.value);
        public static int GetValueInt(this UIconfig config) => int.Parse(config.value, CultureInfo.InvariantCulture);
        public static float GetValueFloat(this UIconfig config) => float.Parse(config.value, CultureInfo.InvariantCulture);
    }
}
