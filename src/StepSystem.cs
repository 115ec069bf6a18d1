/*
 * Walks through a list of steps, keeping the current step's objects active and sending the camera
 * to that step's position through MoveCameraToPoint. Start shows step 0, and the arrow keys move
 * back and forward.
 */
using UnityEngine;

public class StepSystem : MonoBehaviour
{
    public GameObject mainCamera;
    public MoveCameraToPoint mcp;
    public Step[] steps;
    int currentStep;

    void Start()
    {
        steps[currentStep].stepObjects.SetActive(true);
        mcp.MoveToPoint(steps[currentStep].cameraPosition);
    }

    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PreviousStep();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            NextStep();
        }
    }

    public void NextStep()
    {
        if (currentStep + 1 < steps.Length) currentStep++;
        else Debug.Log("index out of bounds");
        // At the last step, currentStep does not change, so this index is the current step, which
        // is hidden and then shown again.
        steps[System.Math.Max(currentStep - 1, 0)].stepObjects.SetActive(false);
        steps[currentStep].stepObjects.SetActive(true);
        mcp.MoveToPoint(steps[currentStep].cameraPosition);
        
    }
    public void PreviousStep()
    {
        if (currentStep - 1 >= 0) currentStep--;
        else Debug.Log("index out of bounds");
        // At step 0, Min selects step 1 when it exists, which was already inactive.
        steps[System.Math.Min(currentStep + 1, steps.Length - 1)].stepObjects.SetActive(false);
        steps[currentStep].stepObjects.SetActive(true);
        mcp.MoveToPoint(steps[currentStep].cameraPosition);
        
    }

    
}

[System.Serializable]
public class Step
{
    public string name;
    public Transform cameraPosition;
    public GameObject stepObjects;
}
