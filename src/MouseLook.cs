/*
 * Rotates this object from the mouse movement it adds up, turning about the up axis and the
 * negative right axis on top of the rotation it had at Start. Mouse input is ignored while
 * PlayerBehaviour.isLookingItem is set.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float sensitivityX = 15f;
    public float sensitivityY = 15f;

    public float minimumX = -360f;
    public float maximumX = 360f;

    public float minimumY = -60f;
    public float maximumY = 60f;

    float rotationX = 0f;
    float rotationY = 0f;

    Quaternion originalRotation;

    void Start()
    {
        // Freezing the rigidbody's rotation keeps physics from fighting the rotation written each
        // frame.
        if (GetComponent<Rigidbody>())
            GetComponent<Rigidbody>().freezeRotation = true;

        originalRotation = transform.localRotation;
    }

    void Update()
    {
        if (!PlayerBehaviour.isLookingItem)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivityX;
            rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

            // The summed angles are clamped every frame, so with the defaults rotationY of 70
            // becomes 60.
            rotationX = ClampAngle(rotationX, minimumX, maximumX);
            rotationY = ClampAngle(rotationY, minimumY, maximumY);

            Quaternion xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
            Quaternion yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);

            // Yaw comes before pitch, so pitch turns about the already-yawed local axis.
            transform.localRotation = originalRotation * xQuaternion * yQuaternion;
        }
    }

    /// <summary>
    /// Shifts the angle by one full turn if it is beyond ±360, then clamps it to [min, max]; for
    /// example, -400 becomes -40.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
