/*
 * Turns the DisplaySize and FPSCount choices into numbers: a scale factor of 1.0, 1.5 or 2.0, and
 * a frame rate of 30 or 60. Each lookup builds a method name from "Get" plus the enum member's
 * name and finds that private static method by reflection. It then wraps the method in a delegate
 * and caches it in a dictionary, so the reflection runs only once per value.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace WitchTravel3.Config
{
    static class DisplaySizeConverter
    {
        static readonly Dictionary<DisplaySize, Func<double>> dict = new Dictionary<DisplaySize, Func<double>>();

        static double GetSmall()
        {
            return 1.0;
        }

        static double GetMedium()
        {
            return 1.5;
        }

        static double GetBig()
        {
            return 2.0;
        }

        /// <summary>
        /// enumの値でのディスプレイ表示の%を返す
        /// </summary>
        /// <param name="size">設定値</param>
        /// <returns>%の実数</returns>
        internal static double GetDisplaySize(DisplaySize size)
        {
            if (!dict.ContainsKey(size))
            {
                Type t = typeof(DisplaySizeConverter);
                // For DisplaySize.Big the name is GetBig, so each enum member needs a method named
                // to match.
                MethodInfo m = t.GetMethod("Get" + size.ToString(), BindingFlags.Static | BindingFlags.NonPublic);
                dict.Add(size, (Func<double>)Delegate.CreateDelegate(typeof(Func<double>), null, m));
            }
            return dict[size]();
        }
    }

    static class FPSCountConverter
    {
        static readonly Dictionary<FPSCount, Func<int>> dict = new Dictionary<FPSCount, Func<int>>();

        static int GetFPS30()
        {
            return 30;
        }

        static int GetFPS60()
        {
            return 60;
        }

        /// <summary>
        /// enumの値でのFPS値を返す
        /// </summary>
        /// <param name="fps">設定値</param>
        /// <returns>FPS値</returns>
        internal static int GetFPS(FPSCount fps)
        {
            if (!dict.ContainsKey(fps))
            {
                Type t = typeof(FPSCountConverter);
                MethodInfo m = t.GetMethod("Get" + fps.ToString(), BindingFlags.Static | BindingFlags.NonPublic);
                // This follows the same pattern: FPSCount.FPS60 resolves GetFPS60, which returns
                // 60.
                dict.Add(fps, (Func<int>)Delegate.CreateDelegate(typeof(Func<int>), null, m));
            }
            return dict[fps]();
        }
    }
}
