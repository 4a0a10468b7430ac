/*
 * On start, asks the Google Play connection singleton to connect when it is disconnected.
 */
using UnityEngine;


public class ConnectToGP : MonoBehaviour {

	// Use this for initialization
	void Start () {

		if(GooglePlayConnection.state == GPConnectionState.STATE_DISCONNECTED) {
			SA_Singleton<GooglePlayConnection>.instance.connect();	
		}

	}


}
