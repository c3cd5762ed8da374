/*
 * Shared button handlers for pause and end-of-game panels. Each handler plays the click sound when
 * a SoundController instance exists, sets Time.timeScale back to 1 and hides this panel. Replay
 * and Home also load a scene, notify AdsManager and show the UIManager loading panel. Subclasses
 * reuse the protected ui_manager field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseUI : MonoBehaviour 
{
    protected UIManager ui_manager;

	void Start () 
	{
        // ui_manager stays null when the scene has no UIManager, which is why Replay and Home test
        // it before use.
        ui_manager = FindObjectOfType<UIManager>();
	}

    //RESUM BTN CLICKED
    public void Resme()
    {
        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        // timeScale is global, so a scale left at 0 would keep gameplay frozen after the panel
        // closes.
        Time.timeScale = 1;
        gameObject.SetActive(false);
    }

    //REPLAY BTN CLICKED
    public void Replay()
    {
        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
        // LoadScene swaps scenes at the end of the frame, so the ad and loading-panel calls below
        // still run in the current scene.
        SceneManager.LoadScene("GamePlay");

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnReplayButton();
        }

        if (ui_manager)
        {
            ui_manager.loadingPanel.SetActive(true);
        }
    }

    //HOME BTN CLICKED
    public void Home()
    {
        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        Time.timeScale = 1;
        gameObject.SetActive(false);
        SceneManager.LoadScene("MainMenuScene");
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnHomeButton();
        }

        if (ui_manager)
        {
            ui_manager.loadingPanel.SetActive(true);
        }
    }


    //COMMON BTN CLICKED
    public void CommonBtnClicked(string val)
    {
        // A coroutine lets the click sound start before the 0.2 s wait. It runs on this component,
        // so deactivating the panel stops it.
        StartCoroutine(BtnPressed(val));
    }
    IEnumerator BtnPressed(string val)
    {
        if (SoundController.instance_ != null)
        {
            SoundController.instance_.ButtonClickPlay();
        }

        // WaitForSeconds uses scaled time, so while timeScale is 0 the wait never finishes and no
        // link opens.
        yield return new WaitForSeconds(0.2f);

        // Strings that match no case do nothing, and "twitter" only logs.
        switch (val)
        {
            case "rateus":
                {
                    print("rate_us btn clicked");
                    Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
                }
                break;
            case "moregames":
                {
                    print("moregames btn clicked");
                    Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio+Games");
                }
                break;
            case "facebook":
                {
                    print("facebook btn clicked");
                    Application.OpenURL("https://www.facebook.com/ExampleStudioGames");
                }
                break;
            case "twitter":
                {
                    print("twitter btn clicked");
                }
                break;
        }
    }
}
