/*
 * Spawns a new copy of the cub prefab on every IsClick call.
 */
using UnityEngine;

public class Resp : MonoBehaviour
{
    public GameObject cub;

    public void IsClick()
    {
        Instantiate(cub);
    }
}
