/*
 * Drives the orthographic space station camera: while pointer input is not over UI, a pinch on
 * mobile or the scroll wheel elsewhere changes orthographicSize, clamped to 1–8, and the parallax
 * camera is moved to this camera's position; then every frame the camera is moved by
 * MapCameraController's inertia speed, scaled by DPI and zoom.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class SpaceStationCamera : MonoBehaviour {
    public Camera paralaxCamera;
    public Camera thisCamera { get; set; }
    private Vector2 prevMousePos;
    public float zoomSpeed = 0.01f;
    public float translateSpeed = 1.0f;
    private float screenDpi = 96;

    private void Awake()
    {
        thisCamera = GetComponent<Camera>();
        screenDpi = UnityUtils.GetScreenDPI();
    }

    private void Update()
    {
        float tOrtSize = thisCamera.orthographicSize;
        // Speed shrinks with the cube of DPI relative to 96 and grows with zoom: at 192 DPI,
        // translateSpeed 1 and orthographicSize 4, it is 96 × 1/8 × 1 × 4 = 48.
        float standardCommonTransSpeed = 96f * (1.0f / Mathf.Pow((screenDpi / 96f), 3)) * translateSpeed * tOrtSize;
        if (!UnityUtils.IsCursorOrTouchUnderUI())
        {
            if (UnityUtils.IsMobile(Application.platform))
            {
                if (Input.touchCount == 2)
                {
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);
                    Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                    Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
                    float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                    float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
                    // Zoom only when the two fingers' movement vectors have a dot product below 1,
                    // so two fingers moving together the same way are not read as a pinch.
                    if (Vector2.Dot(touchZero.deltaPosition, touchOne.deltaPosition) < 1)
                    {
                        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;
                        thisCamera.orthographicSize += zoomSpeed / 100f * deltaMagnitudeDiff;
                    }
                }
            }
            else
            {
                thisCamera.orthographicSize += zoomSpeed * -Input.GetAxis("Mouse ScrollWheel");
            }
            if (thisCamera.orthographicSize < 1f)
            {
                thisCamera.orthographicSize = 1f;
            }
            if (thisCamera.orthographicSize > 8f)
            {
                thisCamera.orthographicSize = 8f;
            }
            paralaxCamera.transform.position = thisCamera.transform.position;
        }
        prevMousePos = Input.mousePosition;
        transform.Translate(MapCameraController.GetInertiaSpeed(standardCommonTransSpeed));
    }
}
