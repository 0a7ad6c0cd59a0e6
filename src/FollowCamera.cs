using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public GameObject player; //Публичная переменная в которую попадает наш перс

    private float offsetY;
    private float rotX;
    private float rotZ;

    void Start()
    {
        // Only the height gap is kept; x and z of the camera are never moved by this script.
        offsetY = transform.position.y - player.transform.position.y; // Записываем изначальную высоту
        // These are raw quaternion components, not Euler angles.
        rotX = transform.rotation.x;
        rotZ = transform.rotation.z;
    }

    void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, player.transform.position.y + offsetY, transform.position.z); // Позиция камеры по оси игрога 

        // Rebuilds the rotation each frame from the stored x and z components with y and w forced
        // to zero.
        transform.rotation = new Quaternion(rotX, 0, rotZ, 0);

    }
}
