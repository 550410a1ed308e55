/*
 * Button handler that quits the application.
 */
using UnityEngine;

public class Exit : MonoBehaviour
{
    public void ExitGame()
    {
        Application.Quit();
    }
}
