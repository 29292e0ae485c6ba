/*
 * Shows the splash scene for two seconds, then loads the scene at build index 1.
 */
using UnityEngine;

public class ZSplash : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		LeanTween.delayedCall(2f,LoadGameScene);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void LoadGameScene()
	{
		Application.LoadLevel(1);
	}
}
