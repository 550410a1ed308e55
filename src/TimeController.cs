/*
 * Runs the round clock. Once a second it decrements and displays the time, and when it reaches
 * zero it checks the player's score against the target. A win clears the audio clip, shows the end
 * panel and starts its typed text. A loss freezes time and shows the restart panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimeController : MonoBehaviour
{
    public int OrderScore = 8000;
    public int time = 91;
    public Text text;
    public Transform end;
    public Transform restart;
    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(timeControl());
    }

    IEnumerator timeControl()
    {
        // Starting at 91, the first display is 90 and the loop runs 91 times.
        while (time>0) 
        {
            time--;
            text.text = time.ToString();
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);
        // The comparison is strict, so a score equal to OrderScore loses.
        if (GameObject.Find("Player").GetComponent<Player>().score>OrderScore)
        {
            audioSource.clip = null;
            end.gameObject.SetActive(true);
            end.GetChild(0).GetComponent<Print>().isPrint = true;
        }
        else
        {
            // Pausing stops physics and spawning, and ReStart sets it back to 1.
            Time.timeScale = 0;
            restart.gameObject.SetActive(true);
        }
    }
}
