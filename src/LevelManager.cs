/*
 * Turns on the level and vehicle chosen in Constant. Running from Awake sets currentlevel before
 * Start methods such as PlayerController's read it.
 */
using UnityEngine;


public class LevelManager : MonoBehaviour
{
    
    public GameObject[] CarList;
    public GameObject[] LevelList;

    public Level currentlevel;
    

    public Transform[] vehiclePosList;

    void Awake()
    {
        checkLevelToEnable();
    }
    // Use this for initialization
    void Start()
    {
        if (Constant.SelectedMission == 1)
        {
        }

    }


    // Update is called once per frame
    void Update()
    {

    }
    void checkLevelToEnable()
    {
        print("selected mission " + Constant.SelectedMission);
        print("selected level " + Constant.SelectedLevel);
        print("selected vehicle " + Constant.SelectedVehicle);

        // The selections are 1-based: SelectedLevel 3 picks LevelList[2]. A selection of 0 gives
        // index -1 and throws.
        int levelValue = Constant.SelectedLevel - 1;
        int vehicleValue = Constant.SelectedVehicle - 1;

        LevelList[levelValue].SetActive(true);
        CarList[vehicleValue].SetActive(true);
        // vehiclePosList is indexed by vehicle, not level, so each car has one spawn pose shared
        // by all levels.
        CarList[vehicleValue].transform.position = vehiclePosList[vehicleValue].transform.position;
        CarList[vehicleValue].transform.rotation = vehiclePosList[vehicleValue].transform.rotation;


        currentlevel = LevelList[levelValue].GetComponent<Level>();

    }
}
