/*
 * Runs in the loading scene. It applies the saved mixer volume, then after two seconds hides both
 * banners and opens the main scene. Unless this is the first play, it shows a Chartboost
 * interstitial and pauses one second before loading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Audio;

public class Loading : MonoBehaviour {
    
    public AudioMixer AudioMix;

    private void Awake()
    {
        Time.timeScale = 1;
        StartCoroutine("LoadMain");
        float Vol = PlayerPrefs.GetFloat("Vol");
        AudioMix.SetFloat("V", Vol);
        GameManager.Instance.SetVolume(0.75f);
    }

    IEnumerator LoadMain()
    {
        yield return new WaitForSeconds(2.0f);
        AdsManager.Instance.HideBanner();
        AdsManager.Instance.HideBanner2();
        if (!GameManager.FirstPlay)
        {
            AdsManager.Instance.ShowChartBoostInterstitial();
            yield return new WaitForSeconds(1.0f);
            SceneManager.LoadScene("Main");
        }else
            SceneManager.LoadScene("Main");
    }

}
