/*
 * Handles the helicopter's contacts. A trigger tagged "point" hides the point object and shows the
 * text. A collision with a "HeliDestroypoint" collider swaps the body child for child "2", raises
 * the static fade flag and ends the level as failed.
 */
using UnityEngine;

public class HeliDestroy : MonoBehaviour {
    public GameObject obj;
    public GameObject point;
    public GameObject txt;
    public GAMEStates states;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnTriggerEnter(Collider coll)
    {
        if(coll.gameObject.tag == "point")
        {
            
            print("tct");
            point.SetActive(false);
            txt.SetActive(true);
        }
    }

	void OnCollisionEnter(Collision col)
    {

        if (col.collider.tag == "HeliDestroypoint")
        {

            print("noj");
            obj.transform.FindChild("2").gameObject.SetActive(true);
            obj.transform.FindChild("body").gameObject.SetActive(false);
			fade.fadeIn = true;
		// GAMEStates.isfailed acts only while its end counter is zero, so repeated crashes fail
		// the level once.
		states.isfailed();
            print("noj");

        }
    }

}
