using UnityEngine;

public class Land : MonoBehaviour
{
    /// <summary>
    /// Serves as a marker component that MustDisappear looks for on touch.
    /// </summary>
    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
