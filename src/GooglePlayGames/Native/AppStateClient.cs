using GooglePlayGames.OurUtils;

namespace GooglePlayGames.Native
{
    // <summary>
    // Represents an interface to the underlying native autonomous cloud storage system.
    // </summary>
    internal interface AppStateClient
    {
        // <summary>See BasicApi.AppState.LoadState(OnStateLoadedListener)</summary>
        void LoadState(int slot, BasicApi.OnStateLoadedListener listener);

        // <summary>See BasicApi.AppState.UpdateState(OnStateLoadedListener, byte[])</summary>
        void UpdateState(int slot, byte[] data, BasicApi.OnStateLoadedListener listener);
    }
}
