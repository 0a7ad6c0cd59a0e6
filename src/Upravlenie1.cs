/*
 * Drives a tank-like vehicle from the keyboard. FixedUpdate pushes the Rigidbody with W or S,
 * turns the transform with D or A and fires through Shot on Space. LateUpdate spins the wheel
 * transforms by an amount taken from the current velocity. Within each pair (W/S and D/A), the
 * first key wins, but one key from each pair can act at once.
 */
using UnityEngine;

public class Upravlenie1 : MonoBehaviour
{
    public Rigidbody rig;
    public float torque;
    public float forwAndBack;

    public shot Shot;

    public Transform[] leftKolesa;
    public Transform[] rightKolesa;

    private float y_ForTorqueOfKolesa; //Координата по Y, нужна для передачи значения движения, в зависимости от компонента Rigidbody


    // FixedUpdate is called once per physics step
    public void FixedUpdate()
    {
        if (Input.anyKey)
        {


            if (Input.GetKey(KeyCode.W))
            {
                GoForward();
            }
            else if (Input.GetKey(KeyCode.S))
            {
                GoBack();
            }

            if (Input.GetKey(KeyCode.D))
            {
                GoRight();
            }
            else if (Input.GetKey(KeyCode.A))
            {
                GoLeft();
            }

            if (Input.GetKey(KeyCode.Space))
            {
                Shot.isClick();
            }
        }
    }

    //Методы для движений

    void GoForward()
    {
        rig.AddRelativeForce(0, 0, -forwAndBack);
    }

    void GoBack()
    {
        // Reverse uses three quarters of forwAndBack: with 8 it pushes 8 / 4 * 3 = 6 along local
        // +z, opposite to GoForward.
        rig.AddRelativeForce(0, 0, forwAndBack / 4 * 3);
    }

    void GoRight()
    {
        // Turns by a fixed angle per physics step.
        transform.Rotate(0, torque, 0);
    }

    void GoLeft()
    {
        transform.Rotate(0, -torque, 0);
    }

    //Кручения колёс

    void TorqueRightForward()
    {
        // Division binds first, so this is |vx| + |vz| / 2: with velocity (4, 0, 2) it gives 4 + 1
        // = 5 degrees about each wheel's local y this frame.
        y_ForTorqueOfKolesa = Mathf.Abs(rig.velocity.x) + Mathf.Abs(rig.velocity.z) / 2;

        foreach (Transform kolesa in leftKolesa)
        {
            kolesa.Rotate(0, y_ForTorqueOfKolesa, 0);
        }

        foreach (Transform kolesa in rightKolesa)
        {
            kolesa.Rotate(0, y_ForTorqueOfKolesa, 0);
        }
    }

    /// <summary>
    /// Used for D: both sides spin by the negative amount, while TorqueRightForward for A uses the
    /// positive one.
    /// </summary>
    void TorqueLeftForward()
    {
        y_ForTorqueOfKolesa = Mathf.Abs(rig.velocity.x) + Mathf.Abs(rig.velocity.z) / 2;

        foreach (Transform kolesa in leftKolesa)
        {
            kolesa.Rotate(0, -y_ForTorqueOfKolesa, 0);
        }

        foreach (Transform kolesa in rightKolesa)
        {
            kolesa.Rotate(0, -y_ForTorqueOfKolesa, 0);
        }
    }

    void TorqueBothBack()
    {
        y_ForTorqueOfKolesa = Mathf.Abs(rig.velocity.x) + Mathf.Abs(rig.velocity.z) / 2;

        foreach (Transform kolesa in leftKolesa)
        {
            kolesa.Rotate(0, y_ForTorqueOfKolesa, 0);
        }

        foreach (Transform kolesa in rightKolesa)
        {
            kolesa.Rotate(0, -y_ForTorqueOfKolesa, 0);
        }
    }

    /// <summary>
    /// The sides get opposite signs here, and TorqueBothBack flips both of them.
    /// </summary>
    void TorqueBothForward()
    {
        y_ForTorqueOfKolesa = Mathf.Abs(rig.velocity.x) + Mathf.Abs(rig.velocity.z) / 2;

        foreach (Transform kolesa in leftKolesa)
        {
            kolesa.Rotate(0, -y_ForTorqueOfKolesa, 0);
        }

        foreach (Transform kolesa in rightKolesa)
        {
            kolesa.Rotate(0, y_ForTorqueOfKolesa, 0);
        }
    }

    public void LateUpdate()
    {
        // This runs once per rendered frame, so wheel spin per second follows the frame rate,
        // while the movement above follows physics steps.
        if (Input.anyKey)
        {
            if (Input.GetKey(KeyCode.W))
            {
                TorqueBothForward();
            }
            else if (Input.GetKey(KeyCode.S))
            {
                TorqueBothBack();
            }

            if (Input.GetKey(KeyCode.D))
            {
                TorqueLeftForward();
            }
            else if (Input.GetKey(KeyCode.A))
            {
                TorqueRightForward();
            }
        }
    }
}
