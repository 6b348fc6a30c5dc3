/*
 * Lets the player edit the shared ConfigData.Instance through the window's controls. The
 * constructor first copies the current settings into the controls, then wires each control so that
 * a change writes straight to Instance. Nothing reaches disk until Save is pressed. Reset restores
 * the defaults on Instance and copies them back to the controls. Radio buttons are found by
 * reflection from enum member names, so their XAML names must be those names plus "Check" or
 * "Button".
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;

namespace WitchTravel3.Config
{
    public sealed partial class MainWindow : Window
    {
        internal MainWindow()
        {
            InitializeComponent();
            // This is the first access to Instance, so the controls show either the loaded file's
            // values or the defaults.
            SettingReset();
            DataButtonEventSet();
            KeyChangeEventSet();
            DisplaySizePercentChangeEventSet();
            FPSChangeEventSet();
            OtherChangeEventSet();
        }

        /// <summary>
        /// データの保存とリセットのイベント登録
        /// </summary>
        void DataButtonEventSet()
        {
            this.SaveButton.Click += (sender, e) =>
            {
                // Writes every field of Instance to config.xml, replacing the earlier file.
                ConfigData.Instance.Save();
            };

            this.ResetButton.Click += (sender, e) =>
            {
                // Reset changes only the in-memory values, and the file keeps its old contents
                // until Save is pressed. The controls are refreshed afterward so they match.
                ConfigData.Instance.Reset();
                this.SettingReset();
            };
        }

        void KeyChangeEventSet()
        {
            // Each box records the key pressed as a Key value: pressing Space stores Key.Space and
            // sets the box text to "Space".
            this.UpKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.UpKey = e.Key;
                this.UpKeySetting.Text = e.Key.ToString();
            };

            this.DownKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.DownKey = e.Key;
                this.DownKeySetting.Text = e.Key.ToString();
            };

            this.LeftKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.LeftKey = e.Key;
                this.LeftKeySetting.Text = e.Key.ToString();
            };

            this.RightKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.RightKey = e.Key;
                this.RightKeySetting.Text = e.Key.ToString();
            };

            this.OkayKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.OkayKey = e.Key;
                this.OkayKeySetting.Text = e.Key.ToString();
            };

            this.CancelKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.CancelKey = e.Key;
                this.CancelKeySetting.Text = e.Key.ToString();
            };

            this.PauseKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.PauseKey = e.Key;
                this.PauseKeySetting.Text = e.Key.ToString();
            };

            this.ScreenShotKeySetting.PreviewKeyDown += (sender, e) =>
            {
                ConfigData.Instance.ScreenShotKey = e.Key;
                this.ScreenShotKeySetting.Text = e.Key.ToString();
            };
        }


        void DisplaySizePercentChangeEventSet()
        {
            // Each radio button writes its own enum value, and the shared GroupName keeps only one
            // of them checked.
            SmallButton.Click += (sender, e) =>
            {
                ConfigData.Instance.DisplaySize = DisplaySize.Small;
            };

            MediumButton.Click += (sender, e) =>
            {
                ConfigData.Instance.DisplaySize = DisplaySize.Medium;
            };

            BigButton.Click += (sender, e) =>
            {
                ConfigData.Instance.DisplaySize = DisplaySize.Big;
            };                       
        }

        void FPSChangeEventSet()
        {
            FPS30Check.Click += (sender, e) =>
            {
                ConfigData.Instance.Fps = FPSCount.FPS30;
            };

            FPS60Check.Click += (sender, e) =>
            {
                ConfigData.Instance.Fps = FPSCount.FPS60;
            };
        }

        void OtherChangeEventSet()
        {
            AntiAliasCheck.Click += (sender, e) =>
            {
                // IsChecked is read after the click has toggled it, so the stored flag matches the
                // box's new state.
                ConfigData.Instance.UseAntiAlias = AntiAliasCheck.IsChecked.Value;
            };

            BGMPlayCheck.Click += (sender, e) =>
            {
                ConfigData.Instance.UseBGMPlayer = BGMPlayCheck.IsChecked.Value;
            };
        }

        void SettingReset()
        {
            this.KeySettingReset();
            this.FPSSettingReset();
            this.DisplaySizeSettingReset();
            this.OtherSettingReset();
        }

        void KeySettingReset()
        {
            ConfigData config = ConfigData.Instance;
            this.UpKeySetting.Text = config.UpKey.ToString();
            this.DownKeySetting.Text = config.DownKey.ToString();
            this.RightKeySetting.Text = config.RightKey.ToString();
            this.LeftKeySetting.Text = config.LeftKey.ToString();
            this.OkayKeySetting.Text = config.OkayKey.ToString();
            this.CancelKeySetting.Text = config.CancelKey.ToString();
            this.PauseKeySetting.Text = config.PauseKey.ToString();
            this.ScreenShotKeySetting.Text = config.ScreenShotKey.ToString();
        }

        void FPSSettingReset()
        {
            // For FPSCount.FPS60 the name becomes FPS60Check, which is the field generated from
            // that radio button's x:Name and read from this window by reflection.
            string name = ConfigData.Instance.Fps.ToString();
            ((RadioButton)this.GetType().GetField(name + "Check", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this)).IsChecked = true;
        }

        void DisplaySizeSettingReset()
        {
            // This uses the same lookup with the suffix "Button", so DisplaySize.Medium selects
            // MediumButton.
            string name = ConfigData.Instance.DisplaySize.ToString();
            ((RadioButton)this.GetType().GetField(name + "Button", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(this)).IsChecked = true;

        }

        void OtherSettingReset()
        {
            ConfigData config = ConfigData.Instance;
            // Setting IsChecked from code raises no Click, so this refresh does not write back to
            // Instance.
            this.AntiAliasCheck.IsChecked = config.UseAntiAlias;
            this.BGMPlayCheck.IsChecked = config.UseBGMPlayer;
        }
    }
}
