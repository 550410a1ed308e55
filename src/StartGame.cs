/*
 * Title-screen button handlers. Each plays a click sound first. Start shows the story panel, then
 * begins its fade and typing. Next loads scene 1 after a short delay, and the other two show or
 * hide the instructions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartGame : MonoBehaviour
{
    public Transform text;
    public Transform plane;
    public Transform instruction;

    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }
    public void clikedStart()
    {
        audioSource.Play();
        text.gameObject.SetActive(true);
        plane.gameObject.SetActive(true);
        // Both effects are driven by these flags in their own Update loops.
        plane.GetComponent<gradualchange>().ischange = true;
        text.GetChild(0).GetComponent<Print>().isPrint = true;
    }
    public void clikedNext()
    {
        audioSource.Play();
        // The 0.2-second delay lets the click sound start before the scene is replaced.
        Invoke("ChangeScene",0.2f);
    }
    public void clikedInstruction()
    {
        audioSource.Play();
        instruction.gameObject.SetActive(true);
    }
    public void clikedInstructionHide()
    {
        audioSource.Play();
        instruction.gameObject.SetActive(false);
    }

    void ChangeScene()
    {
        SceneManager.LoadScene(1);
    }
}
