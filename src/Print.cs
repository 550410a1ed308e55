/*
 * Typewriter effect for a Text. The authored text is captured and cleared in Start. Once isPrint
 * is set from outside, one more character is shown every typetimer seconds, with a sound each
 * time. It resets when the whole string is shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class Print : MonoBehaviour
{
    [HideInInspector]
    public bool isPrint;
    public float typetimer = 0.2f;
    private float timer;
    private Text text;
    private string words;
    private int idx = 0;
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        text = GetComponent<Text>();
        // The text written in the scene becomes the full message, and the display starts empty.
        words = text.text;
        text.text = "";
    }

    // Update is called once per frame
    void Update()
    {
        startPrint();
    }
    void startPrint()
    {
        if (isPrint)
        {
            timer += Time.deltaTime;
            if (timer >= typetimer)
            {
                audioSource.Play();
                timer = 0;
                // Pre-increment, so the first tick shows one character and the tick that shows the
                // last one ends printing.
                text.text = words.Substring(0, ++idx);
                if (idx >= words.Length)
                {
                    FinishPrint();
                }
            }

        }
    }
    void FinishPrint()
    {
        isPrint = false;
        timer = 0;
        idx = 0;
        // Resetting idx and timer lets isPrint be set again to replay the message.
        text.text = words;
    }
}
