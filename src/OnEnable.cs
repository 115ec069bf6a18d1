/*
 * Flips the enabled flag of the RotateAround component on the same GameObject.
 */
using UnityEngine;

public class OnEnable : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void ToggleState() {
        GetComponent<RotateAround>().enabled = !GetComponent<RotateAround>().enabled;
    }
}
