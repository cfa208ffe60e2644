/*
 * Pans and zooms an orthographic map camera from mouse or touch input each frame, and can glide it
 * to a given x,y. Update applies zoom and depth clamps, then moves the camera by the velocity that
 * GetInertiaSpeed returns, scaled by screen DPI and current zoom so a drag covers a similar share
 * of the view at any zoom. GetInertiaSpeed keeps its drag state in static fields, so every
 * instance shares one inertia state, and it must be called once per frame for that state to age
 * correctly. MoveTo starts a coroutine that eases the camera toward a target and replaces any
 * glide still running.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// RequireComponent guarantees the Camera that Awake fetches, so thisCamera is never missing on
/// this object.
/// </summary>
[RequireComponent(typeof(Camera))]
public class MapCameraController : MonoBehaviour
{
    public float zoomSpeed = 0.01f;
    public float translateSpeed = 1f;

    public float moveToCameraSpeed = 2f;
    
    private Camera thisCamera;
    private Coroutine moveCoroutine;
    private Map map;

    //Mouse input:
    private Vector2 prevMousePos;

    /// <summary>
    /// These fields are static because GetInertiaSpeed is static, so drag, speed and release state
    /// is shared by all instances of this controller.
    /// </summary>
    private static Vector3 inertia_speed = Vector3.zero;
    private static Vector3 inertia_avgSpeed = Vector3.zero;
    private static bool inertia_dragging = false;
    private static float inertia_lerpSpeed = 2f;
    private static Vector3 inertial_lastMousePosition = Vector3.zero;
    private static float inertial_additionalAcceleration = 1f;

    private void Awake()
    {
        thisCamera = GetComponent<Camera>();
        
        map = FindObjectOfType<Map>();
    }

    private void Update()
    {
        float zoom = thisCamera.orthographicSize;

        // The pan scale grows with zoom and shrinks with the cube of DPI relative to 96. Example:
        // at 192 DPI, translateSpeed 1 and size 10, 96 * (1/8) * 1 * 10 = 120.
        float translateS = 96f * (1f/ Mathf.Pow(UnityUtils.GetScreenDPI()/96.0f, 3)) * translateSpeed * zoom;

        if (EventSystem.current != null)
        {
              //Camera zoom:
            if (UnityUtils.IsMobile(Application.platform))
            {
                if (Input.touchCount == 2)
                {
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);

                    Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
                    Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

                    float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
                    float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

                    // Only a pinch counts here: fingers moving apart or together give a negative
                    // dot product, while both sliding the same way (a two-finger drag) give a
                    // positive one and are ignored.
                    if (Vector2.Dot(touchZero.deltaPosition, touchOne.deltaPosition) < 1.0f)
                    {
                        // This is positive when the fingers close, so pinching in enlarges the
                        // orthographic size and zooms out.
                        float difference = prevMagnitude - currentMagnitude;

                        // The change is proportional to current size and pixel distance. Example:
                        // zoomSpeed 0.01, size 10, fingers 50 px closer gives 0.01 * 10 / 100 * 50
                        // = 0.05 larger.
                        thisCamera.orthographicSize += zoomSpeed * zoom / 100 * difference;
                    }
                }
            }
            else
            {
                // Scrolling forward gives a positive axis value and shrinks the size (zoom in);
                // multiplying by the current size makes each notch a fixed fraction of the view.
                thisCamera.orthographicSize += zoomSpeed * zoom * -Input.GetAxis("Mouse ScrollWheel");
            }

             //Movement restriction:
            Vector3 position = transform.position;
            // Keeps z within -2000 to -2; x and y are not limited here.
            if (position.z > -2)
            {
                transform.position = new Vector3(position.x, position.y, -2);
            }
            if (position.z < -2000)
            {
                transform.position = new Vector3(position.x, position.y, -2000);
            }

              //Zoom restriction:
            if (thisCamera.orthographicSize <= 2f)
            {
                thisCamera.orthographicSize = 2f;
            }
        }

        prevMousePos = Input.mousePosition;
        // Translate moves along the camera's own local axes by default.
        transform.Translate(GetInertiaSpeed(translateS));
    }

    /// <summary>
    /// While a drag is active, velocity follows the negated pointer movement so the map moves with
    /// the finger, and a smoothed average is kept; on release the average becomes the velocity,
    /// which then decays each frame. CameraInertia 0 stops motion at once when not dragging, and 2
    /// scales the release speed by how far the pointer moved in the last frame.
    /// </summary>
    public static Vector3 GetInertiaSpeed(float inertia_acceleration)
    {
        if (UnityUtils.IsMobile(Application.platform))
        {
            if (Input.GetMouseButtonDown(0))
            {
                inertia_dragging = true;
                inertia_speed = Vector3.zero;
                inertia_avgSpeed = Vector3.zero;
            }

            if (Input.GetMouseButtonUp(0) && IUMobileSettings.CameraInertia == 2)
            {
                // Example: a pointer that moved 30 px since the previous call gives a factor of 3.
                inertial_additionalAcceleration = (Input.mousePosition - inertial_lastMousePosition).magnitude / 10;
            }

            if (Input.touchCount == 1 && inertia_dragging)
            {
                Touch touch = Input.GetTouch(0);
                inertia_speed = new Vector3(-touch.deltaPosition.x, -touch.deltaPosition.y, 0) * inertia_acceleration;
                // Lerp with t = deltaTime moves the average only a small step per frame (about
                // 1.6% at 60 fps), so it reflects sustained motion rather than the last jerk
                // before release.
                inertia_avgSpeed = Vector3.Lerp(inertia_avgSpeed, inertia_speed, Time.deltaTime);
            }
            else
            {
                if (Input.touchCount == 0 && inertia_dragging)
                {
                    inertia_speed = inertia_avgSpeed;
                    inertia_dragging = false;
                }

                float lerp = Time.deltaTime * inertia_lerpSpeed;
                // This is exponential decay: at deltaTime 0.016 the lerp is 0.032, so 96.8% of the
                // speed remains each frame.
                inertia_speed = Vector3.Lerp(inertia_speed, Vector3.zero, lerp);

                if (IUMobileSettings.CameraInertia == 0)
                {
                    inertia_speed = Vector3.zero;
                }
            }
        }
        else
        {
            // Only the right or middle button pans on desktop; the left button is left free.
            if (Input.GetMouseButtonDown(1) || Input.GetMouseButtonDown(2))
            {
                inertia_dragging = true;
                inertia_speed = Vector3.zero;
                inertia_avgSpeed = Vector3.zero;
                // Reset so a release factor from an earlier drag does not carry over; unless
                // CameraInertia is 2 it stays 1.
                inertial_additionalAcceleration = 1f;
            }

            if (Input.GetMouseButtonUp(1) || Input.GetMouseButtonUp(2))
            {
                if (IUMobileSettings.CameraInertia == 2)
                {
                    inertial_additionalAcceleration = (Input.mousePosition - inertial_lastMousePosition).magnitude / 10;
                }
            }
            if ((Input.GetMouseButton(1) || Input.GetMouseButton(2)) && inertia_dragging)
            {
                inertia_speed = new Vector3(-Input.GetAxis("Mouse X"), -Input.GetAxis("Mouse Y"), 0) * inertia_acceleration;
                inertia_avgSpeed = Vector3.Lerp(inertia_avgSpeed, inertia_speed, Time.deltaTime);
            }
            else
            {
                if (inertia_dragging)
                {
                    inertia_speed = inertia_avgSpeed * inertial_additionalAcceleration; //hold this speed
                    inertia_dragging = false;
                }

                float lerp = Time.deltaTime * inertia_lerpSpeed;
                inertia_speed = Vector3.Lerp(inertia_speed, Vector3.zero, lerp);
                if (IUMobileSettings.CameraInertia == 0)
                {
                    inertia_speed = Vector3.zero;
                }
            }
        }
        // Stored on every call so the release factor compares against the pointer position of the
        // previous frame.
        inertial_lastMousePosition = Input.mousePosition;
        
        return inertia_speed;
    }

    public void MoveTo(float x, float y)
    {
        // Stopping first means a new MoveTo replaces the current glide instead of competing with
        // it.
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }

        // Unity cannot start a coroutine on an inactive object, so in that case the call only
        // stops the old glide.
        if (gameObject.activeInHierarchy)
        {
            moveCoroutine = StartCoroutine(MoveToCoroutine(x, y));
        }
    }
    
    IEnumerator MoveToCoroutine(float x, float y)
    {
        Vector3 dest;
        do
        {
            // The destination is rebuilt each frame with the current z, so the glide changes only
            // x and y and never undoes depth.
            dest = new Vector3(x, y, transform.position.z);
            // The step is deltaTime * moveToCameraSpeed * max(distance, 50). Example: speed 2,
            // distance 500, deltaTime 0.02 gives 20; at distance 10 the floor gives 0.02 * 2 * 50
            // = 2, so the approach still ends quickly.
            transform.position = Vector3.MoveTowards(transform.position, dest, Time.deltaTime * moveToCameraSpeed * Mathf.Clamp(Vector3.Distance(transform.position, dest),50f, int.MaxValue));
            yield return null;
        } while (transform.position != dest);
    }

    /// <summary>
    /// Halts a glide in progress; moveCoroutine keeps its old reference afterwards.
    /// </summary>
    void OnStopTranslateAnimation()
    {
        if (moveCoroutine != null)
        {
            StopCoroutine(moveCoroutine);
        }
    }
}
