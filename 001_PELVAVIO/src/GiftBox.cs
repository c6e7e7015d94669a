/*
 * Sends a collect action to the list item that created this box. Each SetCallback clears the other
 * reference, so only the last tile set is called.
 */
using UnityEngine;

public class GiftBox : MonoBehaviour {

	private EnemyListItem m_enemyItem;
	private FlockerListItem m_flockerItem;
	
    public void SetCallback(EnemyListItem enemy) {
	    m_enemyItem = enemy;
	    m_flockerItem = null;
    }

    public void SetCallback(FlockerListItem flocker) {
	    m_flockerItem = flocker;
	    m_enemyItem = null;
    }

    public void OnCollect() {
	    if (m_flockerItem != null) {
		    m_flockerItem.OpenFlockerDetails();
	    }
	    if (m_enemyItem != null) {
		    m_enemyItem.ClickedPig();
	    }
    }
}
