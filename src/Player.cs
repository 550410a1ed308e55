/*
 * Holds the score and swaps the body and head sprites to one of the matching outfits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    [HideInInspector]
    public int score;
    public List<Sprite> bodys;
    public List<Sprite> heads;
    public Transform body;
    public Transform head;
    // Start is called before the first frame update
    void Start()
    {
        score = 0;
    }

    public void change(int x)
    {
        // x is 1-based, so x=1 uses the first sprite in each list.
        body.GetComponent<SpriteRenderer>().sprite = bodys[x-1];
        head.GetComponent<SpriteRenderer>().sprite = heads[x-1];
    }
}
