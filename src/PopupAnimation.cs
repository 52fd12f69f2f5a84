/*
 * Pulses a UI element's scale. The scale grows by 2 per second from its starting x value until it
 * is 35% larger, then shrinks back and snaps to the original. Example: 1 reaches 1.35 in about
 * 0.175 seconds. Calls made during a pulse are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupAnimation : MonoBehaviour
{
    public static PopupAnimation instance;

    float size;

    bool startEffect;
    bool isEffect;
    bool EffectBack;

    float orignalSize;

    RectTransform objectToAnimate;

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (startEffect)
        {
            objectToAnimate.transform.localScale = new Vector2(size, size);
            size += Time.deltaTime * 2;

            if (size >= orignalSize + (orignalSize * 35) / 100)
            {
                startEffect = false;
                EffectBack = true;
            }
        }

        if (EffectBack)
        {
            objectToAnimate.transform.localScale = new Vector2(size, size);
            size -= Time.deltaTime * 2;

            if (size <= orignalSize)
            {
                objectToAnimate.transform.localScale = new Vector2(orignalSize, orignalSize);
                EffectBack = false;
                isEffect = false;
            }
        }
    }


    public void PopupEffect(GameObject _obj = null)
    {
        if (!isEffect)
        {
            isEffect = true;
            startEffect = true;
            objectToAnimate = _obj.transform.GetComponent<RectTransform>();
            // The original x scale is used for both axes.
            size = orignalSize = objectToAnimate.transform.localScale.x;
        }
    }
}
