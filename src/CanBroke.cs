/*
 * Breaks an object into loose physics pieces: it drops its own collider, gives children or
 * grandchildren box colliders, makes child rigidbodies non-kinematic, detaches them, spawns
 * optional money above and destroys itself.
 */
using UnityEngine;

public class CanBroke : MonoBehaviour
{
    public Transform trans;
    public GameObject money;

    
    public void Broke()
    {
        Destroy(gameObject.GetComponent<Collider>());

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Transform tr = gameObject.transform.GetChild(i);

            if (tr.childCount == 0)
            {
                tr.gameObject.AddComponent<BoxCollider>();
            }
            else
            {
                for (int j = 0; j < tr.childCount; j++)
                {
                    tr.GetChild(j).gameObject.AddComponent<BoxCollider>();
                }
            }

            tr.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        }

        // Detaching only after the loop keeps child indices stable while iterating, and the pieces
        // survive the Destroy below.
        gameObject.transform.DetachChildren();

        
        if(money != null)
        {
            Instantiate(money, gameObject.transform.position += new Vector3(0, 0.5f, 0), gameObject.transform.rotation);
        }
        
        Destroy(gameObject);
    }
}
