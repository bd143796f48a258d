/*
 * Runs the garage screen. Each frame a ray from uicam to the mouse picks a button. On release, a
 * colour button tints all three renderers, and "Go" starts the fade, swaps the garage scene for
 * gameplay and then enables the controls through a coroutine. The keys t and y recolour only the
 * first renderer.
 */
using UnityEngine;
using System.Collections;

public class rend : MonoBehaviour
{
public Renderer reng;
public Renderer reng2;
public Renderer reng3;

public GameObject loading;
public GameObject BgGrage;
public GameObject UiRoot;
public GameObject UIGamePlay;
public GameObject GarageHeli;
public GameObject PlayerHeli;

public GameObject Controls;
Ray ray;
RaycastHit hit;
public Camera uicam;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		ray =  uicam.ScreenPointToRay(Input.mousePosition);
		// Nothing happens on frames when the ray hits no collider.
		if (Physics.Raycast(ray, out hit))
			{
			// Acts only in the frame the button is released, so holding it does not re-apply.
			if (Input.GetMouseButtonUp(0))
				
			{
				
				
				if(hit.collider.name == "red"){
					// Renderer.material gives each renderer its own material instance, so only
					// these three renderers change colour.
					reng.material.color = Color.red;
					reng2.material.color = Color.red;
					reng3.material.color = Color.red;
				}
				
				if(hit.collider.name == "yellow"){
					reng.material.color = Color.yellow;
					reng2.material.color = Color.yellow;
					reng3.material.color = Color.yellow;
				}
				
				if(hit.collider.name == "Blue"){
					reng.material.color = Color.blue;
					reng2.material.color = Color.blue;
					reng3.material.color = Color.blue;
				}
				
				if(hit.collider.name == "Green"){
					reng.material.color = Color.green;
					reng2.material.color = Color.green;
					reng3.material.color = Color.green;
				}
				if(hit.collider.name == "Go"){
					// Raising the static flag starts the fagde darkening on whatever object
					// carries that script.
					fagde.isFading= true;
					BgGrage.SetActive(false);
					UIGamePlay.SetActive(true);
					UiRoot.SetActive(true);
					GarageHeli.SetActive(false);
					PlayerHeli.SetActive(true);
					// The coroutine is started by name, so the string must match the method name
					// exactly.
					StartCoroutine("wait");
					
				}
				
				
				
					
				
			}
			
			}
		
	
		if (Input.GetKeyDown("r")){
			}
		// Key input is read every frame, apart from the raycast, so it works even when the pointer
		// is over nothing.
		if (Input.GetKeyDown("t")){
			reng.material.color = Color.gray;
			}
		if (Input.GetKeyDown("y")){
			reng.material.color = Color.blue;
			}
		

	
	}


	// wait

	IEnumerator wait()
	{
		

		// Controls are turned on when the coroutine resumes after this yield, not in the click's
		// own call.
		yield return new WaitForSeconds(0f);
		Controls.SetActive(true);

	}
}
