/*
 * Holds the single shared player state that the stage reads and changes each frame: position,
 * restart area and point, life, remaining lives, score, magic and invincibility frames. Reset
 * picks a private method by name through reflection. The three reset methods build on each other,
 * so GameOver also does the Miss reset and All also does the GameOver reset. Counting SafeTime
 * down is left to the caller.
 */
using System.Reflection;
using System.Windows;
using WitchTravel3.Resource;

namespace WitchTravel3.Game
{
    /// <summary>
    /// プレイヤーの状態(位置・再開位置・ライフ・残機・スコア)。描画は持たない
    /// </summary>
    internal sealed class PlayerState
    {
        internal enum ResetFlag
        {
            /// <summary>
            /// はじめから・つづきから。すべて最初に戻す
            /// </summary>
            All,
            /// <summary>
            /// ミス。ライフを満タンにする
            /// </summary>
            Miss,
            /// <summary>
            /// ゲームオーバー。ライフを満タンにし、残機とスコアを最初に戻す
            /// </summary>
            GameOver
        }

        internal static class Const
        {
            internal const int MaxLife = 5;
            internal const int StartRest = 3;
            /// <summary>
            /// ダメージを受けた後の無敵時間(フレーム)
            /// </summary>
            internal const int SafeTime = 60;
        }

        /// <summary>
        /// The private constructor runs ResetAll, so the first use starts from the full initial
        /// state.
        /// </summary>
        internal static readonly PlayerState Instance = new PlayerState();

        /// <summary>
        /// エリア内の位置(ピクセル)
        /// </summary>
        internal Vector Point;
        /// <summary>
        /// ミス・ゲームオーバーで再開するエリアと位置
        /// </summary>
        internal int ContinueArea;
        internal Point ContinuePoint;
        internal int Life;
        /// <summary>
        /// 残機
        /// </summary>
        internal int Rest;
        internal int Score;
        internal PlayerMagicList Magic;
        /// <summary>
        /// 残りの無敵時間。ステージが毎フレーム減らす
        /// </summary>
        internal int SafeTime;

        private PlayerState()
        {
            Reset(ResetFlag.All);
        }

        /// <summary>
        /// フラグの名前の「Reset」メソッドを呼ぶ
        /// </summary>
        internal void Reset(ResetFlag flag)
        {
            // The method name is built from the enum member, so Miss gives ResetMiss, and
            // NonPublic lets GetMethod find the private methods. A new ResetFlag member needs a
            // matching private ResetX method; otherwise GetMethod returns null and Invoke throws.
            GetType().GetMethod("Reset" + flag.ToString(), BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }

        private void ResetMiss()
        {
            Life = Const.MaxLife;
            SafeTime = 0;
        }

        private void ResetGameOver()
        {
            ResetMiss();
            Rest = Const.StartRest;
            Score = 0;
        }

        private void ResetAll()
        {
            ResetGameOver();
            // Only a full reset moves the player and the restart point back to area 0 at the
            // origin; the Miss and GameOver resets keep both.
            Point = new Vector();
            ContinueArea = 0;
            ContinuePoint = new Point();
            Magic = PlayerMagicList.Normal;
        }

        /// <summary>
        /// ミスした時、残機があれば一つ使う
        /// </summary>
        /// <returns>残機がなければfalse(ゲームオーバー)</returns>
        internal bool Miss()
        {
            // With Rest 3 this leaves 2 and returns true; at 0 nothing changes and false signals
            // game over.
            if (Rest == 0) return false;
            Rest--;
            return true;
        }

        /// <summary>
        /// エネミー・敵の弾・痛い罠に触れた。無敵時間でなければライフを一つ減らし、しばらく無敵になる
        /// </summary>
        internal void Damage()
        {
            // While SafeTime is positive, further hits are ignored; each hit that counts restarts
            // it at 60 frames.
            if (SafeTime > 0) return;
            Life--;
            SafeTime = Const.SafeTime;
        }

        /// <summary>
        /// アイテムを取った。再開ポイントは取ったエリアと場所を再開位置にする
        /// </summary>
        internal void TakeItem(ItemList item, int area, Point place)
        {
            // Any item other than LifeHeal, OneUp and ContinuePoint falls to the last branch as a
            // magic item, so the member two after MagicNormal sets Magic to the PlayerMagicList
            // value 2.
            if (item == ItemList.LifeHeal) Life = Const.MaxLife;
            else if (item == ItemList.OneUp) Rest++;
            else if (item == ItemList.ContinuePoint)
            {
                ContinueArea = area;
                ContinuePoint = place;
            }
            // 魔法のアイテムは同じ順のPlayerMagicList(MagicNormalがNormal)
            else Magic = (PlayerMagicList)(item - ItemList.MagicNormal);
        }
    }
}
