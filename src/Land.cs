/*
 * Empty component that MustDisappear looks for on collision to recognise ground.
 */
using UnityEngine;

public class Land : MonoBehaviour
{
    void Start()
    {
        
    }


    void Update()
    {
        
    }
}
