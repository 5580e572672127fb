namespace GooglePlayGames.BasicApi.Multiplayer
{
    // <summary>
    // A delegate which is fired when a multiplayer match is ready to launch.
    // </summary>
    // <param name="match">The match being received</param>
    // <param name="shouldAutoLaunch">
    // true if the game should immediately launch into this match, false if the
    // game should display a confirmation first.
    // </param>
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);
}
