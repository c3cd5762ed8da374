/*
 * Per-level countdown plus the scene objects PlayerController switches during parking. Update
 * shows the remaining seconds rounded and counts down each frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class Level : MonoBehaviour {
    public float time=100f;
    public GameObject Firstparkingpoint,Soldiers1st,
    CameraFirstPoint,SoldiersSecond,CameraSecond,FinalDestination;
    public Transform Truckpos;
    public GameObject[] PeopleArray;
    public Text Timetext;
    UIManager uimanager;
    public GameObject TruckPosition, transformm;

    
	void Start () {
        uimanager = FindObjectOfType<UIManager>();
	}
    void Update()
    {  
        if (time > 0)
        {
            Timetext.text = string.Empty + Mathf.Round(time);
            time -= Time.deltaTime;
        }
        // This is checked after the decrement, so the frame in which time drops to zero or below
        // calls GameOver at once.
        if(time <= 0)
        {
            GameOver();
        }  
    }
    public void StartPeopleWalking()
    {
        for(int i=0;i<PeopleArray.Length; i++)
        {
            PeopleArray[i].GetComponent<Animator>().SetBool("walk", true);
        }
        for(int i=0;i<PeopleArray.Length; i++)
        {
            PeopleArray[i].GetComponent<SWS.splineMove>().enabled=true;
        }
    }
    void GameOver()
    {
        // Disabling the component stops Update, so UIManager.GameOver runs once instead of every
        // frame.
        enabled = false;
        uimanager.GameOver();
    }

    void Carpos()
    {
    }
}
