/*
 * Holds the one shared set of game settings. It is loaded from config.xml in the working directory
 * the first time the class is used, or set to defaults when that file is absent. The key, display
 * size, frame rate and toggle fields are public so XmlSerializer can read and write them. Save
 * rewrites the whole file from the current values. The window edits Instance directly, and the two
 * XmlIgnore properties turn the stored enum choices into numbers through the converter classes.
 */
using System.IO;
using System.Windows.Input;
using System.Xml.Serialization;

namespace WitchTravel3.Config
{
    public sealed class ConfigData
    {
        const string dataName = "config.xml";

        public Key UpKey;

        public Key DownKey;

        public Key RightKey;

        public Key LeftKey;

        public Key OkayKey;

        public Key CancelKey;

        public Key PauseKey;

        public Key ScreenShotKey;

        /// <summary>
        /// ディスプレイのサイズ
        /// </summary>
        public DisplaySize DisplaySize;

        /// <summary>
        /// FPSのカウント
        /// </summary>
        public FPSCount Fps;

        /// <summary>
        /// アンチエイリアスを使うか
        /// </summary>
        public bool UseAntiAlias;

        /// <summary>
        /// BGMプレイヤを使うか
        /// </summary>
        public bool UseBGMPlayer;

        /// <summary>
        /// Built once, on first use of the class; every reader and writer shares this object, and
        /// Reset and Save change it in place.
        /// </summary>
        public static readonly ConfigData Instance = CreateConfigData();

        static ConfigData CreateConfigData()
        {
            if (File.Exists(dataName))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));
                using (FileStream stream = new FileStream(dataName, FileMode.Open))
                {
                    return serializer.Deserialize(stream) as ConfigData;
                }
            }
            else return new ConfigData();
        }

        /// <summary>
        /// Not written to the file and worked out on each read, e.g. Medium gives 1.5.
        /// </summary>
        [XmlIgnore]
        public double DisplaySizePercent { 
            get
            { 
                return DisplaySizeConverter.GetDisplaySize(this.DisplaySize); 
            } 
        }

        [XmlIgnore]
        public int FPSNumber { 
            get 
            {
                return FPSCountConverter.GetFPS(Fps);
            } 
        }

        ConfigData()
        {
            this.Reset();
        }

        internal void Reset()
        {
            this.UpKey = Key.Up;
            this.DownKey = Key.Down;
            this.RightKey = Key.Right;
            this.LeftKey = Key.Left;
            this.OkayKey = Key.Z;
            this.CancelKey = Key.X;
            this.PauseKey = Key.P;
            this.ScreenShotKey = Key.Q;

            this.DisplaySize = DisplaySize.Small;
            this.Fps = FPSCount.FPS30;

            this.UseAntiAlias = false;
            this.UseBGMPlayer = false;
        }

        internal void Save()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ConfigData));
            // FileMode.Create empties any existing file first, so the saved XML holds only the
            // current values.
            using (FileStream stream = new FileStream(dataName, FileMode.Create))
            {
                serializer.Serialize(stream, this);
            }
        }
    }
}
