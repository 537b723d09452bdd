using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {
	[Fact]
	public void ExplodePartBlendsItsTwoPosesClamped () {
		Host.start ();
		run ("ExplodePart.ApplyExplodeOffset 0");
		Assert.Equal (new Vector3 (0, 0, 0), find ("CarPart").transform.localPosition);
		run ("ExplodePart.ApplyExplodeOffset 0.5");
		Assert.Equal ("(0.0, 1.0, 2.0)", find ("CarPart").transform.localPosition.ToString ());
		Assert.Equal (45, find ("CarPart").transform.rotation.eulerAngles.y, 3);
		run ("ExplodePart.ApplyExplodeOffset 1");
		Assert.Equal ("(2.0, 2.0, 2.0)", find ("CarPart").transform.localScale.ToString ());
		run ("ExplodePart.ApplyExplodeOffset 3");
		Assert.Equal ("(0.0, 2.0, 4.0)", find ("CarPart").transform.localPosition.ToString ());
		run ("ExplodePart.ApplyExplodeOffset -2");
		Assert.Equal ("(0.0, 0.0, 0.0)", find ("CarPart").transform.localPosition.ToString ());
	}

	[Fact]
	public void MenuStartShowsTheSavedGame () {
		PlayerPrefs.SetInt ("cash", 1234);
		PlayerPrefs.SetInt ("Level0Stars", 3);
		PlayerPrefs.SetInt ("Level8Stars", 2);
		PlayerPrefs.SetInt ("Level9Stars", 5);
		PlayerPrefs.SetInt ("racesWon", 4);
		PlayerPrefs.SetString ("playerName", "Ann");
		PlayerPrefs.SetInt ("playerIconID", 2);
		PlayerPrefs.SetInt ("selectedCar", 1);
		PlayerPrefs.SetInt ("car1paint", 3);
		PlayerPrefs.SetInt ("Car1SpeedUpgradeLevel", 1);
		Host.start ();
		run ("wait 3");
		Assert.Equal (new[] { "1234", "5", "4", "5", "Ann" }, new[] { text ("AvailableCash"), text ("PlayerStars"), text ("playerStatus3"), text ("playerStatus4"), text ("playerNameTextInStatus") });
		Assert.Equal ("playerIconSprites2", part<Image> ("playerIconImage1").sprite.name);
		Assert.Equal (new Color (0, 1, 0), part<MainMenus> ("MainMenus").CarBodyMaterials[1].color);
		Assert.Equal (0, z ("carModels1"), 2);
		Assert.Equal (234 / 320f, part<Image> ("GarageDetailsSliders1").fillAmount, 4);
		Assert.Single (Engine.objects, g => g.tag == "Ads");
		Assert.Contains ("Native ad shown", printed.ToString ());

		PlayerPrefs.SetInt ("ContinueToLevelSelection", 1);
		Engine.load (0);
		Assert.Single (Engine.objects, g => g.tag == "Ads");
		Assert.True (find ("Screens1").activeSelf);
		Engine.load (0);
		Assert.True (find ("Screens0").activeSelf);
		Assert.False (find ("Screens1").activeSelf);
	}
}
