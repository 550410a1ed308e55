/*
 * Alternates a cloud between two sprites on a fixed interval, forever, from a coroutine started in
 * Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cloud : MonoBehaviour
{
    public float cd = 1.5f;
    public Transform cloud;
    /// <summary>
    /// Tracks which sprite is showing: 1 means cloud1, 2 means cloud2.
    /// </summary>
    private int flg = 1;
    public Sprite cloud1;
    public Sprite cloud2;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(cloudChange());
    }

    IEnumerator cloudChange()
    {
        while (true)
        {
            // The wait comes first, so the initial sprite stays for one full interval before the
            // first swap.
            yield return new WaitForSeconds(cd);
            if (flg==1)
            {
                flg = 2;
                cloud.GetComponent<SpriteRenderer>().sprite = cloud2;
            }
            else
            {
                flg = 1;
                cloud.GetComponent<SpriteRenderer>().sprite = cloud1;
            }
        }
    }
}
