/*
 * Spins its object clockwise about the screen axis at 300 degrees per second, independent of frame
 * rate, while IsRotate is set true.
 */
using UnityEngine;

public class UIRotateAnimation : MonoBehaviour
{
    private bool isRotate = false;
    private float rotateSpeed = 300f;

    public bool IsRotate
    {
        set { this.isRotate = value; }
    }

    void Update()
    {
        if (isRotate)
        {
            transform.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
        }
    }
}
