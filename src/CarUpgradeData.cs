using UnityEngine;

public class CarUpgradeData : MonoBehaviour {
	
	public int carIndex;
	public float[] AcclerationUpgrades;
	public float[] TopSpeedUpgrades ;
	public float[] HandlingUpgrades;
	public float[] NitroUpgrades;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
