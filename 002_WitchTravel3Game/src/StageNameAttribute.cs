/*
 * Stage-name attribute that only passes its name to the NameAttribute base.
 */
namespace WitchTravel3.Game
{
    /// <summary>
    /// ステージ選択画面に出すステージ名
    /// </summary>
    internal sealed class StageNameAttribute : Resource.NameAttribute
    {
        internal StageNameAttribute(string name) : base(name) { }
    }
}
