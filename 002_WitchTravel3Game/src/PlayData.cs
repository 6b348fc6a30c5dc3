/*
 * Holds a clear flag for each stage and decides which stages can be entered. The constructor gives
 * every StageFlag value a false entry. CanEnter finds each stage's rule by binding the private
 * method named CanEnter plus the enum name, caches that delegate and calls it. The first three
 * stages are always open, the next five need all three cleared, the last four open one after
 * another, and the post-clear stages follow Last4. Only Flags is serialized, so a loaded object
 * has no rule cache until CanEnter builds one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace WitchTravel3.Game
{
    [DataContract]
    sealed class PlayData
    {
        // ステージをクリアしたかのフラグ
        [DataMember]
        internal Dictionary<StageFlag, bool> Flags;
        // 指定したフラグに行けるかどうかをチェックするメソッドのリスト
        private Dictionary<StageFlag, Func<bool>> canEnterList;

        // コンストラクタ
        private PlayData()
        {
            Flags = CreateFlags();
            canEnterList = new Dictionary<StageFlag, Func<bool>>();
            Reset();
        }

        // フラグリストの作成
        private Dictionary<StageFlag, bool> CreateFlags()
        {
            Dictionary<StageFlag, bool> dic = new Dictionary<StageFlag, bool>();
            // Each enum name is parsed back into its value, so the dictionary gets one key per
            // member, all starting false.
            string[] names = Enum.GetNames(typeof(StageFlag));
            for (int i = 0; i < names.Length; i++)
            {
                dic.Add((StageFlag)Enum.Parse(typeof(StageFlag),names[i]), false);
            }
            return dic;
        }

        // 最初から
        internal void Reset()
        {
            // The keys are copied first, because assigning into the dictionary while enumerating
            // its own Keys makes the enumerator throw.
            List<StageFlag> keys = new List<StageFlag>(Flags.Keys);
            foreach (var key in keys)
            {
                Flags[key] = false;
            }
        }

        // 指定したステージが選択可能かどうかを調べる
        internal bool CanEnter(StageFlag flag)
        {
            // DataContractSerializer creates objects without running the constructor, so after a
            // load this cache is null and must be created here.
            if (this.canEnterList == null)
                this.canEnterList = new Dictionary<StageFlag, Func<bool>>();

            // 引数のフラグのメソッドがないなら
            if (!this.canEnterList .ContainsKey( flag ))
            {
                // フラグに応じたメソッドを登録する
                // The method is found by the name "CanEnter" plus the enum name, so every
                // StageFlag value needs a matching private method, or CreateDelegate throws.
                Delegate check = Delegate.CreateDelegate(typeof(Func<bool>), this, "CanEnter" + flag.ToString());
                // Each delegate is bound once and reused on later calls for the same flag.
                canEnterList.Add(flag, (Func<bool>)check);
            }

            // メソッドが登録されているのが確かなので、探索して呼び出す
            return canEnterList[flag]();
        }

        // フラグのチェック用メソッド。
        // 2周目ステージに入れるか
        private bool CanEnterSecondStage()
        {
            // For example, with Sewer and Cemetery cleared but Burning not, this is false, so
            // every stage that relies on it stays locked.
            return Flags[StageFlag.Sewer] && Flags[StageFlag.Cemetery] && Flags[StageFlag.Burning];
        }

        // 指定したステージ
        private bool CanEnterSewer() { return true; }
        private bool CanEnterCemetery() { return true; }
        private bool CanEnterBurning() { return true; }
        private bool CanEnterGirl() { return CanEnterSecondStage(); }
        private bool CanEnterCave() { return CanEnterSecondStage(); }
        private bool CanEnterAir() { return CanEnterSecondStage(); }
        private bool CanEnterForest() { return CanEnterSecondStage(); }
        private bool CanEnterFactory() { return CanEnterSecondStage(); }
        // ラストステージ1に入れるか
        private bool CanEnterLast1()
        {
            // All five second-round stages must be cleared; any single false flag keeps Last1
            // closed.
            return Flags[StageFlag.Girl] && Flags[StageFlag.Cave] && Flags[StageFlag.Air] && Flags[StageFlag.Forest] && Flags[StageFlag.Factory];
        }
        private bool CanEnterLast2() { return Flags[StageFlag.Last1]; } // ラストステージ2に入れるか
        private bool CanEnterLast3() { return Flags[StageFlag.Last2]; } // ラストステージ3に入れるか
        private bool CanEnterLast4() { return Flags[StageFlag.Last3]; } // ラストステージ4に入れるか
        // ラストステージ4のラスボスを倒したら、以下追加ステージ入場可能にする。
        private bool CanEnterAnother1() { return Flags[StageFlag.Last4]; }       // クリア後のステージ1に入れるか
        private bool CanEnterAnother2() { return Flags[StageFlag.Another1]; }   // クリア後のステージ2に入れるか
        private bool CanEnterAnother3() { return Flags[StageFlag.Another2]; }   // クリア後のステージ3に入れるか
        private bool CanEnterAnother4() { return Flags[StageFlag.Another3]; }   // クリア後のステージ4に入れるか
        private bool CanEnterAnother5() { return Flags[StageFlag.Another4]; }   // クリア後のステージ5に入れるか

        // シングルトン
        internal static PlayData Instance = new PlayData();
    }
}
