/*
 * Runs the main menu scene. On wake it attaches to a persistent Ads object, reads saved progress
 * from PlayerPrefs and fills the garage, status and settings UI from it. PlayerPrefs is the shared
 * store: buy, paint, icon, name and settings handlers write keys such as "cash", "selectedCar" and
 * "Car{n}{suffix}", and loadValues reads them back on the next visit. Garage browsing slides car
 * models in and out with iTween, and a two-second lock spaces out next/back presses. Purchases
 * deduct cash and then redraw sliders and level buttons through updateCarData. Level buttons store
 * the chosen track and load a race scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

// Loads level, sets level data, manage cars and karts, change local variables

public class MainMenus : MonoBehaviour
{
	[Header ("Required UI Elements")]
	[Space (12)]
    public Image[] GarageDetailsSliders;
    public Image[] UpgradeDetailsSliders;
    /// <summary>
    /// One button per upgrade level. deactiveGameObects shows only the button at the car's saved
    /// level, so each array must be longer than the highest level ever stored.
    /// </summary>
    public Button[] AcclerationUpgradeButtons;
    public Button[] TopSpeedUpgradeButtons;
    public Button[] HandelingUpgradeButtons;
    public Button[] NitroUpgradeButtons;
    public GameObject LoadingScreens;
    public Text AvailableCash;
    public Text PlayerStars;
    public GameObject popup;
    public Text popupMessageText;
    public Image[] playerIconImage;
    public Sprite[] playerIconSprites;
    public Scrollbar StagesScrollbar;
    public Text SeasonText;
    /// <summary>
    /// onScrollValueChange recolours entries 0 to 3, and scrollStagesNew uses Length as the number
    /// of pages.
    /// </summary>
    public Image[] scrollbarDots;
    public Image[] controlButtons;
    /// <summary>
    /// Entry 0 is the buy button, whose child Text shows the unlock price. Entry 1 is the select
    /// button shown for owned cars.
    /// </summary>
    public GameObject[] SelectBuyButtons;
    public Button upgradeButton;
    public Text playerNameTextInStatus;

	[Space (12)]
	[Header ("Screens and GameObjects")]
    public GameObject[] carModels;
    public Camera animatedCamera;
    public Camera dragableCamera;

    public Color[] carPaintColors;
    public Material[] CarBodyMaterials;

    /// <summary>
    /// Number of "Level{i}Stars" keys summed into starsPlayerHas, for i from 0 to numberOfLevels -
    /// 1.
    /// </summary>
    public int numberOfLevels;

    //garage values
    int currentSelectedCar;

    //Settings values
    float masterVolume;
    float sfxVolume;
    float musicVolume;

	public GameObject[] Screens;

    string currentScreen;
    
    [Header("Player Status")]
    //Status Variables
    public Text[] playerStatus;
    
    float totalTimePlayed;
    int racesStarted;
    int racesFinished;
    int racesWon;
    int totalCashEarned;
    int upgradePurchased;

	[Space (12)]
	[Header ("Other Objects")]
	public GameObject AdsPrefab;
	public AudioSource MusicAudioSource;

    /// <summary>
    /// The car currently shown in the garage. It is written to the "selectedCar" key only when
    /// selectCar runs.
    /// </summary>
    int gurageSelectedCar;
    int selectedUpdate;

    GameObject currentCar;
    int carIndex;
    int[] carColors;
    int[,,] carsUpdateLevels = new int[6,4,3]; // [carIndex, Update Type, Update Levels]

    bool isPreviewing = true;
    int[] carPaints = new int[6];
    /// <summary>
    /// Suffix appended to "Car{n}" by buyCarUpdate. A purchase is only reflected on screen if it
    /// matches one of the four suffixes updateCarData reads.
    /// </summary>
    string upgradeMode = "AccUpgradeLevel";

    [HideInInspector]
	public int starsPlayerHas;

    Ads _ads;

    void Awake()
    {

        // Must run before continueToLevelSelection, because loadValues assigns _ads and
        // continueToLevelSelection calls _ads.showNativeAd.
        loadValues();

        currentScreen = "MainMenu";

        continueToLevelSelection();

		// Same key that MusicVolumeValue writes, so the music slider's last value is restored
		// here.
		MusicAudioSource.volume = PlayerPrefs.GetFloat ("MusicVolume", 1);
        
        // control type set setup buttons image
        if (PlayerPrefs.GetInt("ControlType", 0) == 0)
        {
			// Control type 0 uses sprites 1 and 2, any other type uses 0 and 3. This matches
			// changeControls, and controlButtonsSprites needs at least four entries.
			controlButtons[0].sprite = controlButtonsSprites [1];
			controlButtons[1].sprite = controlButtonsSprites [2];
        }
        else
        {
			controlButtons[0].sprite = controlButtonsSprites [0];
			controlButtons[1].sprite = controlButtonsSprites [3];
        }        
    }

    void continueToLevelSelection()
    {               
        Debug.Log ("show ads 1");
        _ads.showNativeAd();

        // The flag is reset before the screens are swapped, so one stored request opens stage
        // selection only once.
        if (PlayerPrefs.GetInt("ContinueToLevelSelection", 0) == 1)
        {
            PlayerPrefs.SetInt("ContinueToLevelSelection", 0);
            currentScreen = "Stage Selection";
			Screens[0].SetActive (false); // main menu screen object
			Screens[1].SetActive (true); // stage selection screen object                                  
        }
    }

    public void changeScreenName(string screenName)
    {
        currentScreen = screenName;
    }

    void LateUpdate()
    {
      
    }

    //_________________________ Garage ____________________________________-

    public void setCars()
    {
        // The saved car is shown, while the others keep whatever active state they have in the
        // scene.
        carModels[currentSelectedCar].SetActive(true);

        currentCar = carModels[PlayerPrefs.GetInt("selectedCar", 0)];

        carIndex = PlayerPrefs.GetInt("currentCar", 0);
        // Slides the car to z = 0 over three seconds. The loop below spins its first four wheels
        // 2000 degrees every five seconds, repeating.
        iTween.MoveTo(currentCar, iTween.Hash("z", 0, "time", 3, "easetype",iTween.EaseType.easeInOutQuart, "looptype", iTween.LoopType.none));
  
        for (int i = 0; i < 4; i++)
        {
            iTween.RotateTo(currentCar.transform.GetChild(1).transform.GetChild(i).gameObject, iTween.Hash("x", 2000f, "time", 5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop)); 
        }
    }
    

    //load values on game start        
    public void loadValues()
    {
        // ads variable instantiated from start up screen
        
        if (!GameObject.FindWithTag("Ads")) {

			// No Ads object exists yet, so one is created from the prefab. DontDestroyOnLoad keeps
			// it through later scene loads, and the else branch reuses it when the menu reloads.
			GameObject adMob = Instantiate (AdsPrefab);

			DontDestroyOnLoad (adMob);

			_ads = adMob.GetComponent<Ads>();
			// Both branches register this menu on the Ads object, so it refers to the menu of the
			// current scene.
			_ads._mainMenu = GetComponent<MainMenus>();
		} else {

			
			_ads = GameObject.FindWithTag("Ads").GetComponent<Ads>();
			_ads._mainMenu = GetComponent<MainMenus>();
		}

        playerNameTextInStatus.text = PlayerPrefs.GetString("playerName", "player name");

        // The garage starts on the saved selected car, so browsing begins from the player's
        // choice.
        currentSelectedCar = gurageSelectedCar = PlayerPrefs.GetInt("selectedCar", 0);
                
        setCars();

        //settings values
        masterVolume = PlayerPrefs.GetFloat("masterVolume", 1.0f);
        sfxVolume = PlayerPrefs.GetFloat("sfxVolume", 1.0f);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1.0f);
        
        // 300 is the default cash used by every cash read and write, so a new player starts with
        // 300.
        AvailableCash.text = PlayerPrefs.GetInt("cash", 300).ToString();

        starsPlayerHas = 0;
        // Stars are summed fresh on each load, so the total always matches the per-level keys; for
        // example 3 + 2 + 0 over three levels gives 5.
        for (int i = 0; i < numberOfLevels; i++)
        {
            starsPlayerHas += PlayerPrefs.GetInt("Level" + i + "Stars", 0);
        }
        PlayerStars.text = starsPlayerHas.ToString();

        

        updateCarData(currentSelectedCar);
        
        loadCarPaints();
        
        //player icon loaded
        for (int i = 0; i < playerIconImage.Length; i++)
        {
            // The saved icon index must be within playerIconSprites; it defaults to 0.
            playerIconImage[i].sprite = playerIconSprites[PlayerPrefs.GetInt("playerIconID", 0)];
        }

        //status values
        updateGameTime();
        racesStarted = PlayerPrefs.GetInt("racesStarted", 0);
        playerStatus[1].text = racesStarted.ToString();
        racesFinished = PlayerPrefs.GetInt("racesFinished", 0);
        playerStatus[2].text = racesFinished.ToString();
        racesWon = PlayerPrefs.GetInt("racesWon", 0);
        playerStatus[3].text = racesWon.ToString();
        totalCashEarned = PlayerPrefs.GetInt("totalCashEarned", 0);
        playerStatus[5].text = totalCashEarned.ToString();
        // Index 4 shows the star total computed above and is not read from its own key.
        playerStatus[4].text = starsPlayerHas.ToString();
        upgradePurchased = PlayerPrefs.GetInt("upgradePurchased", 0);
        playerStatus[6].text = upgradePurchased.ToString();
    }

    public void updateGameTime()
    {
        totalTimePlayed = PlayerPrefs.GetFloat("totalTimePlayed", 0);
        // Example: 5400 seconds gives hoursPassed 1.5 and minsPassed 90 - 60 = 30, displayed as "1
        // Hours 30 Mins". Only whole hours are taken out of the minutes.
        float hoursPassed = totalTimePlayed / 3600; //1 hour has 3600 seconds
        float minsPassed = (totalTimePlayed / 60) - ((int)hoursPassed * 60);
        playerStatus[0].text = ((int) hoursPassed).ToString() + "   Hours     " + ((int)minsPassed).ToString("0") + "   Mins";
    }

    public void selectUpdateButton(int updateIndex)
    {
        selectedUpdate = updateIndex;
    }

    /// <summary>
    /// Called with a key suffix such as "SpeedUpgradeLevel" before buyCarUpdate, so the purchase is
    /// saved against the right upgrade type.
    /// </summary>
    public void SetUpgradeMode (string setupgradeMode)
    {
        upgradeMode = setupgradeMode;
    }

    public void buyCarUpdate(int updateLevel)
    {
        // Level 1 costs 2000, level 2 costs 5000 and level 3 costs 10000. Any other level keeps
        // the 2000 default.
        int upgradePrice = 2000;
        if (updateLevel == 1)
        {
            upgradePrice = 2000;
        }
        else if (updateLevel == 2)
        {
            upgradePrice = 5000;
        }
        else if (updateLevel == 3)
        {
            upgradePrice = 10000;
        }

        int cash = PlayerPrefs.GetInt("cash", 300);

        // Cash must be strictly greater than the price: with 5000 cash a level-2 upgrade is
        // refused, while with 6000 it succeeds and leaves 1000.
        if (cash > upgradePrice)
        {
            //save highest update level for player car
            PlayerPrefs.SetInt("cash", cash - upgradePrice);
            // Stores the purchased level directly rather than adding to it, so buying level 3
            // skips levels 1 and 2.
            PlayerPrefs.SetInt("Car" + gurageSelectedCar + upgradeMode, updateLevel);
            showPopup("Item purchased and installed.");
            AvailableCash.text = PlayerPrefs.GetInt("cash", 300).ToString();

            //update upgrade purchased
            int upgradesPurchased = PlayerPrefs.GetInt("upgradePurchased", 0);
            PlayerPrefs.SetInt("upgradePurchased", upgradesPurchased + 1);

            // Redraws the sliders and level buttons from the level just saved.
            updateCarData(gurageSelectedCar);
        }
        else
        {
            showPopup("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.");
        }        
    }

    public void updateCarData(int carIndex)
    {
        //max updatevalues
        float accMaxValue = 13000.0f;
        float topSpeedMaxValue = 320.0f;
        float handlingMaxValue = 1.0f;
        float nitroMaxValue = 22.0f;

        // Slider fill is the car's stat at its saved level divided by a fixed maximum. For
        // example, an acceleration value of 6500 over 13000 fills half the bar.
        CarUpgradeData cdata = carModels[carIndex].GetComponent<CarUpgradeData>();

        int accUpgrade = PlayerPrefs.GetInt("Car" + carIndex + "AccUpgradeLevel", 0);
        // The saved level is used as an index into the CarUpgradeData arrays, so each array needs
        // an entry for every level that can be bought.
        UpgradeDetailsSliders[0].fillAmount = cdata.AcclerationUpgrades[accUpgrade] / accMaxValue;
        GarageDetailsSliders[0].fillAmount = UpgradeDetailsSliders[0].fillAmount;
        deactiveGameObects(AcclerationUpgradeButtons, accUpgrade);
        
        int speedUpgrade = PlayerPrefs.GetInt("Car" + carIndex + "SpeedUpgradeLevel", 0);
        UpgradeDetailsSliders[1].fillAmount = cdata.TopSpeedUpgrades[speedUpgrade] / topSpeedMaxValue;
        GarageDetailsSliders[1].fillAmount = UpgradeDetailsSliders[1].fillAmount;
        deactiveGameObects(TopSpeedUpgradeButtons, speedUpgrade);
        
        int handlUpgrade = PlayerPrefs.GetInt("Car" + carIndex + "HandelUpgradeLevel", 0);
        UpgradeDetailsSliders[2].fillAmount = cdata.HandlingUpgrades[handlUpgrade] / handlingMaxValue;
        GarageDetailsSliders[2].fillAmount = UpgradeDetailsSliders[2].fillAmount;
        deactiveGameObects(HandelingUpgradeButtons, handlUpgrade);
        
        int nitroUpgrade = PlayerPrefs.GetInt("Car" + carIndex + "NitroUpgradeLevel", 0);
        UpgradeDetailsSliders[3].fillAmount = cdata.NitroUpgrades[nitroUpgrade] / nitroMaxValue;
        GarageDetailsSliders[3].fillAmount = UpgradeDetailsSliders[3].fillAmount;
        deactiveGameObects(NitroUpgradeButtons, nitroUpgrade);
    }

    void deactiveGameObects(Button[] arr, int activeIndex)
    {
        //deactive all buttons and activate current car update level button
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i].gameObject.SetActive(false);
        }
        // activeIndex must be below arr.Length. Every button is hidden first, so only this one
        // remains visible.
        arr[activeIndex].gameObject.SetActive(true);
    }

    public void showPopup (string messageText)
    {
        popup.SetActive(true);
        popupMessageText.text = messageText;
    }
    
    //on body paint button tap
    public void ChangeCarPaint (int paintIndex)
    {
        // Saved per car and applied to that car's material right away. loadCarPaints reapplies the
        // saved value on the next load.
        PlayerPrefs.SetInt("car" + gurageSelectedCar + "paint", paintIndex);
        CarBodyMaterials[gurageSelectedCar].color = carPaintColors[paintIndex];
    }

    public void loadCarPaints()
    {
        //load player car paint
        for (int i = 0; i < carPaints.Length; i++)
        {
            // A car with no saved paint uses its own index as its colour, so carPaintColors needs
            // at least six entries.
            carPaints[i] = PlayerPrefs.GetInt("car"+i+"paint", i);
            CarBodyMaterials[i].color = carPaintColors[carPaints[i]];
        }
    }

    public void moveInCar (GameObject car)
    {
        car.SetActive(true);
        Vector3 newPos = car.transform.position;
        // The car is placed behind the stage at z = -55 before the tween brings it to z = 0 over
        // three seconds.
        newPos.z = -55;
        car.transform.position = newPos;
        for (int i = 0; i < 4; i++)
        {
            iTween.RotateTo(car.transform.GetChild(1).transform.GetChild(i).gameObject, iTween.Hash("x", 2000f, "time", 5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        }
        iTween.MoveTo(car, iTween.Hash("z", 0, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "looptype", iTween.LoopType.none));
    }

    public void moveOutCar (GameObject car, GameObject currentCar)
    {
        // The outgoing car is handed to disableCar, which hides it when its tween completes.
        for (int i = 0; i < 4; i++)
        {
            iTween.RotateTo(car.transform.GetChild(1).transform.GetChild(i).gameObject, iTween.Hash("x", 2000f, "time", 2, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.loop));
        }
        iTween.MoveTo(car, iTween.Hash("z", 20, "time", 3, "easetype", iTween.EaseType.easeInOutQuart, "looptype", iTween.LoopType.none, "oncomplete", "disableCar", "oncompletetarget", gameObject, "oncompleteparams", car));
    }

    bool isNextEnable = true;

    public void enableNext()
    {
        isNextEnable = true;
    }

    public void disableCar (GameObject car)
    {
        car.SetActive(false);
    }

    public void gurageNextBackCar(bool isForward)
    {
        // Presses are ignored while the lock is held. The early return skips the Invoke below, and
        // the Invoke already pending still releases the lock.
        if (!isNextEnable)
        {
            return;
        }
        isNextEnable = false;

        currentCar = carModels[gurageSelectedCar];
        if (isForward)
        {
            // Forward stops at index 5, the last of the six cars. Pressing at the end still takes
            // the lock for two seconds.
            if (gurageSelectedCar < 5)
            {
                gurageSelectedCar++;

                moveInCar(carModels[gurageSelectedCar]);
                moveOutCar(currentCar, carModels[gurageSelectedCar]);

                updateCarData(gurageSelectedCar);
                carModels[gurageSelectedCar].SetActive(true);

                // A stored value of 1 means owned, because buyCar writes 1. The default 0 means
                // locked, except that car 0 is never treated as locked.
                int carLockedStatus = PlayerPrefs.GetInt("CarLockedStatus" + gurageSelectedCar, 0);
                if (gurageSelectedCar != 0 && carLockedStatus == 1)
                {
                    SelectBuyButtons[0].SetActive(false);
                    SelectBuyButtons[1].SetActive(true);
                    upgradeButton.interactable = true;
                }
                else
                {
                    SelectBuyButtons[0].SetActive(true);
                    SelectBuyButtons[1].SetActive(false);
                    upgradeButton.interactable = false;
                    // Unlock price is the car index times 2000, so car 3 shows 6000, the same
                    // figure buyCar charges.
                    SelectBuyButtons[0].transform.GetComponentInChildren<Text>().text = (gurageSelectedCar * 2000).ToString();
                }

                if (gurageSelectedCar == 0)
                {
                    upgradeButton.interactable = true;
                }

            }
        }
        else
        {
            if (gurageSelectedCar > 0)
            {
                gurageSelectedCar--;

                moveInCar(carModels[gurageSelectedCar]);

                moveOutCar(currentCar, carModels[gurageSelectedCar]);

                updateCarData(gurageSelectedCar);
                carModels[gurageSelectedCar].SetActive(true);

                int carLockedStatus = PlayerPrefs.GetInt("CarLockedStatus" + gurageSelectedCar, 0);
                if (gurageSelectedCar != 0 && carLockedStatus == 1)
                {
                    SelectBuyButtons[0].SetActive(false);
                    SelectBuyButtons[1].SetActive(true);
                    upgradeButton.interactable = true;
                }
                else
                {
                    SelectBuyButtons[0].SetActive(true);
                    SelectBuyButtons[1].SetActive(false);
                    upgradeButton.interactable = false;
                    SelectBuyButtons[0].transform.GetComponentInChildren<Text>().text = (gurageSelectedCar * 2000).ToString();
                }

                // Car 0 is always owned, so this overrides the buy-button state set just above.
                if (gurageSelectedCar == 0)
                {
                    upgradeButton.interactable = true;
                    SelectBuyButtons[0].SetActive(false);
                    SelectBuyButtons[1].SetActive(true);
                }
            }
        }

        // Releases the lock after two seconds. The slide tweens last three seconds, so the next
        // press can start before the outgoing car is hidden.
        Invoke("enableNext", 2);
    }

    public void buyCar(int carPrice)
    {
        //increase number of cars player has
        //save data player has car and available cash
        int cash = PlayerPrefs.GetInt("cash", 300);
        // Example: with car 2 shown the price is 4000. Cash must be strictly above it, so 4000
        // cash is refused.
        int carUnlockPrice = gurageSelectedCar * 2000;
        if (carUnlockPrice < cash)
        {
            showPopup("Vehicle has been unlocked, Enjoy racing.");
            PlayerPrefs.SetInt("cash", cash - carUnlockPrice);

            // Marks the car as owned. gurageNextBackCar reads this key to show the select button
            // instead of the buy button.
            PlayerPrefs.SetInt("CarLockedStatus" + gurageSelectedCar, 1);

            upgradeButton.interactable = true;

            SelectBuyButtons[0].SetActive(false);
            SelectBuyButtons[1].SetActive(true);
            AvailableCash.text = PlayerPrefs.GetInt("cash", 300).ToString();

        }
        else
        {
            showPopup("Can not buy, insufficient Cash, please win races or watch reward video to earn cash.");
        }
    }

    void changeCarInGurage(int selectedCarIndex)
    {

    }

    public void selectCar()
    {
        // Saved for loadValues and setCars, which start the garage on this car next time.
        PlayerPrefs.SetInt("selectedCar", gurageSelectedCar);
    }

    public void loadLevel(int levelIndex)
    {
        // The native ad is removed before any scene load, even when the index matches neither
        // branch.
        _ads.destroyNativeAd();

        // Indices 0 and 1 load build scene 1, indices 2 to 8 load build scene 2, and any other
        // index loads nothing. The track index is stored for the loaded scene to read.
        if (levelIndex < 2)
        {
			LoadingScreens.SetActive(true);
            PlayerPrefs.SetInt("selectedTrack", levelIndex);
            SceneManager.LoadScene(1);
        }
        else if (levelIndex < 9)
        {
			LoadingScreens.SetActive (true);
            PlayerPrefs.SetInt("selectedTrack", levelIndex);
            SceneManager.LoadScene(2);
        }

    }

    public void playerIcon(int iconIndex)
    {
        for (int i = 0; i < playerIconImage.Length; i++)
        {
            playerIconImage[i].sprite = playerIconSprites[iconIndex];
        }
        
        // The icon images are updated immediately, and the index is saved for loadValues.
        PlayerPrefs.SetInt("playerIconID", iconIndex);
    }

    //__________________________ Settings _______________________________________
    public void VolumeSliderValue(Slider volSlider)
    {
        PlayerPrefs.SetFloat("Volume", volSlider.value);
        print(volSlider.value);
    }

    public void SFXVolumeValue(Slider volSlider)
    {
        PlayerPrefs.SetFloat("SFXVolume", volSlider.value);
        // AudioListener.volume is a global setting, so this slider scales every sound, music
        // included.
        AudioListener.volume = volSlider.value;
    }


    public void MusicVolumeValue(Slider volSlider)
    {
        // Applied at once and saved under the key Awake reads at startup.
        PlayerPrefs.SetFloat("MusicVolume", volSlider.value);
        MusicAudioSource.volume = volSlider.value;
    }


    //Change Controls ____________________________________________________________

	public Sprite[] controlButtonsSprites;

    public void changeControls(int controlType)
    {
		// Saved, then the two button images are swapped to mark which control type is active.
		PlayerPrefs.SetInt ("ControlType", controlType);

        if (controlType == 0)
        {
			controlButtons[0].sprite = controlButtonsSprites [1];
			controlButtons[1].sprite = controlButtonsSprites [2];
        }
        else
        {
			controlButtons[0].sprite = controlButtonsSprites [0];
			controlButtons[1].sprite = controlButtonsSprites [3];
        }
    }

    public void quitGame()
    {
        Application.Quit();
    }

    //reward video

    public void showRewardVideo()
    {
        // The ad is only requested when the advertising service reports the "rewardedVideo"
        // placement as ready; otherwise the popup explains why nothing plays.
        if (UnityEngine.Advertisements.Advertisement.IsReady("rewardedVideo"))
        {
            _ads.showVideoAd();
        }
        else
        {
            popup.SetActive(true);
            popupMessageText.text = "Video Ad not available at the moment, try again later.";
        }
    }

    public void RewardPlayer()
    {
        // Adds 300 to both the spendable cash and the lifetime earnings total, then refreshes the
        // cash label.
        int cash = PlayerPrefs.GetInt("cash", 300);
        int totalCashEarned = PlayerPrefs.GetInt("totalCashEarned", 0);
        PlayerPrefs.SetInt("totalCashEarned", totalCashEarned + 300);
        popup.SetActive(true);
        popupMessageText.text = "You have been rewarded 300 cash.";
        PlayerPrefs.SetInt("cash", cash + 300);
        AvailableCash.text = PlayerPrefs.GetInt("cash", 300).ToString();
    }


    //______________________ Level Selection __________________________________________________

    public void scrollStagesNew(bool isForward)
    {
        if (isForward)
        {
            // One step is a page plus a quarter page. With four dots that is 0.25 + 0.0625 =
            // 0.3125.
            StagesScrollbar.value += (1.0f / scrollbarDots.Length) + (1.0f / scrollbarDots.Length) / 4.0f;
        }
        else
        {
            StagesScrollbar.value -= (1.0f / scrollbarDots.Length) + (1.0f / scrollbarDots.Length) / 4.0f;
        }
    }

    public void scrollStages(bool isForward)
    {
        if (isForward)
        {
            // Forward moves 0 to 0.31, 0.31 to 0.64, 0.64 to 0.95, and 0.95 stays at 0.95.
            if (StagesScrollbar.value < 0.29f)
            {
                StagesScrollbar.value = 0.31f;
            }
            else if (StagesScrollbar.value > 0.3f && StagesScrollbar.value < 0.6f)
            {
                StagesScrollbar.value = 0.64f;
            }
            else
            {
                StagesScrollbar.value = 0.95f;
            }
        }
        else
        {
            // Backward moves 0.95 to 0.64, 0.64 to 0.31 and 0.31 to 0, and from the first page it
            // wraps to 0.95.
            if (StagesScrollbar.value >= 0 && StagesScrollbar.value < 0.29f)
            {
                StagesScrollbar.value = 0.95f;
            }
            else if (StagesScrollbar.value > 0.29f && StagesScrollbar.value < 0.6f)
            {
                StagesScrollbar.value = 0f;
            }
            else if (StagesScrollbar.value > 0.6f && StagesScrollbar.value < 0.9f)
            {
                StagesScrollbar.value = 0.31f;
            }
            else
            {
                StagesScrollbar.value = 0.64f;
            }
        }
    }

    public void onScrollValueChange()
    {
        // Bands are below 0.2, 0.3 to 0.6, 0.61 to 0.9 and above 0.9. Each scrollStages target (0,
        // 0.31, 0.64, 0.95) falls in exactly one band. Values between bands leave the dots and
        // title as they were.
        if (StagesScrollbar.value < 0.2f)
        {
            scrollbarDots[0].color = new Color(0, 0.5f, 1);
            scrollbarDots[1].color = new Color(1, 1, 1);
            scrollbarDots[2].color = new Color(1, 1, 1);
            scrollbarDots[3].color = new Color(1, 1, 1);

            SeasonText.text = "The Grean Land";
        }
        else if (StagesScrollbar.value >= 0.3f && StagesScrollbar.value < 0.6f)
        {
            scrollbarDots[0].color = new Color(1, 1, 1);
            scrollbarDots[1].color = new Color(0, 0.5f, 1);
            scrollbarDots[2].color = new Color(1, 1, 1);
            scrollbarDots[3].color = new Color(1, 1, 1);

            SeasonText.text = "Season 2 - Skyline";
        }
        else if (StagesScrollbar.value > 0.61f && StagesScrollbar.value < 0.9f)
        {
            scrollbarDots[0].color = new Color(1, 1, 1);
            scrollbarDots[1].color = new Color(1, 1, 1);
            scrollbarDots[2].color = new Color(0, 0.5f, 1);
            scrollbarDots[3].color = new Color(1, 1, 1);

            SeasonText.text = "Mountain Hills";

        }
        else if (StagesScrollbar.value > 0.9f)
        {
            scrollbarDots[0].color = new Color(1, 1, 1);
            scrollbarDots[1].color = new Color(1, 1, 1);
            scrollbarDots[2].color = new Color(1, 1, 1);
            scrollbarDots[3].color = new Color(0, 0.5f, 1);

            SeasonText.text = "The Air port";
        }
    }

    public void RateUs()
    {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.speedgame");
    }

    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void savePlayerName (Text inputField)
    {
        // Saved under the key that loadValues reads into the status screen's name text.
        PlayerPrefs.SetString("playerName", inputField.text);
        print(inputField.text);

    }
}
