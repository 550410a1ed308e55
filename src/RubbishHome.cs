/*
 * Spawns a random prefab from the list at a random x offset every cd seconds, forever.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RubbishHome : MonoBehaviour
{
    public List<Transform> rubbish;
    public float cd = 1;
    public float left = -2.3f;
    public float right = 2.3f;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Create());
    }
    IEnumerator Create()
    {
        while (true)
        {
            // The integer overload excludes the maximum, so the index runs from 0 to Count-1.
            int index = Random.Range(0,rubbish.Count);
            // The first item spawns at once and the wait follows it.
            Instantiate(rubbish[index],transform.position+new Vector3(Random.Range(left,right),0,0),Quaternion.identity);
            yield return new WaitForSeconds(cd);
        }
    }
}
