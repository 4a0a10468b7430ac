/*
 * Rounds the object's position to whole units every frame, in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GridSnap: MonoBehaviour {
	
	void Update () {
		Vector3 pos = transform.position;
		transform.position = new Vector3 (Mathf.Round (pos.x), Mathf.Round (pos.y), Mathf.Round (pos.z));
	}
}
