using UnityEngine;

public class RotateAround : MonoBehaviour
{
    public float speed;
    // Update is called once per frame
    void Update()
    {
        // Turns about the local y axis at speed degrees per second, whatever the frame rate.
        transform.Rotate(0, speed*Time.deltaTime, 0);
    }
}
