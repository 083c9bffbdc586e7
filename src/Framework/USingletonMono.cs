using UnityEngine;

// The game's singleton component: the first use finds the scene's copy or creates one, kept across scenes.
public class USingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<T>();
                if (s_instance == null) s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                DontDestroyOnLoad(s_instance.gameObject);
            }
            return s_instance;
        }
    }
}
