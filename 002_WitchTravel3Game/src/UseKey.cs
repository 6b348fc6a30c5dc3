namespace WitchTravel3.Game
{
    /// <summary>
    /// Names the eight keys the game reads, from directions to screenshots.
    /// </summary>
    enum UseKey
    {
        UpKey,
        DownKey,
        RightKey,
        LeftKey,
        OkayKey,
        CancelKey,
        PauseKey,
        ScreenShotKey
    }
}
