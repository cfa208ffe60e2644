/*
 * Spins this UI element steadily about its forward axis, at a speed that does not depend on frame
 * rate.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class SelectionScript : MonoBehaviour
{
    private RectTransform thisRect;
    public float speed = 1;
    void Awake()
    {
        thisRect = GetComponent<RectTransform>();
    }

    // Update is called once per frame
    void Update()
    {
        // The angle is in degrees and scales with elapsed time, so speed 1 gives one full turn
        // every 360 seconds.
        thisRect.Rotate(Vector3.forward, Time.deltaTime * speed);
    }
}
