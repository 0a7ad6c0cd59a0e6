/*
 * Replaces the Rigidbody's center of mass with massCenter once, at startup.
 */
using UnityEngine;

public class CenterOfMassForObj : MonoBehaviour
{
    public Vector3 massCenter;

    void Start()
    {
        GetComponent<Rigidbody>().centerOfMass = massCenter;
    }

}
