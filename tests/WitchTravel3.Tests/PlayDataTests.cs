/*
 * Tests for stage progression and its persistence. Clear sets cleared flags directly on the shared
 * PlayData.Instance. CanEnter is checked as each round of stages is finished: an entry opens only
 * once every required earlier stage is cleared. SaveData.Save and Load are checked to write and
 * read these flags through data.xml. Both tests end with Reset so the shared state does not leak
 * between tests.
 */
using System.IO;
using WitchTravel3.Game;
using Xunit;

namespace WitchTravel3.Tests
{
    public class PlayDataTests
    {
        const string saveFile = "data.xml";

        /// <summary>
        /// Clear only ever sets flags to true. Un-clearing a stage needs Reset.
        /// </summary>
        static void Clear(params StageFlag[] flags)
        {
            foreach (var flag in flags) PlayData.Instance.Flags[flag] = true;
        }

        [Fact]
        public void StagesOpenRoundByRound()
        {
            var play = PlayData.Instance;
            play.Reset();
            Assert.True(play.CanEnter(StageFlag.Sewer) && play.CanEnter(StageFlag.Cemetery) && play.CanEnter(StageFlag.Burning));
            Clear(StageFlag.Sewer, StageFlag.Cemetery);
            // Two of the three first-round stages are not enough. Girl opens only after Burning is
            // also cleared.
            Assert.False(play.CanEnter(StageFlag.Girl));
            Clear(StageFlag.Burning);
            Assert.True(play.CanEnter(StageFlag.Girl) && play.CanEnter(StageFlag.Factory));

            // Four of the five second-round stages are cleared, so Last1 stays shut until Factory
            // follows.
            Clear(StageFlag.Girl, StageFlag.Cave, StageFlag.Air, StageFlag.Forest);
            Assert.False(play.CanEnter(StageFlag.Last1));
            Clear(StageFlag.Factory);
            Assert.True(play.CanEnter(StageFlag.Last1));

            // The Last stages open one at a time. The Another line stays shut after Last1 to Last3
            // and opens once Last4 is cleared.
            Assert.False(play.CanEnter(StageFlag.Last2));
            Clear(StageFlag.Last1, StageFlag.Last2, StageFlag.Last3);
            Assert.True(play.CanEnter(StageFlag.Last4));
            Assert.False(play.CanEnter(StageFlag.Another1));
            Clear(StageFlag.Last4, StageFlag.Another1, StageFlag.Another2, StageFlag.Another3);
            Assert.True(play.CanEnter(StageFlag.Another4));
            Assert.False(play.CanEnter(StageFlag.Another5));
            play.Reset();
        }

        [Fact]
        public void ClearedFlagSurvivesSaveAndLoad()
        {
            // With no file present, Load must return false.
            File.Delete(saveFile);
            Assert.False(SaveData.Load());

            PlayData.Instance.Reset();
            Clear(StageFlag.Sewer, StageFlag.Cemetery, StageFlag.Burning, StageFlag.Cave);
            SaveData.Save();
            // Resetting before Load makes the flags checked below come from the file, not from
            // memory.
            PlayData.Instance.Reset();

            Assert.True(SaveData.Load());
            Assert.True(PlayData.Instance.Flags[StageFlag.Cave]);
            Assert.False(PlayData.Instance.Flags[StageFlag.Air]);
            // the loaded data was built without its constructor, and still answers CanEnter
            Assert.True(PlayData.Instance.CanEnter(StageFlag.Girl));
            File.Delete(saveFile);
            PlayData.Instance.Reset();
        }
    }
}
