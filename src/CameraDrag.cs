/*
 * Pans the object on the world X–Z plane while the left mouse button is held down.
 */
using UnityEngine;

public class CameraDrag : MonoBehaviour
{
    public float dragSpeed = 1f;
    private Vector3 dragOrigin;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            dragOrigin = Input.mousePosition;
            return;
        }

        if (!Input.GetMouseButton(0)) return;

        // The offset is measured from the press point, not from the last frame, so holding the
        // mouse still keeps the object moving every frame.
        Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
        Vector3 move = new Vector3(pos.x * dragSpeed, 0, pos.y * dragSpeed);

        transform.Translate(move, Space.World);
    }
}
