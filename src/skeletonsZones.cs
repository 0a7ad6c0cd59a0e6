/*
 * Trigger zone that makes its parent Skeletron chase an object tagged Player on entry, or stop on
 * exit, as forGo and forFade allow.
 */
using UnityEngine;

public class skeletonsZones : MonoBehaviour
{
    public Skeletron skelet;
    public bool forGo;
    public bool forFade;

    void Start()
    {
        // Only the direct parent is checked; without a Skeletron there, skelet stays null and both
        // triggers are ignored.
        skelet = transform.parent.gameObject.GetComponent<Skeletron>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && skelet != null)
        {
            if (forGo)
            {
                skelet.player = other.gameObject;
                skelet.FindPlayer();
            }
        }
    }


    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player" && skelet != null)
        {
            if (forFade)
            {
                skelet.player = other.gameObject;
                skelet.FadePlayer();
            }
        }
    }

}
