/*
 * Places the truck at the start point of the chosen level and turns on its headlight in night
 * mode, using the PlayUI found at start for all later reactions. A GameOver trigger ends the run
 * once. Staying inside FinalStop fills PlayUI's parking bar until the level completes, and leaving
 * it starts RollBack to drain the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour {

    public GameObject HeadLight;
    public Transform[] PlayerStartingPos;

    PlayUI playui;

    void Start ()
    {
        print("In");
        // LevelToPlay is one-based, so level 1 uses PlayerStartingPos[0].
        transform.position = PlayerStartingPos[GameManager.LevelToPlay-1].transform.position;
        transform.rotation = PlayerStartingPos[GameManager.LevelToPlay-1].transform.rotation;
        playui = (PlayUI)FindObjectOfType(typeof(PlayUI));
        if (PlayerPrefs.GetString("DayOrNight").Equals("Night"))
        {
            HeadLight.SetActive(true);
        }
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // Trigger logic runs only when this object itself is tagged Player.
        if (gameObject.CompareTag("Player"))
        {
            if (other.CompareTag("GameOver"))
            {
                // Turning the zone's collider off keeps the same zone from starting game over
                // twice.
                other.GetComponent<BoxCollider>().enabled = false;
                if (playui.PlayPanel.activeInHierarchy)
                {
                    playui.StartCoroutine("OnGameOverCo",2);
                }                
            }
            else if (other.CompareTag("FinalStop"))
            {
                // Stops any drain in progress, so the bar keeps its current fill when the truck
                // comes back.
                StopCoroutine("RollBack");
                if (playui.ParkingFillImage.fillAmount == 0)
                {
                    playui.ParkingImage.SetActive(true);
                    print("blala");
                }
                else
                    playui.ParkingImage.SetActive(true);
            }
        }       
    }

    private void OnTriggerStay(Collider other)
    {
        if (gameObject.CompareTag("Player") && other.CompareTag("FinalStop"))
        {
            // Adds 0.005 on each physics step inside the zone, so an empty bar needs about 198
            // steps to reach 0.99.
            playui.ParkingFillImage.fillAmount += 0.005f;            
            
            if (playui.ParkingFillImage.fillAmount >=  .99)
            {
                // The collider is turned off before OnLevelComplete, so completion fires only
                // once.
                other.GetComponent<BoxCollider>().enabled = false;
                playui.OnLevelComplete();
                
            }
        }
        
    }   

    private void OnTriggerExit(Collider other)
    {
        if (gameObject.CompareTag("Player") && other.CompareTag("FinalStop"))
        {
            StartCoroutine("RollBack");
        }
    }

    /// <summary>
    /// Drains 0.01 each time it resumes, one frame or more apart, then snaps to 0 and hides the
    /// parking image; from a fill of 0.5 that takes about 45 steps.
    /// </summary>
    IEnumerator RollBack()
    {
        while (playui.ParkingFillImage.fillAmount >= 0.05f)
        {
            yield return new WaitForSeconds(0.001f);
            playui.ParkingFillImage.fillAmount -= 0.01f;

        }
        playui.ParkingFillImage.fillAmount = 0;
        playui.ParkingImage.SetActive(false);
    }
}
