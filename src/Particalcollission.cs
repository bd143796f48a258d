/*
 * Counts particle hits on four tagged fire targets into static counters, one per tag from
 * DestroyFire1 to DestroyFire4. A hit counts only while GAMEStates.isBtnClick is true, which
 * happens while the spray key is held.
 */
using UnityEngine;

public class Particalcollission : MonoBehaviour {


   /// <summary>
   /// These counters are static, so every instance adds to the same totals, and nothing in this
   /// class resets them.
   /// </summary>
   public static int i;
    public static int j;
    public static int k;
    public static int f;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OnParticleCollision(GameObject other)
    {

        if (other.tag == "DestroyFire1" && GAMEStates.isBtnClick == true)
        {
            i++;
            print(i);

        }

       

        
        if (other.tag == "DestroyFire2" && GAMEStates.isBtnClick == true)
        {
            j++;
            print(j);

        }

        if (other.tag == "DestroyFire3" && GAMEStates.isBtnClick == true)
        {
            k++;
            print(k);

        }
        if (other.tag == "DestroyFire4" && GAMEStates.isBtnClick == true)
        {
            f++;
            print(f);

        }
        
         
       
    }
   
}
