using System.Collections.Generic;
using System.Windows;

namespace WitchTravel3.Game
{
    /// <summary>
    /// ステージ内の爆発エフェクト
    /// </summary>
    internal sealed class BombState
    {
        internal static readonly List<BombState> List = new List<BombState>();

        /// <summary>
        /// 爆発の中心
        /// </summary>
        internal Point Center;
        /// <summary>
        /// 残りのフレーム数
        /// </summary>
        internal int Time;
    }
}
