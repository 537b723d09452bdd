using UnityEngine;

/// <summary>
/// The player's car: counts the distance it travels for the race ranking, refills nitro from pickups and
/// burns it while the nitro button is held.
/// </summary>
public class playerSetupControlls : MonoBehaviour {

	[HideInInspector]
	public float distanceTravelled, nitroUpgrade;

	// The player's nitro, 0 to 10; the dashboard bar shows it as NitroBoostAvailable / 10.
	public static float NitroBoostAvailable;

	Vector3 lastPosition;
	GamePlayManager _gamePlayManager;
	RCCCarControllerV2 _carController;
	RCCUIDashboardDisplay _dashboardDisplay;

	// Use this for initialization
	void Start () {
		_gamePlayManager = FindObjectOfType<GamePlayManager> ();
		_carController = GetComponent<RCCCarControllerV2> ();
		_dashboardDisplay = FindObjectOfType<RCCUIDashboardDisplay> ();
		lastPosition = transform.position;
	}

	// Update is called once per frame
	void Update () {
		distanceTravelled += Vector3.Distance (transform.position, lastPosition);
		lastPosition = transform.position;

		if (RCCCarCameraConfig.isNitroActive) {
			NitroBoostAvailable = Mathf.Clamp (NitroBoostAvailable - Time.deltaTime, 0, 10);
			_dashboardDisplay.nitroBar.fillAmount = NitroBoostAvailable / 10;
			if (NitroBoostAvailable <= 0) {
				useNitro (false);
			}
		}
	}

	public void RefilNitro (Vector3 position) {
		NitroBoostAvailable = 10;
		_dashboardDisplay.nitroBar.fillAmount = NitroBoostAvailable / 10;
		_gamePlayManager.regenerateNitro (position);
	}

	// Nitro button held down (true) and let go (false): raises top speed by nitroUpgrade while nitro lasts.
	public void useNitro (bool isActive) {
		if (isActive && NitroBoostAvailable > 0 && !RCCCarCameraConfig.isNitroActive) {
			RCCCarCameraConfig.isNitroActive = true;
			_carController.maxspeed += nitroUpgrade;
		} else if (!isActive && RCCCarCameraConfig.isNitroActive) {
			RCCCarCameraConfig.isNitroActive = false;
			_carController.maxspeed -= nitroUpgrade;
		}
	}
}
