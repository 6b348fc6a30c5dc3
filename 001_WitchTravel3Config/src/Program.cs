/*
 * Entry point that shows the settings window modally until it closes.
 */
using System;
using System.Windows;

namespace WitchTravel3.Config
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            MainWindow w = new MainWindow();
            w.ShowDialog();
        }
    }
}
