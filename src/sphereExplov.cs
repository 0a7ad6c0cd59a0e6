using UnityEngine;

public class sphereExplov : MonoBehaviour
{

    /// <summary>
    /// Called from an animation event at the end of the explosion clip.
    /// </summary>
    public void ToDestroy() // Метод для уничтожения обьекта. Вставляется в анимации
    {
        Destroy(gameObject);
    }
}
