/*
 * Sends messages to Unity's console only when running a development build.
 */
using UnityEngine;

public class ZDebug : MonoBehaviour
{
	[SerializeField] static bool isDebug;

	public void Start()
	{

	}

	public static void Log(object p_log)
	{
		if (Debug.isDebugBuild)
			Debug.Log(p_log);
	}
}
