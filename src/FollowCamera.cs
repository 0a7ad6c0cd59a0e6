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
        // The tilt about x and z, as Euler angles.
        rotX = transform.rotation.eulerAngles.x;
        rotZ = transform.rotation.eulerAngles.z;
    }

    void LateUpdate()
    {
        transform.position = new Vector3(transform.position.x, player.transform.position.y + offsetY, transform.position.z); // Позиция камеры по оси игрога 

        // Rebuilds the rotation each frame from the stored tilt, with no turn about y.
        transform.rotation = Quaternion.Euler(rotX, 0, rotZ);

    }
}
