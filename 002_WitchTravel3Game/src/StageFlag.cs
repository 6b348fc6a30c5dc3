/*
 * Lists seventeen stages, each with a display name given through StageName. A member's position is
 * its stage number, because selected numbers are cast straight to this type. PlayData looks up
 * each member's entry rule by its name, so a renamed or added member needs a matching CanEnter
 * method.
 */
namespace WitchTravel3.Game
{
    // クリアしたステージのフラグ
    enum StageFlag
    {
        [StageName("下水道のステージ")]
        Sewer,
        [StageName("墓地のステージ")]
        Cemetery,
        [StageName("炎のステージ")]
        Burning,
        [StageName("女の子のステージ")]
        Girl,
        [StageName("洞窟のステージ")]
        Cave,
        [StageName("空中ステージ")]
        Air,
        [StageName("森のステージ")]
        Forest,
        [StageName("工場のステージ")]
        Factory,
        [StageName("ラストステージ1")]
        Last1,
        [StageName("ラストステージ2")]
        Last2,
        [StageName("ラストステージ3")]
        Last3,
        [StageName("ラストステージ4")]
        Last4,
        [StageName("クリア後のステージ1")]
        Another1,
        [StageName("クリア後のステージ2")]
        Another2,
        [StageName("クリア後のステージ3")]
        Another3,
        [StageName("クリア後のステージ4")]
        Another4,
        /// <summary>
        /// Another5 opens once Another4 is cleared, and no entry rule depends on Another5 itself.
        /// </summary>
        [StageName("クリア後のステージ5")]
        Another5
    }
}
