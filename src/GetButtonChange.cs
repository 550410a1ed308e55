/*
 * While a UI button is held, switches the player's sprite set and tag every frame. The pointer
 * handlers only set a held flag, and Update does the work. Letting go or dragging the pointer off
 * the button both release it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GetButtonChange : MonoBehaviour,IPointerDownHandler,IPointerUpHandler,IPointerExitHandler
{
    public int type = 1;
    public Transform player;
    private bool IsDown = false;
    // Update is called once per frame
    void Update()
    {
        if (IsDown)
        {
            player.GetComponent<Player>().change(type);
            // The type-to-tag mapping matches the keyboard mapping in PlayerController: 1→Type3,
            // 2→Type2, 3→Type1, 4→Type4.
            if (type ==1)
            {
                player.tag = "Type3";
            }
            else if(type == 2)
            {
                player.tag = "Type2";
            }
            else if (type == 3)
            {
                player.tag = "Type1";
            }
            else if (type == 4)
            {
                player.tag = "Type4";
            }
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
