/*
 * Counts time down while the game is not paused and shows it as minutes, seconds and hundredths.
 * At zero or below it reports failure to the GAMEStates on the same object.
 */
using UnityEngine;

public class timerscript : MonoBehaviour {

	public TextMesh timetext ;
	public float time;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (!GAMEStates.ispauseActive)
		{
		time -= Time.deltaTime;
		
		// With time 75.5, minutes = 75/60 = 1, seconds = 75%60 = 15 and hundredths = 7550%100 =
		// 50, shown as 01:15:50.
		int minutes = (int) time / 60;
		int seconds = (int)time % 60;
		int hundredths = (int) (time * 100) % 100;
		
		
		if (time > 0){
			timetext.text = string.Format("{0:00}:{1:00}:{2:00}",minutes,seconds,hundredths);
		}
		else
			{
				// Runs every unpaused frame once time is out, but isfailed acts only on the first
				// call.
				gameObject.GetComponent<GAMEStates>().isfailed();
			}
		
		}
	}
}
