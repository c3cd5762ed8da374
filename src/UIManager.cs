/*
 * Controls the in-game UI. On Start it hides the banner, caches LevelManager and the sound
 * controller, and starts in-game music. Pause, game over and level complete each show their panel,
 * play a sound if a sound controller exists, and notify the ads manager. TipsPanel, scheduled
 * three seconds after Start, only cancels its own pending invoke.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviour
{

    private SoundController soundController;

    public GameObject Slider;
    public Image Progressbar;
    private LevelManager levelmanager;

    public GameObject pauseUI;
    public GameObject gameOver;
    public GameObject levelComplete;
    public GameObject loadingPanel;



    void Start()
    {
        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.Hide_Admob_Banner();
        }
        levelmanager = FindObjectOfType<LevelManager>();
        // Cached once; if the singleton is missing now, later sounds from this class stay silent.
        soundController = SoundController.instance_;

        if (SoundController.instance_ != null)
        {
            SoundController.instance_.InGamePlay();
        }

        Invoke("TipsPanel", 3f);
    }

    void TipsPanel()
    {
        CancelInvoke("TipsPanel");
    }


    public void PauseBtnClicked()
    {

        // Freezes scaled time, including Invoke and WaitForSeconds timers. This class never sets
        // timeScale back, so resuming must restore it.
        Time.timeScale = 0;
        if (soundController != null) soundController.ButtonClickPlay();
        pauseUI.SetActive(true);

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnGamePause();
        }
        print("pause click");


    }

    public void GameOver()
    {

        gameOver.SetActive(true);
        if (soundController != null) soundController.GameOverPlay();

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnGameFailed();
        }

    }

    public void LevelCompleted()
    {
        levelComplete.SetActive(true);
        if (soundController != null) soundController.LevelClearClickPlay();

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.OnGameCompleted();
        }

    }
}
