/*
 * Builds the options menu with the direction line off and checks its tabs, its bound controls and
 * their starting values, and how it greys out controls after the values shown in them change.
 */
using System.Linq;
using Menu.Remix.MixedUI;
using Xunit;

namespace AimHelper.Tests;

public class OptionsTests
{
    public OptionsTests() => Host.Defaults();

    [Fact]
    public void Options_menu_binds_its_controls_and_greys_those_that_do_not_apply()
    {
        var options = Host.options;
        options.show_direction.Value = false;
        options.Initialize();
        // Single throws unless exactly one control on the tab is bound to the entry.
        UIconfig Control(int tab, ConfigurableBase entry) => options.Tabs[tab].items.OfType<UIconfig>().Single(control => control.cfgEntry == entry);

        Assert.Equal(new[] { "Options", "Visuals", "Checks" }, options.Tabs.Select(tab => tab.name));
        // Each tab may show one entry through several controls, so entries are counted once each.
        Assert.Equal(new[] { 4, 24, 6 }, options.Tabs.Select(tab => tab.items.OfType<UIconfig>().Select(control => control.cfgEntry).Distinct().Count()));
        var angle = (OpSlider)Control(0, options.angle);
        var distance = (OpSlider)Control(0, options.distance);
        Assert.Equal(("30", 180, "400", 1200), (angle.value, angle.max, distance.value, distance.max));
        Assert.Equal("Sandbox_ClearAll", Control(1, options.target_sprite).value);
        Assert.Equal("0.95", Control(2, options.camo_level).value);

        options.Update();
        var length = Control(1, options.input_lenght);
        // With the direction line off, the length control is greyed out.
        Assert.True(length.greyedOut);
        Assert.False(angle.greyedOut || Control(2, options.camo_level).greyedOut);
        // Only the controls' shown values change here, not the config entries, yet the next Update
        // regreys from them.
        Control(0, options.target_preference_precise_closest).value = "2";
        Control(1, options.show_angle_edges).value = "True";
        Control(2, options.camo_check).value = "False";
        Control(2, options.dark_check).value = "False";
        options.Update();
        // Preference 2 greys both the angle and the distance; turning on the angle edges enables
        // the length again.
        Assert.True(angle.greyedOut && distance.greyedOut);
        Assert.False(length.greyedOut);
        Assert.True(Control(2, options.camo_level).greyedOut && Control(2, options.dark_level).greyedOut);

        var shaders = (OpComboBox)Control(1, options.target_shader);
        shaders.OpenList();
        shaders.GrafUpdate(0f);
        Assert.All(shaders.ListSprites.Take(9), sprite => Assert.Equal(1f, sprite.alpha));
    }
}
