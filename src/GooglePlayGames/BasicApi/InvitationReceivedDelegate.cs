namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    // <summary>
    // A delegate encapsulating a callback method which is invoked when an invitation
    // has been accepted from a notification.
    // </summary>
    // <param name="invitation">The details of the invitation.</param>
    // <param name="shouldAutoAccept">
    // A value indicating whether the invitation should be
    // automatically launched or shown to the user first.
    // </param>
    public delegate void InvitationReceivedDelegate(
        Invitation invitation,
        bool shouldAutoAccept);
}
