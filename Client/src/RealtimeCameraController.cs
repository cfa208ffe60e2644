/*
 * Camera for the realtime view. It zooms with a two-finger pinch on mobile or the scroll wheel
 * elsewhere, unless the pointer is over UI, and it pans each frame using the inertia speed from
 * MapCameraController. Zoom and pan speeds grow with the camera's height. Enabling the object puts
 * the camera back at the position it had in Awake.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class RealtimeCameraController : MonoBehaviour {
    private Vector2 prevMousePos;
    private Vector3 firstCamPosition;

    // значения для настройки камеры (типовые диапазоны указаны для 96 DPI):
    public float zoomSpeed = 0.01f;  // 0.05 - 0.1
    public float translateSpeed = 1; // 0.5 - 2
    public float minCamPosY = 40; // минимальная высота камеры над планетой

    public Camera thisCamera { get; set; }

    // one-time first init:
    private void Awake() {
        thisCamera = GetComponent<Camera>();
        firstCamPosition = transform.position;
    }

    private void OnEnable() {
        transform.position = firstCamPosition;
    }

    private void Update() {
        Vector3 prevCamPos = thisCamera.transform.localPosition;

        // Scales with height and with the inverse cube of DPI/96. At 192 DPI the factor is 96/8 =
        // 12, so translateSpeed 1 at height 100 gives 1200.
        float baseMoveSpeed = 96f * (1 / Mathf.Pow(UnityUtils.GetScreenDPI() / 96, 3))
            * translateSpeed * thisCamera.transform.localPosition.y;

        if (!UnityUtils.IsCursorOrTouchUnderUI())
        {
            if (UnityUtils.IsMobile(Application.platform)) {
                // scaling with two fingers
                if (Input.touchCount == 2) {
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);

                    Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                    Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                    float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                    float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
                    float fingersDot = Vector2.Dot(touchZero.deltaPosition, touchOne.deltaPosition);
                    // dot < 0 : fingers moving towards, dot == 0 : fingers moving alone, dot > 0 : fingers moving in the same way

                    if (fingersDot < 1) {
                        float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

                        // Spreading the fingers makes the diff negative, so the camera moves
                        // forward. A distance going from 200 to 250 at height 100 with zoomSpeed
                        // 0.01 gives 0.01 * 100 / 100 * -50 = -0.5, a 0.5-unit move forward.
                        thisCamera.transform.Translate(Vector3.back *
                            (zoomSpeed * thisCamera.transform.localPosition.y / 100 * deltaMagnitudeDiff), Space.Self);
                    }
                }
            } else {
                // zooming with mouse scroll
                thisCamera.transform.Translate(Vector3.forward * (zoomSpeed * thisCamera.transform.localPosition.y * Input.GetAxis("Mouse ScrollWheel")), Space.Self);
            }

            // Going below minCamPosY restores the whole position from the start of the frame, not
            // just its height.
            if (thisCamera.transform.localPosition.y < minCamPosY) {
                thisCamera.transform.localPosition = prevCamPos;
            }
        }
        prevMousePos = Input.mousePosition;

        Vector3 inertiaSpeed = MapCameraController.GetInertiaSpeed(baseMoveSpeed);
        Vector3 direction = thisCamera.transform.forward;
        // Flattening the forward vector keeps the pan from changing height. It is not normalized,
        // so its length shrinks as the camera tilts down.
        Vector3 cameraPlaneDirection = new Vector3(direction.x, 0, direction.z);
        transform.Translate(cameraPlaneDirection * inertiaSpeed.y, Space.World);
        transform.Translate(Vector3.right * inertiaSpeed.x, Space.Self);
    }
}
