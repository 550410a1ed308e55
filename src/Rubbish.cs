/*
 * Scores one falling item when it collides. A hit on the Player with a matching tag adds 100 once
 * and destroys the item. A hit on the Player with a different tag takes 50. Any other hit takes
 * 10. Layer changes make each penalty apply at most once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rubbish : MonoBehaviour
{
    private Text Score;
    private bool isScore = true;
    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        // The score label is taken from the second child of the Canvas.
        Score = GameObject.Find("Canvas").transform.GetChild(1).GetComponent<Text>();
        audioSource = GameObject.Find("GM").GetComponent<AudioSource>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == this.transform.tag && collision.gameObject.name == "Player")
        {
            if (isScore)
            {
                GameObject.Find("Player").GetComponent<Player>().score += 100;
                audioSource.Play();
                isScore = false;
            }
            Destroy(this.gameObject);
        }
        else if(collision.gameObject.name == "Player"&& transform.gameObject.layer == LayerMask.NameToLayer("Default"))
        {
            GameObject.Find("Player").GetComponent<Player>().score -= 50;
            transform.gameObject.layer = LayerMask.NameToLayer("Rubbish");
        }
        else
        {
            // Only an item still on Default is penalised. It is then retagged and moved to BG, so
            // it can't score later.
            if (transform.gameObject.layer == LayerMask.NameToLayer("Default"))
            {
                GameObject.Find("Player").GetComponent<Player>().score -= 10;
            }
            this.transform.tag = "Rubbish";
            this.transform.gameObject.layer = LayerMask.NameToLayer("BG");

        }
        Score.text = "Score" + GameObject.Find("Player").GetComponent<Player>().score.ToString();
    }
}
