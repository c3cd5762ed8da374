/*
 * Runs the parking sequence on the player vehicle. Entering a FirstPoint or FinalDestination
 * trigger shows the slider and fills UIManager's Progressbar each frame, and leaving resets it. A
 * full bar at the first point leads to a short cutscene that enables the final destination. A full
 * bar at the final point stops the level timer and then reports completion. Hitting a Hurdle stops
 * the timer, shows Blast and reports game over a second later.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

    UIManager uimanager;
    public bool CirclefillFirst,CirclefillSecond;
    LevelManager levelmanager;
    RadarArrows radar;
    public GameObject Blast;
    public float waitTime = 10;
    // Use this for initialization
    void Start () {
        uimanager = FindObjectOfType<UIManager>();
        levelmanager = FindObjectOfType<LevelManager>();
        radar = FindObjectOfType<RadarArrows>();
    }
	
	// Update is called once per frame
	void Update () {
		if(CirclefillFirst)
        {
            // The bar fills at 10 / waitTime per second. With waitTime 10 it fills in about one
            // second, and with 20 in about two.
            uimanager.Progressbar.fillAmount += 10 / waitTime * Time.deltaTime;

            // Image clamps fillAmount to 1, so the bar stops exactly at full and this test can
            // match.
            if (uimanager.Progressbar.fillAmount==1)
            {
                // Invoke calls the method by its string name, so renaming FirstPoint breaks the
                // call without a compile error.
                Invoke("FirstPoint",1);
                CirclefillFirst = false;
                levelmanager.currentlevel.Firstparkingpoint.SetActive(false);
                uimanager.Progressbar.fillAmount = 0;
            }
        }
        if(CirclefillSecond)
        {
            uimanager.Progressbar.fillAmount += 10 / waitTime * Time.deltaTime;

            if (uimanager.Progressbar.fillAmount == 1)
            {
                // Clearing CirclefillSecond right after scheduling means FinalDestination is
                // invoked once. The bar is not reset here.
                Invoke("FinalDestination",2);
                CirclefillSecond = false;
            }
        }
	}

    void FirstPoint()
    {
        levelmanager.currentlevel.CameraFirstPoint.SetActive(true);
        levelmanager.currentlevel.StartPeopleWalking();
        // A kinematic body ignores physics during the camera shot, and Delay restores it 2 seconds
        // later.
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        uimanager.Slider.SetActive(false);
        levelmanager.currentlevel.FinalDestination.SetActive(true);
        Invoke("Delay",2);
    }

    void Delay()
    {
        levelmanager.currentlevel.Soldiers1st.SetActive(false);
        levelmanager.currentlevel.CameraFirstPoint.SetActive(false);
        GetComponent<Rigidbody>().isKinematic = false;
    }

    void FinalDestination()
    {
        print("Levelcomplete");
        uimanager.Slider.SetActive(false);
        levelmanager.currentlevel.SoldiersSecond.SetActive(true);
        levelmanager.currentlevel.CameraSecond.SetActive(true);
        gameObject.GetComponent<Rigidbody>().isKinematic = true;
        // Disabling Level stops its countdown so it cannot call GameOver after the level is won.
        levelmanager.currentlevel.enabled = false;
        Invoke("LevelcompleteDelay", 2);
    }
    void LevelcompleteDelay()
    {
        uimanager.LevelCompleted();
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "FirstPoint")
        {
            uimanager.Slider.SetActive(true);
            CirclefillFirst = true;
        }
        if (other.gameObject.tag == "FinalDestination")
        {
            uimanager.Slider.SetActive(true);
            CirclefillSecond=true;
        }
    }


    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "FirstPoint")
        {

        }
        else if (other.gameObject.tag == "FinalDestinatin")
        {
            other.gameObject.SetActive(false);
            uimanager.Slider.SetActive(false);
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Hurdle")
        {
            // The countdown stops here too, so only the delayed GameOver below reaches UIManager.
            levelmanager.currentlevel.enabled = false;
            Blast.SetActive(true);
            Invoke("GameOverDelay", 1);
        }
    }
    void GameOverDelay()
    {
        uimanager.GameOver();
    }
    /// <summary>
    /// Leaving a zone resets progress, so the bar must fill during one continuous stay. Only
    /// FirstPoint also hides the slider.
    /// </summary>
    private void OnTriggerExit(Collider other)
    { 
        if (other.gameObject.tag == "FirstPoint")
        {
            uimanager.Slider.SetActive(false);
            CirclefillFirst = false;
            uimanager.Progressbar.fillAmount = 0;
        }
        else if(other.gameObject.tag=="FinalDestination")
        {
            CirclefillSecond = false;
            uimanager.Progressbar.fillAmount = 0;
        }
    }
}
