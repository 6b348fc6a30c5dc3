/*
 * Represents a flying shot as an image, a top-left position and a per-frame velocity. Player and
 * enemy shots live in two static lists that outlive a scene, and EnterDoor clears them when
 * changing area.
 */
using System.Collections.Generic;
using System.Windows;
using WitchTravel3.Resource;

namespace WitchTravel3.Game
{
    /// <summary>
    /// ステージ内で飛んでいる弾
    /// </summary>
    internal sealed class ShotState
    {
        internal static readonly List<ShotState> PlayerList = new List<ShotState>();
        internal static readonly List<ShotState> EnemyList = new List<ShotState>();

        internal ImageResource Image;
        internal Vector Point;
        /// <summary>
        /// 1フレームに進む量
        /// </summary>
        internal Vector Speed;

        internal Rect Rect => new Rect((Point)Point, Image.ShowSize);
    }
}
