/*
 * Abstract base for a scene that receives ZButton press and release events.
 */
using UnityEngine;

public abstract class ZGameScene : MonoBehaviour
{
	public abstract void OnButtonUp(ZButton button);

	public abstract void OnButtonDown(ZButton button);
}
