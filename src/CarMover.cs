/*
 * Runs a garage car showcase with iTween. The stored car slides in along z while its four wheels
 * spin. Stepping next or previous slides the new car in from z -8.09 to 10, while the old one
 * slides on to z 20 and is deactivated when that move completes.
 */
using UnityEngine;

public class CarMover : MonoBehaviour {
	public GameObject[] cars;
	GameObject currentCar;
	int carIndex;
	bool isNextEnable = true;
	// Use this for initialization
	void Start () {
		currentCar = cars[PlayerPrefs.GetInt("currentCar",0)];
		carIndex = PlayerPrefs.GetInt("currentCar",0);
		iTween.MoveTo(currentCar,iTween.Hash("z",10,"time",3,"easetype",iTween.EaseType.easeInOutQuart,"looptype",iTween.LoopType.none));
		for(int i=0; i<4; i++){
			// Child 1 of each car must hold at least four wheel objects, each spun in a loop.
			iTween.RotateTo(currentCar.transform.GetChild(1).transform.GetChild(i).gameObject,iTween.Hash("x",2000f,"time",5,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		}
	}

	public void moveInCar(GameObject car){
		car.SetActive(true);
		Vector3 carPos = car.transform.position;
	   	carPos.z = -8.09f;
		car.transform.position = carPos;
		for(int i=0; i<4; i++){
			iTween.RotateTo(car.transform.GetChild(1).transform.GetChild(i).gameObject,iTween.Hash("x",2000f,"time",5,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		}
		iTween.MoveTo(car,iTween.Hash("z",10,"time",3,"easetype",iTween.EaseType.easeInOutQuart,"looptype",iTween.LoopType.none));
	}

	public void moveOutCar(GameObject car){

		for(int i=0; i<4; i++){
			// A 2 s spin instead of 5 s turns the wheels faster as the car leaves.
			iTween.RotateTo(car.transform.GetChild(1).transform.GetChild(i).gameObject,iTween.Hash("x",2000f,"time",2,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.loop));
		}
		// On completion iTween calls disableCar on this object with the leaving car as its
		// argument.
		iTween.MoveTo(car,iTween.Hash("z",20,"time",3,"easetype",iTween.EaseType.easeInOutQuart,"looptype",iTween.LoopType.none,"oncomplete","disableCar","oncompletetarget",gameObject,"oncompleteparams",car));
	}

	public void nextCar(bool isNext){
		// While isNextEnable is false, requests are ignored; disableCar sets it back to true.
		if(isNextEnable == false)
			return;
		if(isNext){
			// carIndex stays within 0..cars.Length-1; at either end the call does nothing.
			if(carIndex < cars.Length-1){
			carIndex++;
			moveInCar(cars[carIndex]);
			moveOutCar(currentCar);
			currentCar = cars[carIndex];
			}
		}else{
			if(carIndex > 0){
			carIndex--;
			moveInCar(cars[carIndex]);
			moveOutCar(currentCar);
			currentCar = cars[carIndex];
			}
		}
	}

	public void disableCar(GameObject car){
		car.SetActive(false);
		isNextEnable = true;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
