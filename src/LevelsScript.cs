/*
 * Drives the level-select screen. Start unlocks the saved range of level buttons. Each frame, a
 * ray from the main camera to the mouse finds the button under the cursor. It turns grey on press
 * and white on release, and the release then loads the matching scene or reopens the menu.
 */
using UnityEngine;

public class LevelsScript : MonoBehaviour {
	public GameObject[] levels;
	public GameObject MenuScene;
	public GameObject menupanel;
	Ray ray;
	RaycastHit hit;
	

	// Use this for initialization
	void Start () {
		
		// "opl" is the highest level index saved as reached, and an absent key reads as 0.
		int lastUnlocked  = PlayerPrefs.GetInt("opl");
		
		// The bound is inclusive, so opl = 3 unlocks elements 0 to 3, four buttons. The array
		// needs at least opl + 1 entries.
		for(int i = 0; i <= lastUnlocked;i++)
		{
		// Locked buttons keep their collider disabled, so the raycast below can never hit them.
		levels[i].GetComponent<SpriteRenderer>().color = Color.clear;
		levels[i].GetComponent<BoxCollider>().enabled =true;
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Escape leaves for the menu scene whatever the pointer is doing.
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel("MenuScene");
		
			ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
			// When nothing is under the cursor, neither press nor release has any effect.
			if (Physics.Raycast(ray, out hit))
			{
				
				
				// Release is handled before press in the same frame, and a click counts on
				// release, when the button returns to white.
				if (Input.GetMouseButtonUp(0))
			{
				// GameObject.Find locates the button's sprite by the collider's name, so each
				// button object must carry that name uniquely in the scene.
				ButtonSelector(hit.collider.name , false);
				// level 1
				if (hit.collider.name == "1"){
					// LoadLevel completes after this frame, so the fade flag and the swap to the
					// "loading" child still show until the new scene replaces this one.
					fagde.isFading = true;
					Application.LoadLevel("Level1");
					transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				}
				// Level 2
			if (hit.collider.name == "2"){
				fagde.isFading = true;
				Application.LoadLevel("Level2");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
				// level 3
			if (hit.collider.name == "3"){
				fagde.isFading = true;
				Application.LoadLevel("Level3");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
				// 4
			if (hit.collider.name == "4"){
				fagde.isFading = true;
				Application.LoadLevel("Level4");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
				// 5 
			if (hit.collider.name == "5"){
				fagde.isFading = true;
				Application.LoadLevel("Level5");
				transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
			
			//level 6
				
			if (hit.collider.name == "6"){
				fagde.isFading = true;
				Application.LoadLevel("Level6");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
				//level 7
			if (hit.collider.name == "7"){
				fagde.isFading = true;
				Application.LoadLevel("Level7");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
				// level 8
			if (hit.collider.name == "8"){
				fagde.isFading = true;
				Application.LoadLevel("Level8");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
				// level 9
			if (hit.collider.name == "9")
			{
				fagde.isFading = true;
				Application.LoadLevel("Level9");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}
			// level 10
			if (hit.collider.name == "10")
			{
				fagde.isFading = true;
				Application.LoadLevel("Level10");
								transform.FindChild("Levels").gameObject.SetActive(false);
					transform.FindChild("loading").gameObject.SetActive(true);
				
			}

			// back button
			if (hit.collider.name == "back")
			{
				// "back" only restores the menu panel at full alpha, with no scene load.
				menupanel.SetActive(true);
				MenuScene.GetComponent<UIPanel>().alpha = 1;
				
			}
				
					
			}
			
			// Pressing greys the hit button, and the next release over a button sets the button
			// under the cursor back to white.
			if (Input.GetMouseButtonDown(0))
			ButtonSelector(hit.collider.name, true);
			}
		
		
	}	
	
	void ButtonSelector(string buttonName,bool pressed){
		
		SpriteRenderer sprite = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
		
		if(pressed)
		sprite.color = Color.gray;
						else
		sprite.color = Color.white;
	}
}
