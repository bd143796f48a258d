using UnityEngine;

public class playerhealth : MonoBehaviour {
	/// <summary>
	/// Health starts at 100. The bar's x scale is health/100, so 50 gives 0.5.
	/// </summary>
	public static float health;
	public Transform helthtxt;
	public GAMEStates states;
	int i;
	// Use this for initialization
	void Start () {

		health = 100;
	}
	
	// Update is called once per frame
	void Update () {
		if(health <= 0){
			// This is called every frame while health is at or below 0, and GAMEStates guards
			// against repeats.
			states.isfailed();
		}
		helthtxt.localScale = new Vector3(health/100,1,1);
	}

	public static void losehealth(){
		health -= 0.1f;
	}
}
