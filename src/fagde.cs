/*
 * Darkens this object's sprite to nothing whenever another script sets the static isFading flag.
 * Alpha falls linearly from 1 to 0 over half a second in dark grey, then the flag clears and the
 * timer resets.
 */
using UnityEngine;

public class fagde : MonoBehaviour
{
   
    private const float timeItTakesToFade = 0.5f;
	
    public SpriteRenderer temp;
	private float currentTime;
	private bool isAppearing;

    public static bool isFadeLevel;
 
public static bool isFading = false;

private float time = 2f;
private float fadeValue = 1f;

	void Start () {
        
        temp = gameObject.GetComponent<SpriteRenderer>();
        
	}

    void Awake()
    {
       
    }

    void Update()
    {
      if (isFading)
        {
			// currentTime is reset only in StartAppear, after a fade ends, so each new fade starts
			// from zero.
			currentTime += Time.deltaTime;
			if (currentTime <= timeItTakesToFade)
			{
				
			     // At currentTime 0.25, fadeValue is 1 - 0.25/0.5 = 0.5.
			     fadeValue = 1.0f -  ( currentTime / (timeItTakesToFade));
				 temp.color = new Color(0.1f,0.1f,0.1f,fadeValue);
				
				}
				else
				{
					
					isFading = false;
			StartAppear();
				}
        }
    }



void StartFade(){
	currentTime = 0;
}


void StartAppear(){
	currentTime = 0;
	isAppearing = true;
}

}
