namespace WitchTravel3.Game
{
    /// <summary>
    /// Enumerates thirteen player magic kinds, beginning with Normal and ending with Balloon.
    /// </summary>
    enum PlayerMagicList
    {
        Normal,
        Fire,
        Thunder,
        Ice,
        Freeze,
        Bomb,
        Grenade,
        Quick,
        Boomerang,
        DoubleShot,
        CrossShot,
        Wave,
        Balloon
    }
}
