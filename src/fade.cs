/*
 * Holds static fade flags that other scripts set. While fadeoutMenu is on, the menu panel's alpha
 * drops by the frame time, about one second from full. At zero the alpha is clamped and the flag
 * cleared.
 */
using UnityEngine;
public class fade : MonoBehaviour 
{
		public UIPanel  MyMenuGroup;
	
	public static bool fadeIn;
	public static bool fadeInnn;
	public static bool Fadeout;
	
	// panels
	public static bool fadeoutMenu;
	public static bool FadeINMenu;
	
	void Start ()
	{
	fadeInnn = true;
	
	}


	// Update is called once per frame
	void Update () {
		
		if (fadeoutMenu){
			MyMenuGroup.alpha = MyMenuGroup.alpha - Time.deltaTime;
			if (MyMenuGroup.alpha <= 0.0f)
			{
				MyMenuGroup.alpha = 0.0f;
				fadeoutMenu = false;
				
			}
			}	
		
	}
	

}
