/*
 * Fires iadro projectiles with a half-second cooldown: isClick spawns the prefab under this
 * transform, launches it up and along local z, unparents it and blocks firing until ReloadIadro
 * resets readyToShot.
 */
using UnityEngine;

public class shot : MonoBehaviour
{
    public iadro Iadro;
    public iadro prefab;
    public bool readyToShot = true;
    public float forse;

    public void isClick()
    {
        if (readyToShot == true)
        {
            Iadro = Instantiate(prefab, gameObject.transform, false);
            Iadro.GetComponent<Rigidbody>().AddRelativeForce(new Vector3(0, 20, forse), ForceMode.Impulse); // AddRelativeForce - Толчок вперёд 

            Invoke("ReloadIadro", 0.5f);
            Iadro.transform.parent = null;
            readyToShot = false;
        }
    }
    
    void ReloadIadro()
    {
        readyToShot = true;
    }
}
