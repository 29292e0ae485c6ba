/*
 * Swaps a block's look to one of several preset mesh and material pairs, chosen by index into the
 * serialized list.
 */
using System;
using UnityEngine;

public class StackBlockObj : MonoBehaviour
{
    [Serializable]
    public struct StackObjStruct
    {
        [SerializeField]
        private Mesh m_ObjMesh;
        public Mesh ObjMesh { get { return m_ObjMesh; } }
        [SerializeField]
        private Material m_MeshMat;
        public Material MeshMat { get { return m_MeshMat; } }
    }

    [SerializeField]
    private StackObjStruct[] m_StackObjects;

    [Space()]
    [SerializeField]
    private MeshFilter m_MeshFilter;
    [SerializeField]
    private MeshRenderer m_MeshRenderer;

    public void InitiateMesh(int _getIndex)
    {
        // The index must be within the list; there is no bounds check, so an out-of-range value
        // throws.
        StackObjStruct _getStruct = m_StackObjects[_getIndex];
        m_MeshFilter.mesh = _getStruct.ObjMesh;
        m_MeshRenderer.material = _getStruct.MeshMat;
    }
}
