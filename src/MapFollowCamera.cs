/*
 * Places this object at height 622 above the Player-tagged object each late frame, copying its
 * rotation; it keeps searching until one exists.
 */
using UnityEngine;

public class MapFollowCamera : MonoBehaviour
{
	Transform playerObj;
    public Camera thisCamera;
	void Start()
    {
        
    }

	void LateUpdate()
	{
		if (!playerObj) {

			playerObj = GameObject.FindWithTag ("Player")?.transform;
		} else {

			transform.position = new Vector3 (playerObj.position.x, 622, playerObj.position.z);
			transform.rotation = playerObj.rotation;
		}

	}
}
