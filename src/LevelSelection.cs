/*
 * Shows which levels can be played and records the level the player picks. Each time the object is
 * enabled, the first ten buttons are locked and their lock images shown. Then the first N are
 * unlocked, where N comes from Constant.GetTotalLevelsUnlock. A click stores the level number in
 * Constant.SelectedLevel and asks the ads manager for its loading screen.
 */
using UnityEngine;
using System.Collections;
using GUIAnimator;
using DG.Tweening;
using UnityEngine.UI;

public class LevelSelection : BaseUI
{
    public Button[] levelList;
    public GameObject[] levelsLockImg;
    

    void OnEnable()
    {
        
        InitLevelsUI();
    }

    void Start()
    {
        Constant.Initialize();
    }

    public void InitLevelsUI()
    {
        int levelCounter = Constant.GetTotalLevelsUnlock();
        
        // Both arrays need at least ten entries. Example: an unlock count of 3 opens buttons 0–2
        // and leaves 3–9 locked. A count larger than either array throws IndexOutOfRange in the
        // second loop.
        for (int i = 0; i < 10; i++)
        {
            levelList[i].interactable = false;
            levelsLockImg[i].SetActive(true);
        }

        for (int i = 0; i < levelCounter; i++)
        {
            levelList[i].interactable = true;
            levelsLockImg[i].SetActive(false);
        }
    }

    public void LevelClicked(int val)
    {
        // The coroutine plays the click sound, but this method does not wait for its pause, so the
        // level is stored at once.
        StartCoroutine(BtnPressed());
        Constant.SelectedLevel = val;

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.Hide_Admob_Banner();
            AdsManager.Instance.OnLoadingScreen();
        }

        print("selected level " + Constant.SelectedLevel);

    }

    IEnumerator BtnPressed()
    {
        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        yield return new WaitForSeconds(0.2f);
    }
}
