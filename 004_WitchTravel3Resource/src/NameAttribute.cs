/*
 * Base for attributes that give enum members a display name, with a helper that maps each member
 * of an enum to its attribute. Each subclass builds its static Dict once, when that class is first
 * used, so later lookups are plain dictionary reads. EnemyDataAttribute also carries a number that
 * StageScene uses as an enemy's starting Life.
 */
using System;
using System.Collections.Generic;

namespace WitchTravel3.Resource
{
    /// <summary>
    /// enumのメンバーに付ける名前の属性
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class NameAttribute : Attribute
    {
        public string Name { get; }

        protected NameAttribute(string name)
        {
            Name = name;
        }

        /// <summary>
        /// enumの全メンバーから、付いている属性への辞書を作る。メンバー名でフィールドを探す
        /// </summary>
        protected static Dictionary<TEnum, TAtt> CreateDict<TEnum, TAtt>()
            where TEnum : struct
            where TAtt : NameAttribute
        {
            var dict = new Dictionary<TEnum, TAtt>();
            var type = typeof(TEnum);
            foreach (var name in Enum.GetNames(type))
            {
                // Finds the member's field by name and reads its TAtt attribute; a member without
                // one maps to null. Two names with the same value parse to the same key and make
                // Add throw.
                dict.Add((TEnum)Enum.Parse(type, name), GetCustomAttribute(type.GetField(name), typeof(TAtt)) as TAtt);
            }
            return dict;
        }
    }

    /// <summary>
    /// エネミーの名前と体力
    /// </summary>
    public sealed class EnemyDataAttribute : NameAttribute
    {
        public static readonly Dictionary<EnemyList, EnemyDataAttribute> Dict = CreateDict<EnemyList, EnemyDataAttribute>();

        /// <summary>
        /// 体力。-1は倒せない
        /// </summary>
        public int Number { get; }

        public EnemyDataAttribute(string name, int number) : base(name)
        {
            // StageScene reads this as an enemy's starting Life.
            Number = number;
        }
    }

    /// <summary>
    /// アイテムの名前
    /// </summary>
    public sealed class ItemNameAttribute : NameAttribute
    {
        public static readonly Dictionary<ItemList, ItemNameAttribute> Dict = CreateDict<ItemList, ItemNameAttribute>();

        public ItemNameAttribute(string name) : base(name) { }
    }

    /// <summary>
    /// 罠の名前
    /// </summary>
    public sealed class TrapNameAttribute : NameAttribute
    {
        public static readonly Dictionary<TrapList, TrapNameAttribute> Dict = CreateDict<TrapList, TrapNameAttribute>();

        public TrapNameAttribute(string name) : base(name) { }
    }
}
