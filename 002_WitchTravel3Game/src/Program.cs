using System;

namespace WitchTravel3.Game
{
    internal static class Program
    {
        /// <summary>
        /// Logical size before scaling; the scene background and the scroll start point both use
        /// it.
        /// </summary>
        public const int WindowWidth = 450;

        public const int WindowHeight = 412;

        public const string Name = "魔法少女は３度目の旅に出る";

        public const string Version = "ver 1.0";

        public const string Author = "制作　サンプル作者";

        /// <summary>
        /// WPF and Windows Forms both need a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Start();
        }

        private static void Start()
        {
            var display = Display.Instance;
            display.Scene = Scene.CreateStartScene();
            display.Show();
        }

        internal const bool IsDebugMode = true;
    }
}
