/*
 * Entry point that shows the data window as a blocking modal dialog with crisp pixel rendering.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace WitchTravel3.MapDesign
{
   internal static class Program
   {
      [STAThread]
      static void Main()
      {
         var window = new MapObjectDataWindow();

         // These settings are set on the window and inherited by its content, so scaled images
         // stay blocky and unsmoothed.
         RenderOptions.SetBitmapScalingMode(window, BitmapScalingMode.NearestNeighbor);
         RenderOptions.SetEdgeMode(window, EdgeMode.Aliased);

         window.ShowDialog();
      }
   }
}
