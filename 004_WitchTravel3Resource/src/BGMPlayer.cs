/*
 * Plays background music through one WPF MediaPlayer and restarts from the beginning whenever the
 * track ends. Play always stops and closes the current track first, and opens the new file only
 * when the config allows BGM. The file path is resolved against the current directory, so a track
 * keeps playing across calls that do not call Play or Stop.
 */
using System;
using System.IO;
using System.Windows.Media;
using WitchTravel3.Config;

namespace WitchTravel3.Resource
{
    /// <summary>
    /// 「リソース/音楽/曲名.mp3」をループ再生する。設定でBGMプレイヤを使うときだけ鳴らす
    /// </summary>
    public sealed class BGMPlayer
    {
        public static readonly BGMPlayer Instance = new BGMPlayer();

        private const string root = "リソース/音楽/";
        private const string extension = ".mp3";
        private readonly MediaPlayer player = new MediaPlayer();

        private BGMPlayer()
        {
            // 曲が終わったら頭から
            player.MediaEnded += (sender, e) =>
            {
                player.Position = TimeSpan.Zero;
                player.Play();
            };
        }

        public void Play(BGMList bgm)
        {
            Stop();
            if (!ConfigData.Instance.UseBGMPlayer) return;
            player.Open(new Uri(Path.GetFullPath(root + bgm.ToString() + extension)));
            player.Play();
        }

        public void Stop()
        {
            player.Stop();
            player.Close();
        }
    }
}
