/*
 * Eases MainCamera toward a target Transform's position and rotation, one step per frame, until
 * both are within 0.05 of it. MoveToPoint records the start pose and the target. Update then calls
 * MovingProcess each frame while isMoving is set. Keys 1 and 2 pick entries 0 and 1 of positions,
 * but only when no move is running.
 */
using UnityEngine;

public class MoveCameraToPoint : MonoBehaviour
{
    public Transform[] positions;
    public float Speed;
    public GameObject MainCamera;

    bool isMoving;

    Transform currentTarget;

    Vector3 startPosition;
    Quaternion startAngle;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1)) if(!isMoving) MoveToPoint(0);
        if (Input.GetKeyDown(KeyCode.Alpha2)) if (!isMoving) MoveToPoint(1);
        if (isMoving) isMoving = MovingProcess(currentTarget);
    }

    /// <summary>
    /// A direct call restarts from the camera's current pose even in the middle of a move; only the
    /// key shortcuts wait for isMoving to clear.
    /// </summary>
    public void MoveToPoint(Transform point)
    {
        isMoving = true;
        currentTarget = point;

        startPosition = MainCamera.transform.position;
        startAngle = MainCamera.transform.rotation;

    }

    public void MoveToPoint(int index)
    {
        if(index < positions.Length) MoveToPoint(positions[index]);
    }


    public bool MovingProcess(Transform target)
    {
        bool moving = true;

        float totalDistance = Vector3.Distance(startPosition, target.position);

        float totalAngle = Quaternion.Angle(startAngle, target.rotation);

        // Scales turning to travel so both finish together. For example, 90° over 10 units at
        // Speed 2 gives 18° per second.
        float rotateSpeed = (totalAngle / totalDistance) * Speed;

        float distFromTarget = Vector3.Distance(MainCamera.transform.position, target.position);
        float angleDif = Quaternion.Angle(MainCamera.transform.rotation, target.rotation);

        // The move ends only when both position and angle are close; Update stores the returned
        // false in isMoving.
        if (distFromTarget < 0.05f && angleDif < 0.05f)
        {
            moving = false;
            currentTarget = null;
        }
        else
        {
            // Beyond 25 units, movement and rotation both run five times faster, so they stay in
            // step.
            if(distFromTarget > 25)
            {
                MainCamera.transform.position = Vector3.MoveTowards(MainCamera.transform.position, target.position, 5 * Speed * Time.deltaTime);
                MainCamera.transform.rotation = Quaternion.RotateTowards(MainCamera.transform.rotation, target.rotation, 5 * rotateSpeed * Time.deltaTime);
            }
            else
            {
                MainCamera.transform.position = Vector3.MoveTowards(MainCamera.transform.position, target.position, Speed * Time.deltaTime);
                MainCamera.transform.rotation = Quaternion.RotateTowards(MainCamera.transform.rotation, target.rotation, rotateSpeed * Time.deltaTime);
            }
        }

        

        return moving;
    }
}
