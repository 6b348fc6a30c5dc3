/*
 * Setting choices whose member names also serve as method and control names looked up by
 * reflection.
 */
using System.Windows;
using System.Windows.Controls;

namespace WitchTravel3.Config
{
    /// <summary>
    /// ディスプレイサイズ
    /// </summary>
    public enum DisplaySize
    {
        Small, Medium, Big,
    }


    /// <summary>
    /// FPSのカウント
    /// </summary>
    public enum FPSCount
    {
        FPS30, FPS60,
    }
}
