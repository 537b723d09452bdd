/*
 * Turns hard hits by this car into a slow-motion crash scene. A hit faster than 10 on an
 * "AIPlayer" car makes that car light, switches off its controller and knocks it sideways, then
 * plays the crash sound and particles, adds nitro and runs SlowTime. SlowTime later restores the
 * saved masses, controllers, camera distance and time scale. GetGameObjects, called one second
 * after Start, must run before a crash is handled, because the crash code uses the sound and
 * particle objects it finds.
 */
using UnityEngine;
using System;
using System.Collections;

public class CarCrashAnim : MonoBehaviour 
{

	/// <summary>
	/// Set when SlowTime starts and cleared 5 s after it ends; while set, new crashes are ignored
	/// and LateUpdate pulls the camera out.
	/// </summary>
	private bool isSlow;

	/// <summary>
	/// Both masses are saved before the collision code overrides them, so SlowTime can put them
	/// back.
	/// </summary>
	private float carMass;
	private float aiCarMass;

	private GameObject aiCar;

	private RCCCarCamera carCamera;

	AudioSource crashSound;

	GameObject particleObject;

	RCCUIDashboardDisplay _dashboardDisplay;

	/// <summary>
	/// Flips on every AI hit so the knock-back alternates between two diagonals.
	/// </summary>
	bool isLeft = false;

	// Use this for initialization
	void Start () 
	{
		carMass = gameObject.GetComponent<Rigidbody> ().mass;

		carCamera = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<RCCCarCamera> ();
		_dashboardDisplay = FindObjectOfType<RCCUIDashboardDisplay> ();

		Invoke("GetGameObjects", 1);
	}

	public void GetGameObjects()
	{
		crashSound = GameObject.Find ("CrashSound").GetComponent<AudioSource> ();
		particleObject = GameObject.Find ("Explo");
		particleObject.SetActive (false);
	}

	// Update is called once per frame
	void LateUpdate () 
	{
		if (isSlow && !RCCCarCameraConfig.isNitroActive) 
		{
			// Eases the distance toward 10, closing about a sixth of the gap each frame at 60 fps
			// (10 × 0.0167).
			carCamera.distance = Mathf.Lerp (carCamera.distance, 10, 10 * Time.deltaTime);
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.relativeVelocity.magnitude > 10 && !isSlow) 
		{
			if (collision.collider.tag.Equals ("AIPlayer")) 
			{	
				aiCarMass = collision.gameObject.GetComponent<Rigidbody> ().mass;
				aiCar = collision.gameObject;

				aiCar.GetComponent<RCCCarControllerV2> ().enabled = false;
				// A mass of 20 lets the forces below throw the car further; SlowTime restores the
				// saved value.
				collision.gameObject.GetComponent<Rigidbody> ().mass = 20;
				Vector3 force;

				if (isLeft) 
				{
					// Rotating right by 45° about the z axis gives about (0.71, 0.71, 0); the else
					// branch gives about (-0.71, -0.71, 0).
					force = Quaternion.AngleAxis (45, Vector3.forward) * Vector3.right;
					isLeft = false;
				} 
				else 
				{
					force = Quaternion.AngleAxis (45, Vector3.forward) * Vector3.left;
					isLeft = true;
				}
					
				collision.gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * 20);
				collision.gameObject.GetComponent<Rigidbody>().AddForce(force * 200);

				crashSound.Play ();
				particleObject.SetActive (true);
				particleObject.GetComponent<ParticleSystem> ().playbackSpeed = 10.0f;
				particleObject.GetComponent<ParticleSystem> ().Play ();
				// Adds 3 nitro, capped at 10, so 9 becomes 10.
				playerSetupControlls.NitroBoostAvailable = Mathf.Clamp (playerSetupControlls.NitroBoostAvailable + 3,0,10);
				_dashboardDisplay.nitroBar.fillAmount = playerSetupControlls.NitroBoostAvailable / 10;
				StartCoroutine (SlowTime ());
			}

			if(collision.collider.tag.Equals("Untagged"))
			{
				// Only very hard hits on untagged objects count; this car is made heavy and loses
				// control until SlowTime ends.
				if(collision.relativeVelocity.magnitude > 70)
				{
					gameObject.GetComponent<Rigidbody> ().mass = 200;
					gameObject.GetComponent<RCCCarControllerV2> ().enabled = false;
					StartCoroutine (SlowTime ());
				}
			}
		}
	}

	/// <summary>
	/// Ramps the time scale from 1 to 0.1 over 0.3 s through tweenOnUpdateCallBack; TweenFastTime
	/// ramps it back.
	/// </summary>
	private void TweenSlowTime()
	{
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 1f, "to", 0.1f, "time", 0.3f,
			"onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.linear));
	}

	private void TweenFastTime()
	{
		iTween.ValueTo (this.gameObject, iTween.Hash ("from", 0.1f, "to", 1f, "time", 0.3f,
			"onupdatetarget", this.gameObject, "onupdate", "tweenOnUpdateCallBack", "easetype", iTween.EaseType.easeOutQuad));
	}

	private void tweenOnUpdateCallBack(float newValue)
	{
		Time.timeScale = newValue;
	}


	private IEnumerator SlowTime()
	{
		isSlow = true;

		Time.timeScale = 0.1f;
		
		// WaitForSeconds runs on scaled time, so at 0.1 this lasts about 3 s of real time.
		yield return new WaitForSeconds (0.3f);

		gameObject.GetComponent<Rigidbody> ().mass = carMass;
		if (aiCar != null) 
		{
			aiCar.GetComponent<Rigidbody> ().mass = aiCarMass;
			aiCar.GetComponent<RCCCarControllerV2> ().enabled = true;
		}
			
		carCamera.distance = 6;
		gameObject.GetComponent<RCCCarControllerV2> ().enabled = true;
		
		Time.timeScale = 1;
		particleObject.GetComponent<ParticleSystem> ().playbackSpeed = 1;

		// Keeps isSlow set for 5 more seconds, so a new crash can't start right away.
		StartCoroutine (EnableSlow ());
	}

	private IEnumerator EnableSlow()
	{
		yield return new WaitForSeconds (5f);
		isSlow = false;
	}
}
