using UnityEngine;


public class Skeletron : MonoBehaviour
{
    public Collider DetectingPlayersCol;
    public Collider faidPlayer;
    public bool readyToKill;
    public GameObject player;
    public bool hasShield;
    public float speed;
    public float speedOfRotate;

    public Vector3 start_Pos;

    public GameObject place;
    public GameObject startPos;

    void Start()
    {
        // The copy of place marks where the skeleton stood at start.
        startPos = Instantiate(place, transform.position, new Quaternion(0,0,0,0));
        // Reads the position of the place asset itself, not of the copy made above.
        start_Pos = place.transform.position;
    }


    public void FindPlayer()
    {
        // Update only moves the skeleton while this is true.
        readyToKill = true;

        gameObject.GetComponent<Animator>().SetTrigger("to go");
    }

    public void FadePlayer()
    {
        // Player is cleared before readyToKill goes false, so Update must not run between these
        // lines.
        player = null;

        gameObject.GetComponent<Animator>().SetTrigger("to stop");

        readyToKill = false;

    }

    // Update is called once per frame
    void Update()
    {
        // Player must be set whenever readyToKill is true, since the body reads player.transform.
        if (readyToKill)
        {
            

                // Own position in local space is the origin, so this compares the player's local x
                // with zero.
                if (Mathf.Abs(transform.InverseTransformPoint(player.transform.position).x) > Mathf.Abs(transform.InverseTransformPoint(gameObject.transform.position).x)) // Логика поворота
                {

                    // Turns toward whichever side of the local x axis the player is on.
                    if (transform.InverseTransformPoint(player.transform.position).x > transform.InverseTransformPoint(gameObject.transform.position).x)
                    {
                        transform.Rotate(0, speedOfRotate * Time.deltaTime, 0); //Трансформ для наблюдения за объектом игрока имитирую что он идёт по осей Z
                    }
                    else if (transform.InverseTransformPoint(player.transform.position).x < transform.InverseTransformPoint(gameObject.transform.position).x)
                    {
                        transform.Rotate(0, -speedOfRotate * Time.deltaTime, 0); //Трансформ для наблюдения за объектом игрока имитирую что он идёт по осей Z
                    }

                }

                // Moves forward whenever the player's local z is nonzero, even if the player is
                // behind.
                if (Mathf.Abs(transform.InverseTransformPoint(player.transform.position).z) > Mathf.Abs(transform.InverseTransformPoint(gameObject.transform.position).z)) // Движение к Z
                {
                    transform.Translate(0, 0, speed * Time.deltaTime); //Скелет двигается к игроку по осей оправленной по его Z
                }

            

            
        }
    }
}
