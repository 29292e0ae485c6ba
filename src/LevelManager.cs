using UnityEngine;

public class LevelManager : MonoBehaviour
{

    public static LevelManager instance;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Reset()
    {
    }

    public void Instantiate(int count)
    {
    }

}
