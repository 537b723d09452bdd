using UnityEngine;

/// <summary>
/// An AI racer: takes the track's first waypoint once the waypoints are on, counts the distance it
/// travels for the race ranking, keeps its place, and burns a nitro pickup at once.
/// </summary>
public class AIControll : MonoBehaviour {

	[HideInInspector]
	public bool gotWayPoint;
	[HideInInspector]
	public float distanceTravelled, gameStartTime, nitroUpgrade;
	[HideInInspector]
	public int racePosition;
	[HideInInspector]
	public Transform currentWayPoint;

	float nitroAvailable;
	Vector3 lastPosition;
	GamePlayManager _gamePlayManager;
	RCCCarControllerV2 _carController;

	// Use this for initialization
	void Start () {
		_gamePlayManager = FindObjectOfType<GamePlayManager> ();
		_carController = GetComponent<RCCCarControllerV2> ();
		lastPosition = transform.position;
	}

	// Update is called once per frame
	void Update () {
		GameObject wayPoints = _gamePlayManager.WayPoints[_gamePlayManager.selectedTrack];
		if (!gotWayPoint && wayPoints.activeInHierarchy && wayPoints.transform.childCount > 0) {
			currentWayPoint = wayPoints.transform.GetChild (0);
			gotWayPoint = true;
		}

		distanceTravelled += Vector3.Distance (transform.position, lastPosition);
		lastPosition = transform.position;

		// Nitro burns at 1 a second; top speed is raised by nitroUpgrade until it runs out.
		if (nitroAvailable > 0) {
			nitroAvailable -= Time.deltaTime;
			if (nitroAvailable <= 0) {
				_carController.maxspeed -= nitroUpgrade;
			}
		}
	}

	public void changePosition (int position) {
		racePosition = position;
	}

	public void RefilNitro (Vector3 position) {
		if (nitroAvailable <= 0) {
			_carController.maxspeed += nitroUpgrade;
		}
		nitroAvailable = 10;
		_gamePlayManager.regenerateNitro (position);
	}
}
