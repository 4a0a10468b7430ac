using UnityEngine;

[ExecuteInEditMode]
public class GridSnap: MonoBehaviour {
	
	void Update () {
		
	}
}
