/*
 * Turns the object about its vertical axis, scaled by rotationSpeed, while the middle mouse button
 * is held.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public float rotationSpeed;
    private Transform myTransform;

    void Start()
    {
        myTransform = transform;
    }

    void Update()
    {
        if (Input.GetMouseButton(2))
        {
            Vector3 rot = myTransform.eulerAngles;
            rot.y += Input.GetAxis("Mouse X") * rotationSpeed;
            myTransform.eulerAngles = rot;
        }

        if (Input.GetMouseButtonUp(2))
        {
            Vector3 rot = myTransform.eulerAngles;
            // On release the yaw snaps to the nearest 45 degrees: 100 gives round(2.22) * 45 = 90.
            rot.y = Mathf.Round(rot.y / 45) * 45;
            myTransform.eulerAngles = rot;
        }
    }
}
