/*
 * Base of the game's managers: Instance gives the one live component of type T. It is found
 * lazily (other objects read it from their own Awake), so the base has no Awake of its own: the
 * cached one while it is alive, else the active one in the scene, else a new GameObject named
 * after T that carries it.
 */
using UnityEngine;

public class ZSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_instance;

    public static T Instance
    {
        get
        {
            // A destroyed component compares equal to null, so a scene reload finds the new one.
            if (s_instance == null)
            {
                s_instance = FindObjectOfType<T>();
                if (s_instance == null)
                {
                    s_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
            }
            return s_instance;
        }
    }
}
