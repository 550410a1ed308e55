/*
 * Fades an Image out and then destroys its object. Once ischange is set, alpha drops by 0.05 every
 * typetimer seconds, so from full opacity it takes 20 steps, about 4 seconds at 0.2.
 */
using UnityEngine;
using UnityEngine.UI;

public class gradualchange : MonoBehaviour
{
    private Image image;
    [HideInInspector]
    public bool ischange;
    public float typetimer = 0.2f;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        startChange();
    }
    void startChange()
    {
        if (ischange)
        {
            timer += Time.deltaTime;
            if (timer >= typetimer)
            {
                timer = 0;
                float alpha = image.color.a - 0.05f;
                // Clamping makes alpha exactly 0, so the equality check below can trigger the
                // finish.
                if (alpha < 0)
                {
                    alpha = 0;
                }
                image.color = new Color(image.color.r,image.color.g,image.color.b,alpha);
                if (alpha == 0)
                {
                    FinishChange();
                }
            }

        }
    }
    void FinishChange()
    {
        ischange = false;
        timer = 0;
        // Destroying the object removes the overlay, so the fade can't run again.
        Destroy(this.gameObject);
    }
}
