/*
 * Button handler that loads the scene at build index 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene2 : MonoBehaviour
{
   public void loadScene()
    {
        SceneManager.LoadScene(2);
    }
}
