/*
 * Pushes a platform right by a random 5 to 15 units when its BoxCollider2D overlaps any collider
 * not tagged "Die".
 */
using UnityEngine;

public class PlatformObject : MonoBehaviour
{
	public GameObject spawnArea;
	public int currentNumber;
	public bool isHeightLock;
	public float defaultHeight;
	public MOVESTATES isMoving;
	[Header("For Overlap")]
	private Collider2D m_Collider;
	private ContactFilter2D m_ContactFilter;
	private bool m_isInit;
	/// <summary>
	/// OverlapCollider fills at most these three slots, so any further overlaps go unseen.
	/// </summary>
	private Collider2D[] m_ColliderHits = new Collider2D[3];

	public void CheckForOverlap(){
		// The collider is fetched on the first call and cached.
		if(!m_isInit)
		{
			m_Collider = GetComponent<BoxCollider2D>();
			m_isInit = true;
		}
		int l_hitCount = m_Collider.OverlapCollider(m_ContactFilter, m_ColliderHits);
		if(l_hitCount > 0){
			for(int i = 0; i < l_hitCount; i++){
				if(m_ColliderHits[i] == null)
					continue;
				if(m_ColliderHits[i].tag != "Die")
				{
					Vector3 _setPos = transform.position;
					_setPos.x += Random.Range(5f,15f);
					transform.position = _setPos;
					// Moves at most once per call, and the new position is not checked again here.
					break;
				}
			}
		}
	}
}
