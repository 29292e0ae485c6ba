using UnityEngine;

public class StickToCam : MonoBehaviour
{

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position = Camera.main.transform.position;
	}
}
