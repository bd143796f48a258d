using UnityEngine;

/// <summary>
/// Drives the spray, the pause state and the delayed fail or complete panels. Its static flags are
/// read by the timer and the particle counter.
/// </summary>
public class GAMEStates : MonoBehaviour {

	public AudioSource audio;
	public  GameObject failed;
	public GameObject waterfall;
	public GameObject SideCam;

	public GameObject pause;
	public GameObject complete;
	public GameObject butttons;
	public GameObject loading;

	public static bool ispauseActive;


	public static bool isBtnClick;
	bool isfail;
	bool iscomplete;

	int endCounter;
	
	// Use this for initialization
	void Start () {
		isBtnClick = false;	
		endCounter = 0;
		audio = GetComponent<AudioSource>();
	}
    
	// Update is called once per frame
	void Update () {




        // Holding L sprays and costs 0.1 health each frame while the game is not paused. When L is
        // released or the game is paused, the emitter sizes and energy drop to zero, so no
        // particles are emitted.
        if (CFInput.GetKey(KeyCode.L) && !ispauseActive)
        {

            audio.mute = false;
			isBtnClick =  true;
			SideCam.SetActive(true);
			 playerhealth.losehealth();
            waterfall.GetComponent<Particalcollission>().enabled = true;
            waterfall.GetComponent<EllipsoidParticleEmitter>().minSize = 1.69f;
            waterfall.GetComponent<EllipsoidParticleEmitter>().maxSize = 2;
            waterfall.GetComponent<EllipsoidParticleEmitter>().minEnergy = 4;
        }
        else
        {

            audio.mute = true;
            isBtnClick = false;
            SideCam.SetActive(false);
            waterfall.GetComponent<Particalcollission>().enabled = false;
            waterfall.GetComponent<EllipsoidParticleEmitter>().minSize = 0f;
            waterfall.GetComponent<EllipsoidParticleEmitter>().maxSize = 0;
            waterfall.GetComponent<EllipsoidParticleEmitter>().minEnergy = 0;
        }
	// A nonzero endCounter means the level has ended. It starts at 1, so the panel appears 39 frames
	// later and the game then pauses.
	if (endCounter > 0)
		{
			endCounter++;	
				if (endCounter == 40)
				{
					endCounter = 0;	
					ispauseActive = true;
					if (isfail)
						failed.SetActive(true);

						if (iscomplete)
						complete.SetActive(true);
				}
		}	
	
		// This runs every frame, so the static flag alone decides pause. A timeScale of 0 also
		// makes Time.deltaTime zero.
		if (ispauseActive)
			{
				Time.timeScale = 0;
				AudioListener.volume = 0;
			}
			else
			{
				AudioListener.volume = 1;
				Time.timeScale = 1;		
			}

			// While the level is ending or the fail or complete panel is open, Escape does nothing.
			// Visible buttons mean play is running, so Escape pauses.
			if (Input.GetKeyDown(KeyCode.Escape) && endCounter == 0 && failed.activeSelf == false && complete.activeSelf == false){
			if (butttons.activeSelf)
				ispause(true);
			else
				ispause(false);
				
			}
	}

	public void ispause(bool paused){
		if (paused)
			{
				butttons.SetActive(false);
				pause.SetActive(true);	
				ispauseActive = true;	
			}
			else
			{
				butttons.SetActive(true);
				pause.SetActive(false);			
				ispauseActive = false;	
			}
	}
	/// <summary>
	/// Only the first end call counts, because it runs only while endCounter is 0.
	/// </summary>
	public void isfailed()
	{
		if (endCounter == 0)
		{
			butttons.SetActive(false);
			endCounter = 1;
			isfail = true;

		}
	}
	public void isfinish(){

		if (endCounter == 0)
		{
			// Stores the build index as "opl". LevelsScript unlocks level buttons 0 through this
			// index.
			if (Application.loadedLevelName != "Level10" && PlayerPrefs.GetInt("opl") < Application.loadedLevel)
				PlayerPrefs.SetInt("opl",Application.loadedLevel);

				endCounter = 1;
			iscomplete = true;
			butttons.SetActive(false);

		}
	}
	/// <summary>
	/// Statics persist across scene loads, so pause must be cleared before loading.
	/// </summary>
	public void resetvalue(){

		ispauseActive = false;

		loading.SetActive(true);
	}
}
