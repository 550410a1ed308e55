/*
 * Mutes or unmutes every listed audio source from one UI button and swaps the button's sprite to
 * match. The sound state is held in a static flag, so a fresh instance in a reloaded scene
 * reapplies the last choice in Start, and clickedAudio flips it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Static, so the choice is shared by all instances and outlives scene loads.
    /// </summary>
    private static bool isSoundOn = true;
    public List<Transform> AudioPlayers;
    public Button audiocontrol;
    public Sprite on;
    public Sprite off;
    // Start is called before the first frame update
    void Start()
    {
        // When sound is on, the button keeps whatever sprite it was given in the scene.
        if (isSoundOn)
        {
            foreach (Transform P in AudioPlayers)
            {
                P.GetComponent<AudioSource>().volume = 1;
            }
        }
        else
        {
            audiocontrol.image.sprite = off;
            foreach (Transform P in AudioPlayers)
            {
                P.GetComponent<AudioSource>().volume = 0;
            }
        }
    }

    /// <summary>
    /// Toggle handler for the button: it sets each source's volume to 0 or 1 and records the new
    /// state.
    /// </summary>
    public void clickedAudio()
    {
        if (isSoundOn)
        {
            audiocontrol.image.sprite = off;
            foreach (Transform P in AudioPlayers)
            {
                P.GetComponent<AudioSource>().volume = 0;
                isSoundOn = false;
            }
        }
        else
        {
            audiocontrol.image.sprite = on;
            foreach (Transform P in AudioPlayers)
            {
                P.GetComponent<AudioSource>().volume = 1;
                isSoundOn = true;
            }
        }
    }
}
