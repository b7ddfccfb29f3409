/*
 * Calls the mods-init hook again after the host has already called it once, and checks that the
 * options registration and the images are in place and that the two creature lists hold no
 * repeated entries.
 */
using System.Linq;
using Xunit;

namespace AimHelper.Tests;

public class LoadTests
{
    [Fact]
    public void Mods_init_registers_the_options_loads_the_images_and_fills_the_lists_once()
    {
        Host.rainWorld.OnModsInit();

        Assert.IsType<OptionsMenu>(MachineConnector.GetRegisteredOI("SoldaTix.AimHelper"));
        foreach (var image in new[] { "Logo", "360_degrees_number", "360_degrees_arrow", "8_Directions", "2_Directions", "Ruler" })
        {
            Assert.True(Futile.atlasManager.HasElement("atlases/Aim_Helper/Aim_Helper_" + image), image);
        }
        // If the second init added the entries again, Count would be larger than the distinct
        // count.
        Assert.Equal(12, AimHelper.creatures_blocklisted.Distinct().Count());
        Assert.Equal(12, AimHelper.creatures_blocklisted.Count);
        Assert.Equal(12, AimHelper.creatures_low_priority.Distinct().Count());
        Assert.Equal(12, AimHelper.creatures_low_priority.Count);
    }
}
