/*
 * Each frame, unless paused, a mouse click on desktop or the start of the first touch on Android
 * is turned into a world point in the z = 0 plane, and a copy of triggerObject is spawned there.
 * The platform is checked once in Start, and every platform other than Android takes the desktop
 * path.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public GameObject triggerObject;
    /// <summary>
    /// While true, Update reads no input, so nothing is spawned.
    /// </summary>
    public bool pause;

    private Vector3 target;
    private string platform;

    void Start ()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            platform = "android";
        }
        else
        {
            platform = "windows";
        }
    }
	
	void Update ()
    {
        if (pause == false)
        {
            if (platform == "windows")
            {
                OnWindows();
            }
            else if (platform == "android")
            {
                OnAndroid();
            }
        }
    }

    private void OnWindows()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            target = Camera.main.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);
            // Zeroing z places the spawned object in the z = 0 plane whatever the camera's depth.
            target.z = 0;
            Instantiate(this.triggerObject, target, transform.rotation);
        }
    }

    private void OnAndroid()
    {
        // Only touch 0 is read, and only in its Began phase, so a held finger spawns a single
        // object.
        if (Input.touchCount > 0)
        {
            // React to the start of the first touch.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                target = Camera.main.GetComponent<Camera>().ScreenToWorldPoint(Input.GetTouch(0).position);
                target.z = 0;
                Instantiate(this.triggerObject, target, transform.rotation);
            }
        }
    }
}
