using UnityEngine;

public class Nitro : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
		// AI racers are checked first. Colliders with neither component leave the pickup in place.
		if (other.GetComponent<AIControll> ()) {

			other.GetComponent<AIControll> ().RefilNitro (transform.position);
			Destroy (gameObject);


		} else if (other.GetComponent<playerSetupControlls> ()) {

			other.GetComponent<playerSetupControlls> ().RefilNitro (transform.position);

			Destroy (gameObject);
		}
    }
}
