/*
 * Restart panel that shows the live score and reloads scene 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ReStart : MonoBehaviour
{
    private Text score;
    // Start is called before the first frame update
    void Start()
    {
        score = transform.GetChild(0).GetComponent<Text>();
    }

    public void Clickedbtn()
    {
        // TimeController freezes time on a loss, so it has to be restored before reloading.
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }

     void Update()
    {
        // Looks up the Player by name every frame to refresh the label.
        score.text = "得分：" + GameObject.Find("Player").GetComponent<Player>().score.ToString();
    }
}
