/*
 * Places this UI element over a world target each frame by mapping it through the main camera's
 * viewport into the UI camera.
 */
using UnityEngine;

public class HUDFollowObject : MonoBehaviour {
	
	Camera gameCamera;
	Camera uiCamera;
	
	public Transform followTarget;
	public Vector3 offset;
	Transform cacheTransform;
	
	void Start() {
		gameCamera = Camera.mainCamera;
		uiCamera = GameObject.Find("Camera").camera;
		cacheTransform = transform;
	}
	
	void Update() {
		
		
		Vector3 pos = gameCamera.WorldToViewportPoint(followTarget.position);
		transform.position = uiCamera.ViewportToWorldPoint(pos+offset);
		
		Vector3 selfpos = cacheTransform.localPosition;
		// Flooring the local position to whole units and zeroing z keeps the element on the UI
		// plane.
		selfpos.x = Mathf.FloorToInt(selfpos.x);
		selfpos.y = Mathf.FloorToInt(selfpos.y);
		selfpos.z = 0;
		cacheTransform.localPosition = selfpos;
		transform.localScale = new Vector3(1,1,1);
		
	}
	
}
