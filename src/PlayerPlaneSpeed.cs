using UnityEngine;

public class PlayerPlaneSpeed : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Holding P moves forward 20 units per second along the local axis with gravity off. On
        // release, gravity pulls it down.
        if (CFInput.GetKey(KeyCode.P))
        {

            transform.Translate(Vector3.forward * 20 * Time.deltaTime);
            gameObject.GetComponent<Rigidbody>().useGravity = false;
          

        }
        else
        {
            gameObject.GetComponent<Rigidbody>().useGravity = true;
        }

	}
}
