/*
 * When an OnClick message arrives, opens the Google Play leaderboards screen.
 */
using UnityEngine;


public class OpenLeaderboardOnClick : MonoBehaviour {

	void OnClick () {
		SA_Singleton<GooglePlayManager>.instance.showLeaderBoardsUI();
		
	}

}
