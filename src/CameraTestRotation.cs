using UnityEngine;

public class CameraTestRotation: MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		Quaternion rotation = new Quaternion (this.gameObject.transform.rotation.x, this.gameObject.transform.rotation.y
			, this.gameObject.transform.rotation.z, this.gameObject.transform.rotation.w);
		// Adds 5 degrees per second around x, so one full turn takes 72 seconds.
		rotation *= Quaternion.AngleAxis (5.0f * Time.deltaTime, Vector3.right);
		this.gameObject.transform.rotation = rotation;
	}
}
