/*
 * Tests for the per-member attribute dictionaries that attach display names, and for enemies a
 * number, to the enemy, item and trap enums. Each dictionary must hold one entry per enum member
 * with a non-empty name, and a few known entries are checked by value.
 */
using System;
using WitchTravel3.Resource;
using Xunit;

namespace WitchTravel3.Tests
{
    public class NameAttributeTests
    {
        [Fact]
        public void EnemyDictHoldsEveryMemberWithNameAndHitPoints()
        {
            var dict = EnemyDataAttribute.Dict;
            // Matching the enum's member count means no member lacks an attribute entry.
            Assert.Equal(Enum.GetValues(typeof(EnemyList)).Length, dict.Count);
            Assert.All(dict.Values, att => Assert.False(string.IsNullOrEmpty(att.Name)));
            Assert.Equal("スライム", dict[EnemyList.Slime].Name);
            Assert.Equal(1, dict[EnemyList.Slime].Number);
            // A negative value is expected here, so Number is not limited to positive counts.
            Assert.Equal(-1, dict[EnemyList.MetalRabit].Number);
            Assert.Equal(20, dict[EnemyList.DevilGod].Number);
        }

        [Fact]
        public void ItemAndTrapDictsHoldEveryMemberWithName()
        {
            Assert.Equal(Enum.GetValues(typeof(ItemList)).Length, ItemNameAttribute.Dict.Count);
            Assert.All(ItemNameAttribute.Dict.Values, att => Assert.False(string.IsNullOrEmpty(att.Name)));
            Assert.Equal("1UP", ItemNameAttribute.Dict[ItemList.OneUp].Name);
            Assert.Equal(Enum.GetValues(typeof(TrapList)).Length, TrapNameAttribute.Dict.Count);
            Assert.All(TrapNameAttribute.Dict.Values, att => Assert.False(string.IsNullOrEmpty(att.Name)));
            Assert.Equal("ジェット足場", TrapNameAttribute.Dict[TrapList.JetLift].Name);
        }
    }
}
