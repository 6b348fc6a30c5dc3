using System.Windows;
using System.Windows.Controls;

namespace WitchTravel3.Config
{
    /// <summary>
    /// MainWindow.xaml の相互作用ロジック
    /// </summary>
    public sealed partial class MainWindow : Window
    {
    }
}
