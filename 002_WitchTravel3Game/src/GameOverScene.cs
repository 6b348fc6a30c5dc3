/*
 * Plays the game-over music with a message and waits for a fresh Okay press. On that press it
 * reloads the selected stage's map at the player's continue area, resets the player with the
 * GameOver flag, puts them at the continue point, clears all shots and explosions, and returns to
 * stage select.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WitchTravel3.Resource;


namespace WitchTravel3.Game
{
    // ゲームオーバー時のシーン
    sealed class GameOverScene : Scene
    {
        internal GameOverScene() : base()
        {
            // BGMの再生
            BGMPlayer.Instance.Play(BGMList.GameOver);
            this.Children.Add(new TextSprite()
            {
                TextBrush = Brushes.Lime,
                FontSize = 20,
                Text = "ゲームオーバー",
                X = 100,
                Y = 100
            });
        }

        protected override void TimerEvent()
        {
            // Okayキーを押したらステージセレクトにスイッチ
            if (WPFKeyState.UseKeyList[UseKey.OkayKey].KeyPressEvent() == KeyPressState.StartPress)
            {
                // The reset runs before the scene switch, so stage select starts from the restored
                // map and the emptied shot and explosion lists.
                StateInit();
                // ステージセレクトに戻る
                Display.Instance.Scene = new StageSelectScene();
            }
        }

        // ゲームオーバー後のリセット
        private void StateInit()
        {
            PlayerState player = PlayerState.Instance;
            // マップの読み込み
            Resource.MapData.Instance.Load(StageSelectScene.NowSelectNum, player.ContinueArea );
            // プレイヤー・ゲームの残機・スコアのリセット
            player.Reset(PlayerState.ResetFlag.GameOver);
            // プレイヤー位置のセット
            player.Point = (Vector)player.ContinuePoint;
            // すべての弾の削除
            ShotState.PlayerList.Clear();
            // Shots from both sides are dropped so none carry over into the next play.
            ShotState.EnemyList.Clear();
            // すべての爆発エフェクトの削除
            BombState.List.Clear();
        }
    }
}
