/*
 * Moves the player continuously while a UI button is held, by calling PlayerController.move each
 * frame with a fixed direction. Pointer up or exit stops it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GetButtonMove : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
{
    /// <summary>
    /// Passed as the axis value, so -1 moves left and 1 moves right at PlayerController's speed.
    /// </summary>
    public float speed = -1;
    public Transform player;
    private bool IsDown = false;
    // Update is called once per frame
    void Update()
    {
        if (IsDown)
        {
            player.GetComponent<PlayerController>().move(speed);
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        IsDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        IsDown = false;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        IsDown = false;
    }
}
