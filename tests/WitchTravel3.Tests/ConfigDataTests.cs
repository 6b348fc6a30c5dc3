using System.IO;
using System.Reflection;
using System.Windows.Input;
using WitchTravel3.Config;
using Xunit;

namespace WitchTravel3.Tests
{
    public class ConfigDataTests
    {
        static ConfigData FreshLoad() =>
            (ConfigData)typeof(ConfigData).GetMethod("CreateConfigData", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);

        [Fact]
        public void SaveThenFreshLoadGivesSavedKeysAndChoices()
        {
            var config = ConfigData.Instance;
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
            Assert.Equal(Key.Z, loaded.OkayKey);
            Assert.Equal(DisplaySize.Big, loaded.DisplaySize);
            Assert.Equal(FPSCount.FPS60, loaded.Fps);
            Assert.True(loaded.UseBGMPlayer);
            Assert.False(loaded.UseAntiAlias);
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

        [Theory]
        [InlineData(DisplaySize.Small, 1.0)]
        [InlineData(DisplaySize.Medium, 1.5)]
        [InlineData(DisplaySize.Big, 2.0)]
        public void DisplaySizePercentForEachChoice(DisplaySize size, double percent)
        {
            var config = ConfigData.Instance;
            config.DisplaySize = size;
            Assert.Equal(percent, config.DisplaySizePercent);
            config.Reset();
        }

        [Theory]
        [InlineData(FPSCount.FPS30, 30)]
        [InlineData(FPSCount.FPS60, 60)]
        public void FPSNumberForEachChoice(FPSCount fps, int number)
        {
            var config = ConfigData.Instance;
            config.Fps = fps;
            Assert.Equal(number, config.FPSNumber);
            config.Reset();
        }
    }
}
