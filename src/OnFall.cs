/*
 * Starts PlayUI's game-over coroutine with the argument 2 when this body hits a Terrain-tagged
 * collider while the play panel is active.
 */
using UnityEngine;

public class OnFall : MonoBehaviour {

    PlayUI playui;

    private void Start()
    {
        playui = (PlayUI)FindObjectOfType(typeof(PlayUI));
    }

    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag("Terrain") && playui.PlayPanel.activeInHierarchy)
        {
            playui.StartCoroutine("OnGameOverCo",2);
        }        
    }
}
