/*
 * Gives platforms without app state an AppStateClient whose load and update both throw
 * NotImplementedException at once, so the listener is never called and callers must handle the
 * exception.
 */
namespace GooglePlayGames.Native
{
    using System;
    using GooglePlayGames.BasicApi;

    internal class UnsupportedAppStateClient : AppStateClient
    {
        public void LoadState(int slot,
            OnStateLoadedListener listener)
        {
            throw new NotImplementedException(
                "App State is not supported on this platform.");
        }

        public void UpdateState(int slot, byte[] data,
            OnStateLoadedListener listener)
        {
            throw new NotImplementedException(
                "App State is not supported on this platform.");
        }
    }
}
