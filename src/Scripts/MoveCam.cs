/*
 * Moves the camera. Escape toggles ModeManager.Viewing; in view mode the axis keys fly the camera
 * freely, otherwise it trails the selector.
 */
using UnityEngine;

public class MoveCam : MonoBehaviour
{
    private float inX = 0.0f;
    private float inY = 0.0f;
    private float inZ = 0.0f;

    Transform selector;
    private void Awake()
    {
        selector = GameObject.FindGameObjectWithTag("Selector").transform;
    }

    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            ModeManager.Viewing = !ModeManager.Viewing;
        }

        if (ModeManager.Viewing == true)
        {
            inX = Input.GetAxisRaw("Width");
            inY = Input.GetAxisRaw("Height");
            inZ = -Input.GetAxisRaw("Depth");

            float radianRotY = Mathf.Deg2Rad * transform.rotation.eulerAngles.y;
            // Rotates the input around Y by the camera's yaw so movement follows its heading; e.g.
            // at 90° yaw, inZ=1 gives x=1, z=0.
            float x = inX * Mathf.Cos(radianRotY) + inZ * Mathf.Sin(radianRotY);
            float z = inX * -Mathf.Sin(radianRotY) + inZ * Mathf.Cos(radianRotY);

            // Steps 0.5 units per frame for a full axis value.
            transform.position = new Vector3(transform.position.x + x * 0.5f,
                                           transform.position.y + inY * 0.5f,
                                           transform.position.z + z * 0.5f);
        }
        else
        {
            transform.position = new Vector3(selector.position.x,
                                             selector.position.y + 2,
                                             selector.position.z - 4);

            Quaternion rotation = transform.rotation;
            // The camera has just been placed at offset (0,2,−4) from the selector, so the aim
            // vector is (0,−2,4) and only the position changes while following.
            rotation.SetFromToRotation(Vector3.forward, selector.position - transform.position);
            transform.rotation = rotation;
        }
    }

}
