/*
 * Declares the fixed lists the game and its map data refer to, namely enemies, items, traps,
 * facing and music, plus map tag constants. The enemy, item and trap members carry attributes with
 * a display name, and enemies also carry a number. Each member's value comes from its position,
 * counting from 0.
 */
using System.Windows;
using WitchTravel3.Config;

namespace WitchTravel3.Resource
{
    /// <summary>
    /// 出現するエネミーの一覧(最大120)
    /// </summary>
    public enum EnemyList
    {
        /// <summary>
        /// Values follow declaration order, so Slime is 0, WaveMaker is 32, MetalGuardian is 33 and
        /// DevilGod is 55. That gives 56 members in total, the same count as the Enemy0 to Enemy55
        /// image fields. Inserting a member anywhere but the end shifts every later value.
        /// </summary>
        [EnemyData("スライム", 1)]Slime,
        [EnemyData("ラット", 1)]Rat,
        [EnemyData("ピョンピョン", 1)]JumpRabit,
        [EnemyData("うわばみ", 3)]Vomiter,
        [EnemyData("フライングストーカー", 1)]FlyingStoker,
        [EnemyData("槍男", 4)]SpearMan,
        [EnemyData("鳥", 1)]Bird,
        [EnemyData("ハリネズミン", 1)]NeedleRat,
        [EnemyData("オーク", 2)]Orc,
        [EnemyData("ミミズマン", 1)]WormMan,
        [EnemyData("青ドラゴン", 1)]BlueDragon,
        [EnemyData("ジャンパー", 1)]Jumper,
        [EnemyData("ファットキャット", 1)]FatCat,
        [EnemyData("ゾンビ", 1)]Zombie,
        [EnemyData("骸骨", 1)]Skeleton,
        [EnemyData("バンシーアタイ", 1)]Banshee,
        [EnemyData("メイド", 1)]Maid,
        [EnemyData("うわばみちゃん", 1)]SwordWoman,
        [EnemyData("レディーナイト", 1)]LadyKnight,
        [EnemyData("ダッシュガール", 1)]DashGirl,
        [EnemyData("ミニガール", 3)]MiniGirl,
        [EnemyData("ルインガールズ", 1)]RuinGirls,
        [EnemyData("ボンバーマン", 1)]BomberMan,
        [EnemyData("鬼火", 1)]FireSoul,
        [EnemyData("幽霊少女", 1)]Ghost,
        [EnemyData("ガンナー", 1)]Gunner,
        /// <summary>
        /// MetalRabit is the only enemy given a negative number, -1. Every other enemy has a value
        /// from 1 to 20.
        /// </summary>
        [EnemyData("メタルピョンピョン", -1)]MetalRabit,
        [EnemyData("マタサスゾー", 1)]NeedleTrap,
        [EnemyData("ストーカー", 1)]Stoker,
        [EnemyData("マルターンJr", 3)]WoodCannonChild,
        [EnemyData("ウッドピッカー", 1)]WoodPicker,
        [EnemyData("ハコンドル", 1)]RideCondor,
        [EnemyData("ウェーブメーカー", 2)]WaveMaker,

        /// <summary>
        /// These 13 entries take values 33 to 45. Most use 10, Golem uses 20, and MetalGuardian and
        /// EarthQuaker use 5.
        /// </summary>
        [EnemyData("メタルガーディアン",5)]MetalGuardian,
        [EnemyData("アースクエイカー",5)]EarthQuaker,
        [EnemyData("ゴーレム",20)]Golem,
        [EnemyData("リベンジスライム",10)]RevengeSlime,
        [EnemyData("リベンジゾンビ",10)]RevengeZombie,
        [EnemyData("リベンジドラゴン",10)]RevengeDragon,
        [EnemyData("リベンジバンシー",10)]RevengeBanshee,
        [EnemyData("リベンジうわばみ",10)]RevengeSwordWoman,
        [EnemyData("リベンジジャンパー",10)]RevengeJumper,
        [EnemyData("リベンジキャノン",10)]RevengeCannon,
        [EnemyData("リベンジルーイン",10)]RevengeRuinRobot,
        [EnemyData("リベンジシールド",10)]RevengeShield,
        [EnemyData("リベンジハンマー",10)]RevengeHammer,

        //ボスは後半
        [EnemyData("アシッドリーウォーカー",15)]AcidWalker,
        /// <summary>
        /// The four bosses here run from AcidWalker at 46 to BossQuaker at 49, and all use 15.
        /// </summary>
        [EnemyData("ボスゴーレム",15)]BossGolem,
        [EnemyData("アミイの炎",15)]DevilFire,
        [EnemyData("ボスクエイカー",15)]BossQuaker,

        //後半ボス
        [EnemyData("女騎士レイジー",15)]Rage,
        /// <summary>
        /// Rage is 50 and MiniFortress is 54. MiniFortress is the only one of the five that uses 5
        /// rather than 15.
        /// </summary>
        [EnemyData("クレイジークラウド",15)]CrazyCloud,
        [EnemyData("マルターン",15)]WoodCannon,
        [EnemyData("巨大兵器フォートレス",15)]Fortress,
        [EnemyData("プチフォートレス",5)]MiniFortress,

        //ラスボス
        [EnemyData("魔神バアル",20)]DevilGod,
    }
    /// <summary>
    /// 出現するアイテムの一覧
    /// </summary>
    public enum ItemList
    {
        /// <summary>
        /// There are 16 items, from LifeHeal at 0 to MagicBalloon at 15, matching the 16 Item image
        /// fields. The thirteen magic entries run from MagicNormal at 3 to MagicBalloon at 15.
        /// </summary>
        [ItemName("ライフ回復")]LifeHeal,
        [ItemName("1UP")]OneUp,
        [ItemName("再開ポイント")]ContinuePoint,
        [ItemName("魔法「ノーマル」")]MagicNormal,
        [ItemName("魔法「ファイア」")]MagicFire,
        [ItemName("魔法「サンダー」")]MagicThunder,
        [ItemName("魔法「アイス」")]MagicIce,
        [ItemName("魔法「フリーズ」")]MagicFreeze,
        [ItemName("魔法「ボム」")]MagicBomb,
        [ItemName("魔法「グレネード」")]MagicGrenade,
        [ItemName("魔法「クイック」")]MagicQuick,
        [ItemName("魔法「ブーメラン」")]MagicBoomerang,
        [ItemName("魔法「ダブル」")]MagicDouble,
        [ItemName("魔法「クロス」")]MagicCross,
        [ItemName("魔法「ウェーブ」")]MagicWave,
        [ItemName("魔法「バルーン」")]MagicBalloon,
        
    }
    /// <summary>
    /// 罠の一覧
    /// </summary>
    public enum TrapList
    {
        /// <summary>
        /// There are 16 traps, from BeatupBlock at 0 to JetLift at 15, matching the 16 Trap image
        /// fields. Adding a trap therefore also needs a new sprite.
        /// </summary>
        [TrapName("ひび割れの壁")]
        BeatupBlock,
        [TrapName("明りのスイッチ")]
        LightSwitch,
        [TrapName("赤青スイッチ")]
        ColorSwitch,
        [TrapName("赤い壁")]
        RedWall,
        [TrapName("青い壁")]
        BlueWall,
        [TrapName("敵壁")]
        EnemyWall,

        /// <summary>
        /// BeltConveyer is 6 and Needle is 7. FireLauncher through DropHammer follow at 8 to 11.
        /// </summary>
        [TrapName("ベルトコンベア")]
        BeltConveyer,
        [TrapName("ニードル")]
        Needle,

        [TrapName("火炎放射機")]
        FireLauncher,
        [TrapName("ジャンピング大砲")]
        JumpCannon,
        [TrapName("スピンソー")]
        SpinSow,
        [TrapName("ドロップハンマー")]
        DropHammer,

        /// <summary>
        /// The two moving lifts are 12 and 13, and DropLift and JetLift close the list at 14 and
        /// 15.
        /// </summary>
        [TrapName("動く足場（左右）")]
        HorizonMoveLift,
        [TrapName("動く足場（上下）")]
        VerticalMoveLift,

        [TrapName("落ちる足場")]
        DropLift,
        [TrapName("ジェット足場")]
        JetLift,

    }

    /// <summary>
    /// Left is 0 and Right is 1, because no values are given explicitly.
    /// </summary>
    public enum Direction
    {
        Left,
        Right
    }

    /// <summary>
    /// There are 25 tracks, from Opening at 0 to MessageEvent at 24. Any code that stores or
    /// compares these as numbers depends on this order staying fixed.
    /// </summary>
    public enum BGMList
    {
        Opening,
        Title,
        StageSelect,
        GameOver,
        StageClear,
        Ending,
        /// <summary>
        /// The stage tracks run from SewerStage at 6 to AnotherStage at 19.
        /// </summary>
        SewerStage,
        CemeteryStage,
        BurningStage,
        GirlStage1,
        GirlStage2,
        GirlStage3,
        CaveStage,
        AirStage,
        ForestStage,
        FactoryStage,
        LastStage1,
        LastStage2,
        LastStage3,
        AnotherStage,
        /// <summary>
        /// The battle and event tracks are the last five, BossBattle1 at 20 through MessageEvent at
        /// 24.
        /// </summary>
        BossBattle1,
        BossBattle2,
        BossBattle3,
        FinalBattle,
        MessageEvent
    }

    /// <summary>
    /// ゲームで使うマップの表記
    /// </summary>
    static class MapTagList
    {
        /// <summary>
        /// マップエリア、エリアのタグ
        /// </summary>
        internal const int DoorAreaTag = 0;
        /// <summary>
        /// マップエリア、開始位置のタグ
        /// </summary>
        internal const int DoorStartTag = 1;

        /// <summary>
        ///ステージ作成画面において使う最低限の大きさ
        /// </summary>
        internal const int MinWidth = 15, MinHeight = 15;


        /// <summary>
        /// テイルドマップ上で使う、BGMを定義するプロパティ
        /// </summary>
        internal const string BGMTag = "bgm";
        /// <summary>
        /// 照明データ
        /// </summary>
        internal const string LightTag = "light";
        /// <summary>
        /// その他のデータ(背景セットとエンド)
        /// </summary>
        internal const string OtherListTag = "otherList";
        /// <summary>
        /// 出現アイテム情報
        /// </summary>
        internal const string ItemListTag = "itemList";
        /// <summary>
        /// 設置トラップ
        /// </summary>
        internal const string TrapListTag = "trapList";
        /// <summary>
        /// 出現エネミー情報
        /// </summary>
        internal const string EnemyListTag = "enemyList";

        //レイヤー関係

        /// <summary>
        /// マップチップデータ
        /// </summary>
        internal const string MapChipTag = "mapChip";
        /// <summary>
        /// 背景レイヤー名
        /// </summary>
        internal const string BackTag = "背景";
        /// <summary>
        /// 壁画像
        /// </summary>
        internal const string WallTag = "壁";

        /// <summary>
        /// マップオブジェクト
        /// </summary>
        internal const string MapObjectTag = "マップオブジェクト";
    }
}
