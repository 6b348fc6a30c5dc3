/*
 * Tests for the shared player state. Reset is checked with each of its flags (All, Miss, GameOver)
 * to see which fields it restores. Played first puts every field on a non-default value, so a
 * field that is left alone can be told apart from one that was reset. Other tests check rest
 * counting on Miss, the safety period after Damage, and the effect of each item.
 */
using System.Windows;
using WitchTravel3.Game;
using WitchTravel3.Resource;
using Xunit;

namespace WitchTravel3.Tests
{
    public class PlayerStateTests
    {
        /// <summary>
        /// Returns the singleton itself, not a copy, so every test mutates the same shared object.
        /// </summary>
        static PlayerState Played()
        {
            var player = PlayerState.Instance;
            player.Reset(PlayerState.ResetFlag.All);
            player.Point = new Vector(40, 60);
            player.ContinueArea = 1;
            player.ContinuePoint = new Point(20, 260);
            player.Life = 1;
            player.Rest = 1;
            player.Score = 500;
            player.Magic = PlayerMagicList.Fire;
            return player;
        }

        [Fact]
        public void ResetAllStartsOver()
        {
            var player = Played();
            player.Reset(PlayerState.ResetFlag.All);
            // A default Vector and Point are zero, so All returns the position and continue point
            // to the origin.
            Assert.Equal(new Vector(), player.Point);
            Assert.Equal(0, player.ContinueArea);
            Assert.Equal(new Point(), player.ContinuePoint);
            Assert.Equal(PlayerState.Const.MaxLife, player.Life);
            Assert.Equal(PlayerState.Const.StartRest, player.Rest);
            Assert.Equal(0, player.Score);
            Assert.Equal(PlayerMagicList.Normal, player.Magic);
        }

        [Fact]
        public void ResetMissFillsLifeOnly()
        {
            var player = Played();
            // Miss refills Life only. Rest, Score and the continue area keep the values Played
            // gave them.
            player.Reset(PlayerState.ResetFlag.Miss);
            Assert.Equal(PlayerState.Const.MaxLife, player.Life);
            Assert.Equal(1, player.Rest);
            Assert.Equal(500, player.Score);
            Assert.Equal(1, player.ContinueArea);
        }

        [Fact]
        public void ResetGameOverFillsLifeAndRestoresRestAndScore()
        {
            var player = Played();
            player.Reset(PlayerState.ResetFlag.GameOver);
            Assert.Equal(PlayerState.Const.MaxLife, player.Life);
            Assert.Equal(PlayerState.Const.StartRest, player.Rest);
            Assert.Equal(0, player.Score);
            // GameOver resets Rest and Score but keeps the continue point, so play resumes where
            // the player last reached.
            Assert.Equal(new Point(20, 260), player.ContinuePoint);
        }

        [Fact]
        public void MissSpendsALifeUntilNoneAreLeft()
        {
            var player = Played();
            // With Rest at 1, Miss returns true and uses it up. At 0, Miss returns false and Rest
            // does not go negative.
            Assert.True(player.Miss());
            Assert.Equal(0, player.Rest);
            Assert.False(player.Miss());
            Assert.Equal(0, player.Rest);
        }

        [Fact]
        public void DamageCostsOneLifePointThenSafety()
        {
            var player = PlayerState.Instance;
            player.Reset(PlayerState.ResetFlag.All);
            // The first hit costs one life point and starts a safety period, so the second hit
            // straight after does nothing. Clearing SafeTime lets the third hit cost another
            // point.
            player.Damage();
            player.Damage();
            Assert.Equal(PlayerState.Const.MaxLife - 1, player.Life);
            player.SafeTime = 0;
            player.Damage();
            Assert.Equal(PlayerState.Const.MaxLife - 2, player.Life);
        }

        [Fact]
        public void ItemsChangeThePlayer()
        {
            var player = Played();
            // Life goes from 1 back up to MaxLife.
            player.TakeItem(ItemList.LifeHeal, 0, new Point());
            Assert.Equal(PlayerState.Const.MaxLife, player.Life);
            player.TakeItem(ItemList.OneUp, 0, new Point());
            Assert.Equal(2, player.Rest);
            // A continue-point item takes its area and position from the arguments, here area 2 at
            // (100, 260).
            player.TakeItem(ItemList.ContinuePoint, 2, new Point(100, 260));
            Assert.Equal(2, player.ContinueArea);
            Assert.Equal(new Point(100, 260), player.ContinuePoint);
            // Played had set Fire, so this shows MagicNormal switches the magic back.
            player.TakeItem(ItemList.MagicNormal, 0, new Point());
            Assert.Equal(PlayerMagicList.Normal, player.Magic);
            player.TakeItem(ItemList.MagicBalloon, 0, new Point());
            Assert.Equal(PlayerMagicList.Balloon, player.Magic);
        }
    }
}
