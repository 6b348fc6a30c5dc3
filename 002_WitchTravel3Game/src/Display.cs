/*
 * Owns the game window and the frame timer as one shared instance for the whole run. It builds a
 * fixed-size Windows Forms window scaled by the configured display factor and embeds a WPF surface
 * in it through an HwndSource. On each timer tick it calls MainLoop on whichever scene is current.
 * Assigning Scene swaps both the scene that is ticked and the visual that is shown, so scenes move
 * on by setting Display.Instance.Scene. A scene must be set before Show, since the first tick
 * reads it.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Threading;

namespace WitchTravel3.Game
{
    /// <summary>
    /// ゲームの画面表示
    /// </summary>
    internal sealed class Display
    {
        internal static readonly Display Instance = new Display();
        private readonly Form form;
        private readonly HwndSource hwnd;
        private readonly DispatcherTimer timer;
        private Scene scene;

        private Display()
        {
            form = CreateMainForm();
            hwnd = CreateHwndSource(form.Handle, form.Width, form.Height);
            timer = CreateTimer();
        }

        /// <summary>
        /// メインのフォームを作成
        /// </summary>
        private Form CreateMainForm()
        {
            var sizePercent = Config.ConfigData.Instance.DisplaySizePercent;
            // The factor multiplies the logical 450 by 412 size. A factor of 2 gives a 900 by 824
            // client area, which matches the scale transform each scene applies.
            var width = (int)(Program.WindowWidth * sizePercent);
            var height = (int)(Program.WindowHeight * sizePercent);
            return new Form
            {
                Icon = Icon.ExtractAssociatedIcon(Assembly.GetEntryAssembly().Location),
                ClientSize = new Size(width, height),
                FormBorderStyle = FormBorderStyle.FixedSingle,
                MaximizeBox = false,
                Text = Program.Name,
            };
        }

        /// <summary>
        /// The style combines the Win32 WS_CHILD and WS_VISIBLE flags, so the WPF surface is drawn
        /// as a visible child inside the form's window.
        /// </summary>
        private HwndSource CreateHwndSource(IntPtr windowHandle, int width, int height) => new HwndSource(new HwndSourceParameters(null, width, height)
        {
            ParentWindow = windowHandle,
            WindowStyle = 0x40000000 | 0x10000000    
        });

        private DispatcherTimer CreateTimer()
        {
            // For example, 50 frames per second gives a 20 ms interval.
            var newTimer = new DispatcherTimer()
            {
                Interval = TimeSpan.FromMilliseconds(1000 / Config.ConfigData.Instance.FPSNumber)
            };
            newTimer.Tick += (sender, e) => Scene.MainLoop();
            return newTimer;
        }

        /// <summary>
        /// 設定の倍率で拡大した画面の大きさ
        /// </summary>
        internal Size ClientSize => form.ClientSize;

        internal Scene Scene
        {
            get { return scene; }
            set
            {
                scene = value;
                hwnd.RootVisual = value;
            }
        }

        internal void Show()
        {
            timer.Start();
            // ShowDialog blocks until the window closes, so the timer runs for the window's
            // lifetime and is stopped afterwards.
            form.ShowDialog();
            timer.Stop();
        }
    }
}
