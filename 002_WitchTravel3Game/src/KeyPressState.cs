namespace WitchTravel3.Game
{
    /// <summary>
    /// Tracks a key's state in one tick: untouched, just pressed, or held.
    /// </summary>
    enum KeyPressState
    {
        Not,
        StartPress,
        Pressing
    }
}
