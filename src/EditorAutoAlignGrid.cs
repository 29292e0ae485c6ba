/*
 * Empty component marked to run in edit mode; it has no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class EditorAutoAlignGrid : MonoBehaviour
{
}
