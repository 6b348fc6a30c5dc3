/*
 * Tests for the map loader, run against the shipped map files. MapData.Load(stage, area) reports
 * with a bool whether a map exists. A successful load fills size, music, start and end points, the
 * wall and back grids, doors, and the enemy, item and trap lists, and the first test pins all of
 * these for stage 0, area 0. The second test walks every stage row and probes for missing ones.
 */
using System.Windows;
using WitchTravel3.Resource;
using Xunit;

namespace WitchTravel3.Tests
{
    public class MapDataTests
    {
        [Fact]
        public void ShippedMapLoadsAsWritten()
        {
            var map = MapData.Instance;
            Assert.True(map.Load(0, 0));
            Assert.Equal(15, map.Width);
            Assert.Equal(20, map.TileHeight);
            Assert.Equal(BGMList.SewerStage, map.BGM);
            Assert.Equal(new Point(20, 260), map.Other.StartPoint[0]);
            Assert.Equal(new Point(120, 260), map.Other.StartPoint[1]);
            Assert.Equal(new Point(260, 260), map.Other.End);
            // Two neighbouring wall cells hold different values, which pins the grid's index order
            // as well as its contents.
            Assert.Equal(0, map.Wall[3, 13]);
            Assert.Equal(4, map.Wall[3, 14]);
            Assert.Equal(1, map.Back[0, 0]);
            // Assert.Single fails unless there is exactly one door, and it returns that door.
            var door = Assert.Single(map.Other.Door);
            Assert.Equal(1, door.Area);
            Assert.Equal(0, door.Start);
            Assert.Equal(EnemyList.Slime, Assert.Single(map.EnemyList).Kind);
            Assert.Equal(new Point(200, 260), map.EnemyList[0].Point);
            Assert.Equal(ItemList.LifeHeal, Assert.Single(map.ItemList).Kind);
            Assert.Equal(TrapList.Needle, Assert.Single(map.TrapList).Kind);
        }

        [Fact]
        public void EveryStageRowHasAMapAndAMissingOneIsFalse()
        {
            // Checks stages 0 through 16 inclusive, 17 rows, each at area 0, and each must have at
            // least one start point.
            for (int stage = 0; stage <= 16; stage++)
            {
                Assert.True(MapData.Instance.Load(stage, 0), "stage " + stage);
                Assert.NotEmpty(MapData.Instance.Other.StartPoint);
            }
            // Stage 0 has a second area but stage 3 does not. Stage 17 is past the last row. Both
            // missing cases return false rather than throwing.
            Assert.True(MapData.Instance.Load(0, 1));
            Assert.False(MapData.Instance.Load(17, 0));
            Assert.False(MapData.Instance.Load(3, 1));
        }
    }
}
