/*
 * When an OnClick message arrives, opens the Google Play achievements screen.
 */
using UnityEngine;


public class OpenAchievementsOnClick : MonoBehaviour {

	
	void OnClick () {
		SA_Singleton<GooglePlayManager>.instance.showAchievementsUI();
	
	}

}
