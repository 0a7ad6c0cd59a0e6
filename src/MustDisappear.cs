using UnityEngine;

public class MustDisappear : MonoBehaviour
{
    public float time;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Only touching an object with Land schedules removal; other hits are ignored.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.TryGetComponent<Land>(out _))
        {
            ForDestroy();
        }
    }

    private void ForDestroy()
    {
        try
        {
            // Destruction waits the number of seconds set in time; each landing adds its own
            // timer, and the first to run out removes the object.
            Destroy(gameObject, time);
        } catch { }
    }
}
