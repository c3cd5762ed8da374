/*
 * Level-complete panel built on BaseUI. Start plays the clear sound, shows one random badge,
 * unlocks levels through Constant and awards cash. NextLevel returns to the main menu and sets a
 * flag telling UIController to open level selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class LevelCompelteUI : BaseUI
{
    public GameObject[] batchesList;
    public Text cashTxt;

    void Start()
    {
        // This class's own Start is the one Unity runs, so the UIManager lookup is repeated here.
        ui_manager = FindObjectOfType<UIManager>();

        if (SoundController.instance_ != null)
        {
            SoundController.instance_.LevelClearClickPlay();
        }

        batchesList[Random.Range(0, batchesList.Length)].SetActive(true);

        Constant.SetTotalLevelsUnlock();

        // The integer Random.Range excludes its maximum, so the award is 50 to 199.
        int earnedCash = Random.Range(50,200);
        cashTxt.text = earnedCash.ToString();
        Constant.AddCash(earnedCash);
    }
    public void NextLevel()
    {
        Time.timeScale = 1;
        gameObject.SetActive(false);
        if (ui_manager)
        {
            ui_manager.loadingPanel.SetActive(true);
        }
        SceneManager.LoadScene("MainMenuScene");

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnHomeButton();
        }
        // This is a static flag, so it survives the scene load it follows.
        UIController.moveToLevelSelection = true;
    }

}
