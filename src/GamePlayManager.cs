/*
 * Runs one race. On start it reads the chosen track and car from PlayerPrefs, spawns random AI
 * cars and the player's car at the track's start points, tunes them from the player's upgrade
 * levels, and scatters nitro pickups along the waypoints. Each LateUpdate it shows the race clock
 * and ranks the five cars by distance travelled, with index 4 being the player. FinishRace fills
 * the results arrays as cars cross the line and calls GameOver when the player finishes, which
 * awards stars and cash by place. Pause, restart and menu methods reset the time scale and load
 * scenes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class GamePlayManager : MonoBehaviour {
	public Camera MainCamera;
	public GameObject goText;
	[HideInInspector]
	public int selectedTrack;
	public GameObject[] carsPrefabs;
	public GameObject[] AICarsPrefabs;
	public GameObject[] InitialPositions;
	public GameObject[] WayPoints;
	public GameObject[] BreakPoints;
	public GameObject nitroPrefab;
	public Text gameTimeText, gamePlayPlayerPositionText;
	/// <summary>
	/// GameOverTimes, GameOverPositions and AIPlayersIconID are indexed by finishing place 0–4; a
	/// zero time, an empty name or icon 99 marks a place not yet filled.
	/// </summary>
	[HideInInspector]
	public float[] GameOverTimes;
	[HideInInspector]
	public string[] GameOverPositions;
	[Header("Game Over UI Elements")]
	public GameObject gameOverScreen;
	public Image playerIconImage;
	public Text playerNameText,playerTimeText;
	public Image playerPositionImage;
	public Image[] playerStars;
	public Text CashAward;
	public Image[] AIPlayerIconImages;
	public Text[] AIPlayerNameTexts;
	public Text[] AIPlayerTimeTexts;

	public GameObject pauseScreen;
	public GameObject loadingScreen;

	public Sprite[] playerIconSprites;
	public Sprite[] positionSprites;
	public string[] playerNames;

	public AudioSource MusicAudioSource;
	public GameObject PlayerControlsUI;
	public GameObject wrongwayObject;

	GameObject ControlPlayer ;
	/// <summary>
	/// Four AI slots, and the ranking reads all four, so each start-position object needs five
	/// children.
	/// </summary>
	GameObject[] AIPlayers= new GameObject[4];
	AIControll[] AIControlledPlayers = new AIControll[4];
	float gameTime,gameStartTime;
	int[] playerCarUpgrades = new int[4];
	int playerGamePosition;
	[HideInInspector]
	public bool isGamePlay,isPaused;
	[HideInInspector]
	public int[] AIPlayersIconID = {99,99,99,99,99};
	Ads _ads;
	int selectedCar;
	[HideInInspector]
	public int playerFinalPosition;
	CarUpgradeData _CUD;
	Queue<Vector3> InstPos = new Queue<Vector3> ();
	// Use this for initialization
	void Start () {
		GameOverTimes = new float[5];
		GameOverPositions = new string[]{string.Empty, string.Empty, string.Empty, string.Empty, string.Empty} ;
		int totalRaces = PlayerPrefs.GetInt("racesStarted",0);
		PlayerPrefs.SetInt("racesStarted",totalRaces+1);
		// StartGamePlay must run before placeNitroObjects, because it sets selectedTrack, which
		// picks the waypoint set.
		StartGamePlay();
		placeNitroObjects();
		AudioListener.volume = PlayerPrefs.GetFloat("Volume",1);
		MusicAudioSource.volume = PlayerPrefs.GetFloat("MusicVolume",1);
		Invoke("DisableGo",2f); 
	}

	 void DisableGo(){
		goText.SetActive(false);
	}
	void LateUpdate(){
		if( isGamePlay && !isPaused){
		gameTime = Time.time - gameStartTime;
		// The cast applies before the division: 75.256 s gives minutes 75/60 = 1, seconds 75-60 =
		// 15, hundreds 25.6 formatted "26", shown as "1:15:26"; seconds are not zero-padded.
		int minutes = (int) gameTime /60;
		int seconds = (int) gameTime - (minutes *60);
		float hundreds = gameTime - ((int) gameTime);
			gameTimeText.text = minutes.ToString()+":"+seconds.ToString()+":"+(hundreds*100).ToString("00");
		// Ranking starts only once the first AI car reports a waypoint.
		if(AIControlledPlayers[0].gotWayPoint){
			float[] trackeddistanceTravelled = new float[5] ;
			int[] rankedCarIndices = new int[5];
				for(int i=0; i<trackeddistanceTravelled.Length ; i++){
						if(i != 4){
							trackeddistanceTravelled[i] = AIControlledPlayers[i].distanceTravelled;
						}else{
							trackeddistanceTravelled[i] = ControlPlayer.GetComponent<playerSetupControlls>().distanceTravelled;	
						}
					}
				// Each pass takes the index of the largest remaining distance and sets that entry
				// to -1 so it is not picked again; ties go to the lower index. For example,
				// {3,10,1,7,5} ranks AI1, AI3, player, AI0, AI2.
				for(int i=0; i<trackeddistanceTravelled.Length ; i++){
					rankedCarIndices[i] = System.Array.IndexOf(trackeddistanceTravelled,Mathf.Max(trackeddistanceTravelled));
					trackeddistanceTravelled[rankedCarIndices[i]] = -1;
					assignPosition(rankedCarIndices[i],i);
				}
			}
		}	

	}

	/// <summary>
	/// Positions are 0-based; the player's label adds 1, so position 2 shows "POS: 3/5".
	/// </summary>
	void assignPosition(int carIndex,int CarPosition){
		if(carIndex != 4){
		AIControlledPlayers[carIndex].changePosition(CarPosition);
		}else{
			playerGamePosition = CarPosition;
			gamePlayPlayerPositionText.text = "POS: "+(CarPosition+1).ToString()+"/5";
		}
	}

	public GameObject createRandomAICars(Transform trans){
		return Instantiate(AICarsPrefabs[Random.Range(0,AICarsPrefabs.Length)],trans.position,trans.rotation);

	}
	public void StartGamePlay(){
		if(GameObject.FindWithTag("Ads").GetComponent<Ads>()){
			_ads = GameObject.FindWithTag("Ads").GetComponent<Ads>();
		}
		selectedTrack = PlayerPrefs.GetInt("selectedTrack",1);
		selectedCar = PlayerPrefs.GetInt("selectedCar",0);
		gameStartTime = Time.time;
		isGamePlay = true;
		 playerCarUpgrades[0] = PlayerPrefs.GetInt("Car"+selectedCar.ToString()+"AccUpgradeLevel",0);
		 playerCarUpgrades[1] = PlayerPrefs.GetInt("Car"+selectedCar.ToString()+"SpeedUpgradeLevel",0);
		 playerCarUpgrades[2] = PlayerPrefs.GetInt("Car"+selectedCar.ToString()+"HandelUpgradeLevel",0);
		 playerCarUpgrades[3] = PlayerPrefs.GetInt("Car"+selectedCar.ToString()+"NitroUpgradeLevel",0);
		// The last child of the track's start-position object is the player's spawn; every earlier
		// child gets a random AI car.
		for(int i=0 ; i<InitialPositions[selectedTrack].transform.childCount ; i++){
			if(i != InitialPositions[selectedTrack].transform.childCount - 1){
			AIPlayers[i] = createRandomAICars(InitialPositions[selectedTrack].transform.GetChild(i));
				AIPlayers[i].name = "AICar"+i.ToString();
			AIControlledPlayers[i] = AIPlayers[i].GetComponent<AIControll>();
				AIControlledPlayers[i].changePosition(i);
				// Seeding each AI's distance with its slot index makes the AI values start
				// distinct.
				AIControlledPlayers[i].distanceTravelled = i;
				AIControlledPlayers[i].gameStartTime = Time.time; //set same as player

				AIPlayers[i].GetComponent<RCCCarControllerV2>().canControl = true;
				AIPlayers[i].GetComponent<RCCCarControllerV2>().KillOrStartEngine();

			}else{
				ControlPlayer = Instantiate(carsPrefabs[selectedCar],InitialPositions[selectedTrack].transform.GetChild(i).position,InitialPositions[selectedTrack].transform.GetChild(i).rotation);
				_CUD = ControlPlayer.GetComponent<CarUpgradeData>();
				// Stored upgrade levels index the car's CarUpgradeData arrays, so each level must
				// be below its array's length; slots 0, 1 and 3 feed torque, top speed and nitro.
				ControlPlayer.GetComponent<RCCCarControllerV2>().engineTorque = _CUD.AcclerationUpgrades[playerCarUpgrades[0]];
				ControlPlayer.GetComponent<RCCCarControllerV2>().maxspeed= _CUD.TopSpeedUpgrades[playerCarUpgrades[1]];
				ControlPlayer.GetComponent<playerSetupControlls>().nitroUpgrade = _CUD.NitroUpgrades[playerCarUpgrades[3]];
				// ControlType 0, which is also the default, steers by accelerometer; any other
				// value turns that off.
				if(PlayerPrefs.GetInt("ControlType",0) == 0){
					ControlPlayer.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
				}else{
					ControlPlayer.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
				}
				ControlPlayer.GetComponent<RCCCarControllerV2>().canControl = true;
				ControlPlayer.GetComponent<RCCCarControllerV2>().KillOrStartEngine();
				
				MainCamera.GetComponent<RCCCamManager>().enabled = true;
				MainCamera.GetComponent<RCCCamManager>().target = ControlPlayer.transform;
				MainCamera.GetComponent<RCCCarCamera>().playerCar = ControlPlayer.transform;

			}
		}
		// setAICars reads _CUD, which is set only when the player's car spawns in the loop above,
		// so it must come after that loop.
		setAICars();
		WayPoints[selectedTrack].SetActive(true);
		BreakPoints[selectedTrack].SetActive(true); 
	}

	public void setAICars(){
		for(int i=0;i<InitialPositions[selectedTrack].transform.childCount - 1 ; i++){
			// Each AI gets a random torque within 1000 of the player's, a top speed within 20 of
			// it, and the player's nitro value, so opponents scale with the player's upgrades.
			AIPlayers[i].GetComponent<RCCCarControllerV2>().engineTorque = Random.Range(_CUD.AcclerationUpgrades[playerCarUpgrades[0]]+1000, _CUD.AcclerationUpgrades[playerCarUpgrades[0]]-1000);
			AIPlayers[i].GetComponent<RCCCarControllerV2>().maxspeed= Random.Range(_CUD.TopSpeedUpgrades[playerCarUpgrades[1]]+20, _CUD.TopSpeedUpgrades[playerCarUpgrades[1]]-20);
			AIPlayers[i].GetComponent<AIControll>().nitroUpgrade = _CUD.NitroUpgrades[playerCarUpgrades[3]];
		}
	}

	public void placeNitroObjects(){
		for(int i=0; i<WayPoints[selectedTrack].transform.childCount ; i++){
			Vector3 wayPointPos = WayPoints[selectedTrack].transform.GetChild(i).position;
			// Integer Random.Range excludes 10, so only 8 or 9 pass: a 2-in-10 chance per
			// waypoint, with the pickup placed 1.24 above it.
			if(Random.Range(0,10) > 7){
			Instantiate(nitroPrefab,new Vector3(wayPointPos.x,wayPointPos.y+1.24f,wayPointPos.z),nitroPrefab.transform.rotation);
			}
		}
	}

	/// <summary>
	/// Positions queue in call order and every Invoke waits the same 3 seconds, so each dequeue
	/// takes the oldest pending position.
	/// </summary>
	public void regenerateNitro(Vector3 position){
		InstPos.Enqueue(position);
		Invoke("instantiateNitro",3.0f);
	}

	public void instantiateNitro(){
		Instantiate(nitroPrefab,InstPos.Dequeue(),nitroPrefab.transform.rotation);
	}
	public void GameOver(){
		// The isGamePlay check makes stats, rewards and screen setup happen once per race;
		// clearing it also stops the LateUpdate clock.
		if(isGamePlay){
			PlayerControlsUI.SetActive(false);
		int totalRacesFinished = PlayerPrefs.GetInt("racesFinished",0);
			PlayerPrefs.SetInt("racesFinished",totalRacesFinished+1);
		isGamePlay = false;
		gameOverScreen.SetActive(true);
			playerIconImage.sprite = playerIconSprites[PlayerPrefs.GetInt("playerIconID",0)];
			playerNameText.text = PlayerPrefs.GetString("playerName","You");
			playerPositionImage.sprite = positionSprites[playerFinalPosition];
			// The player's icon goes into the results row for their own place; that place keeps
			// icon ID 99, so refreshGameOverScreen never overwrites it.
			AIPlayerIconImages[playerFinalPosition].sprite = playerIconSprites[PlayerPrefs.GetInt("playerIconID",0)];
			int cash = PlayerPrefs.GetInt("cash",300);
			int totalCashEarned = PlayerPrefs.GetInt("totalCashEarned",0);
			// Place p shows 5-p stars and earns (5-p)*100 cash; third place (p = 2) gets 3 stars
			// and 300. A win stores 5 stars, and other places raise the stored count only if it is
			// lower.
			switch(playerFinalPosition){
			case 0:
				PlayerPrefs.SetInt("Level"+selectedTrack.ToString()+"Stars",5);
				setGameOverStars(5);
				PlayerPrefs.SetInt("cash",cash+500);
				CashAward.text = "500";
				PlayerPrefs.SetInt("totalCashEarned",totalCashEarned+500);
				int totalWon = PlayerPrefs.GetInt("racesWon",0);
				PlayerPrefs.SetInt("racesWon",totalWon+1);
				break;
			case 1:
				if(PlayerPrefs.GetInt("Level"+selectedTrack.ToString()+"Stars",0) < 4){
					PlayerPrefs.SetInt("Level"+selectedTrack.ToString()+"Stars",4);
				}
				setGameOverStars(4);
				PlayerPrefs.SetInt("cash",cash+400);
				CashAward.text = "400";
				PlayerPrefs.SetInt("totalCashEarned",totalCashEarned+400);
				break;
			case 2:
				if(PlayerPrefs.GetInt("Level"+selectedTrack.ToString()+"Stars",0) < 3){
					PlayerPrefs.SetInt("Level"+selectedTrack.ToString()+"Stars",3);
				}
				setGameOverStars(3);
				PlayerPrefs.SetInt("cash",cash+300);
				CashAward.text = "300";
				PlayerPrefs.SetInt("totalCashEarned",totalCashEarned+300);
				break;
			case 3:
				if(PlayerPrefs.GetInt("Level"+selectedTrack.ToString()+"Stars",0) < 2){
					PlayerPrefs.SetInt("Level"+selectedTrack.ToString()+"Stars",2);
				}setGameOverStars(2);
				PlayerPrefs.SetInt("cash",cash+200);
				CashAward.text = "200";
				PlayerPrefs.SetInt("totalCashEarned",totalCashEarned+200);
				break;
			case 4:
				if(PlayerPrefs.GetInt("Level"+selectedTrack.ToString()+"Stars",0) < 1){
					PlayerPrefs.SetInt("Level"+selectedTrack.ToString()+"Stars",1);
				}
				setGameOverStars(1);
				PlayerPrefs.SetInt("cash",cash+100);
				CashAward.text = "100";
				PlayerPrefs.SetInt("totalCashEarned",totalCashEarned+100);
				break;
			}
		// Fills in AI rows already finished before the player crossed the line.
		refreshGameOverScreen();
		gameTime = Time.time - gameStartTime;
		int minutes = (int) gameTime /60;
		int seconds = (int) gameTime - (minutes *60);
		float hundreds = gameTime - ((int) gameTime);
			playerTimeText.text = minutes.ToString()+":"+seconds.ToString()+":"+(hundreds*100).ToString("00");
		}
	}
	public void refreshGameOverScreen(){
		for(int i=0;i<AIPlayerNameTexts.Length;i++){
			// Rows still holding their unfilled marker are left untouched, so this can run after
			// each AI finish without clearing earlier rows.
			if(GameOverPositions[i] != string.Empty){
				AIPlayerNameTexts[i].text = GameOverPositions[i];
			}
			if(AIPlayersIconID[i] != 99){
				AIPlayerIconImages[i].sprite = playerIconSprites[AIPlayersIconID[i]];
			}
			if(GameOverTimes[i] != 0){
				float gameTime = GameOverTimes[i];
				int minutes = (int) gameTime /60;
				int seconds = (int) gameTime - (minutes *60);
				float hundreds = gameTime - ((int) gameTime);
				AIPlayerTimeTexts[i].text = minutes.ToString()+":"+seconds.ToString()+":"+(hundreds*100).ToString("00");
			}
		}
	}

	void setGameOverStars(int numberOfStars){
		// Only the first numberOfStars images turn opaque white; the rest keep their look.
		for(int i=0;i<numberOfStars;i++){
			playerStars[i].color = new Color(1,1,1,1);
		}
	}

	public void pauseGame(){
		isPaused = true;
		// Time scale 0 freezes scaled time and physics until resumeGame sets it back to 1.
		Time.timeScale = 0;
		pauseScreen.SetActive(true);
	}

	public void resumeGame(){
		isPaused = false;
		Time.timeScale = 1;
		pauseScreen.SetActive(false);
	}

	public void restartGame(){
		loadingScreen.SetActive(true);
		isPaused = false;
		// The time scale is reset before loading so the new scene does not start frozen after a
		// pause.
		Time.timeScale = 1;
		loadingScreen.SetActive(true);
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		// LoadScene completes on the next frame, so this ad call still runs in the current one.
		_ads.showInterstitial();
	}
	public void backToMenu(){
		isPaused = false;
		Time.timeScale = 1;
		loadingScreen.SetActive(true);
		SceneManager.LoadScene(0);
		_ads.showUnityVideo();
		loadingScreen.SetActive(true);
	}

	public void continueToLevelSelection(){
		isPaused = false;
		Time.timeScale = 1;
		PlayerPrefs.SetInt("ContinueToLevelSelection",1);
		loadingScreen.SetActive(true);
		SceneManager.LoadScene(0);
		_ads.showUnityVideo();
		loadingScreen.SetActive(true);
	}



}
