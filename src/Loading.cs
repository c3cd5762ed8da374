/*
 * Hides the banner, then loads the scene named in SceneName asynchronously and fills loadingImg to
 * match the load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

    AsyncOperation ap;
    public Image loadingImg;
    public string SceneName;

	// Use this for initialization
	void Start () {

        if (AdsManager.Instance != null)
        {
            AdsManager.Instance.Hide_Admob_Banner();
        }

        StartCoroutine(LoadingSlider());
	}

    IEnumerator LoadingSlider()
    {
        ap = SceneManager.LoadSceneAsync(SceneName);
        while (!ap.isDone)
        {
            // Each wait lasts as many seconds as the current progress (0 to 1), so early polls
            // come fast and later ones slower. At 0.5 progress it waits half a second.
            yield return new WaitForSeconds(ap.progress);
            loadingImg.fillAmount = ap.progress;
        }
        this.StopCoroutine("LoadingSlider");

    }
}
