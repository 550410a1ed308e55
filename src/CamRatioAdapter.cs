/*
 * Sets the orthographic size every frame so the visible width stays fixed whatever the screen
 * aspect.
 */
using UnityEngine;

public class CamRatioAdapter : MonoBehaviour
{
    [Tooltip("屏幕宽/高")]
    [SerializeField]
    private float ratio1 = 0.75f;

    [Tooltip("正交摄像机Size")]
    [SerializeField]
    private float size1 = 3.75f;
    
    
    private Camera cam;
    void Update()
    {
        float ratio = (float)Screen.width / Screen.height;
        // Half-width is kept at ratio1*size1 = 2.8125; on a 9:16 screen (0.5625) the size becomes
        // 5.
        float size = (ratio1 * size1) / ratio;
        cam = GetComponent<Camera>();
        cam.orthographicSize = size;
    }
}
