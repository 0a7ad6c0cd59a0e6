using UnityEngine;

public class iadro : MonoBehaviour
{
    public float forse; //Сила выстрела
    public float EXPL_Forse;
    public float EXPL_Radius;
    public float Up_EXPL_Force;
    public sphereExplov visualExp; //Анимация взрыва


    public CanBroke canBroke;

    private void Start()
    {
        
        
    }

    /// <summary>
    /// Any collision explodes the ball, whether or not the other object can break.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        // Breaking happens before the overlap query, so the freed pieces are non-kinematic and may
        // be pushed by the blast.
        if (collision.gameObject.TryGetComponent<CanBroke>(out canBroke))
        {
            canBroke.Broke();
        }

        Vector3 explPos = gameObject.transform.position; //Переменна для хранении позиции точки взрыва

        Instantiate(visualExp, explPos, new Quaternion(0, 0, 0, 0)); // Запуск анимации взрыва
        // Collects every collider within the radius, so a body with several colliders is pushed
        // once per collider.
        Collider[] colliders = Physics.OverlapSphere(explPos, EXPL_Radius); //Переменная которая делает сферу в точки взрыва где радиус сферы выставляется вручную

        
        foreach (Collider hit in colliders) //Идем по масиву колайдеров которые обнаружили нашу сферу-триггер
        {
            Rigidbody rg = hit.GetComponent<Rigidbody>();
            if (rg != null)
            {
                rg.AddExplosionForce(EXPL_Forse, explPos, EXPL_Radius, Up_EXPL_Force); //Продбрасываем объект по сфере взрыва
            }
        }

        Destroy(gameObject);
    }

}
