/*
 * Serializable pair of block speeds, a middle and an end value, set in the inspector and exposed
 * read-only.
 */
using UnityEngine;

[System.Serializable]
public struct StackMode_PatternStruct
	{
		public StackMode_BlockSpeed MidSpeed
		{
			get
			{
				return m_MidSpeed;
			}
		}

		public StackMode_BlockSpeed EndSpeed
		{
			get
			{
				return m_EndSpeed;
			}
		}

		[UnityEngine.SerializeField]
		private StackMode_BlockSpeed m_MidSpeed;

		[UnityEngine.SerializeField]
		private StackMode_BlockSpeed m_EndSpeed;
	}
