// Stand-in for the Google Play plug-in, a sign-in service: connecting only notes the new state,
// and the screens only log that they open. No network.
using UnityEngine;

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTED
}

public class SA_Singleton<T> where T : new()
{
    static T _instance;

    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}

public class GooglePlayConnection : SA_Singleton<GooglePlayConnection>
{
    public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;

    public void connect()
    {
        Debug.Log("Google Play: connecting");
        state = GPConnectionState.STATE_CONNECTED;
    }
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public void showAchievementsUI()
    {
        Debug.Log("Google Play: achievements screen opens");
    }

    public void showLeaderBoardsUI()
    {
        Debug.Log("Google Play: leaderboards screen opens");
    }
}
