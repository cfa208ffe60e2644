/*
 * Scrolls a RawImage texture sideways at speed UV units per second; the negative aspect-ratio
 * width mirrors it and repeats it once per image height.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class PathAnimation : MonoBehaviour
{
    private RawImage img;
    public float Wk = 1f;
    public float H = 1f;
    public float speed = 1f;

    void Awake()
    {
        img = GetComponent<RawImage>();
    }

    void Update()
    {
        float W = 1;
        W = img.rectTransform.rect.width / img.rectTransform.rect.height;
        img.uvRect = new Rect(img.uvRect.x + Time.deltaTime*speed, 0f, -W, H);
    }
}
