using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The finish line's trigger: each car that crosses takes, once, the next finishing place (0 = first).
/// </summary>
public class FinishRace : MonoBehaviour {

	GamePlayManager _gamePlayManager;
	List<GameObject> finishedCars = new List<GameObject> ();

	// Use this for initialization
	void Start () {
		_gamePlayManager = FindObjectOfType<GamePlayManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider other) {
		AIControll aiCar = other.GetComponent<AIControll> ();
		bool isPlayer = other.GetComponent<playerSetupControlls> ();
		if ((!aiCar && !isPlayer) || finishedCars.Contains (other.gameObject)) {
			return;
		}
		int place = finishedCars.Count;
		finishedCars.Add (other.gameObject);

		if (aiCar) {
			// An AI racer finishes under a random name, with that name's icon.
			int nameIndex = Random.Range (0, _gamePlayManager.playerNames.Length);
			_gamePlayManager.GameOverPositions[place] = _gamePlayManager.playerNames[nameIndex];
			_gamePlayManager.AIPlayersIconID[place] = nameIndex;
			_gamePlayManager.GameOverTimes[place] = Time.time - aiCar.gameStartTime;
			_gamePlayManager.refreshGameOverScreen ();
		} else {
			_gamePlayManager.playerFinalPosition = place;
			_gamePlayManager.GameOver ();
		}
	}
}
