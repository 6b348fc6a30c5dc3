/*
 * Tests for the configuration singleton. They check that key bindings, display size, frame rate
 * and toggles survive a save and a fresh load, that Reset puts the defaults back, and that each
 * enum choice maps to its number. FreshLoad reaches the non-public static CreateConfigData by
 * reflection, so the loaded object is not the shared Instance that was just saved. The tests call
 * Reset on Instance when they finish because every test shares that object.
 */
using System.IO;
using System.Reflection;
using System.Windows.Input;
using WitchTravel3.Config;
using Xunit;

namespace WitchTravel3.Tests
{
    public class ConfigDataTests
    {
        /// <summary>
        /// Both Invoke arguments are null because the method is static and takes no parameters.
        /// </summary>
        static ConfigData FreshLoad() =>
            (ConfigData)typeof(ConfigData).GetMethod("CreateConfigData", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

        [Fact]
        public void SaveThenFreshLoadGivesSavedKeysAndChoices()
        {
            var config = ConfigData.Instance;
            // Reset before setting values, so every field left untouched holds its default. The
            // OkayKey and UseAntiAlias checks below rely on this.
            config.Reset();
            config.UpKey = Key.W;
            config.ScreenShotKey = Key.F12;
            config.DisplaySize = DisplaySize.Big;
            config.Fps = FPSCount.FPS60;
            config.UseBGMPlayer = true;
            config.Save();

            var loaded = FreshLoad();
            Assert.Equal(Key.W, loaded.UpKey);
            Assert.Equal(Key.F12, loaded.ScreenShotKey);
            // OkayKey was never set, so Z shows that an untouched default also makes the round
            // trip.
            Assert.Equal(Key.Z, loaded.OkayKey);
            Assert.Equal(DisplaySize.Big, loaded.DisplaySize);
            Assert.Equal(FPSCount.FPS60, loaded.Fps);
            Assert.True(loaded.UseBGMPlayer);
            Assert.False(loaded.UseAntiAlias);
            // Removes the file written by Save, so later runs and other tests start without a
            // saved config.
            File.Delete("config.xml");
            config.Reset();
        }

        [Fact]
        public void ResetRestoresDefaults()
        {
            var config = ConfigData.Instance;
            config.LeftKey = Key.A;
            config.DisplaySize = DisplaySize.Medium;
            config.UseAntiAlias = true;
            config.Reset();
            Assert.Equal(Key.Left, config.LeftKey);
            Assert.Equal(Key.P, config.PauseKey);
            Assert.Equal(DisplaySize.Small, config.DisplaySize);
            Assert.Equal(FPSCount.FPS30, config.Fps);
            Assert.False(config.UseAntiAlias);
            Assert.False(config.UseBGMPlayer);
        }

        [Fact]
        public void EachChoiceGivesItsNumber()
        {
            var config = ConfigData.Instance;
            // Each pair is a choice and the scale it should give, for example Medium gives 1.5.
            // The doubles are compared for exact equality.
            foreach (var (size, percent) in new[] { (DisplaySize.Small, 1.0), (DisplaySize.Medium, 1.5), (DisplaySize.Big, 2.0) })
            {
                config.DisplaySize = size;
                Assert.Equal(percent, config.DisplaySizePercent);
            }
            foreach (var (fps, number) in new[] { (FPSCount.FPS30, 30), (FPSCount.FPS60, 60) })
            {
                config.Fps = fps;
                Assert.Equal(number, config.FPSNumber);
            }
            // Puts the shared Instance back to defaults after the loops left it on Big and FPS60.
            config.Reset();
        }
    }
}
