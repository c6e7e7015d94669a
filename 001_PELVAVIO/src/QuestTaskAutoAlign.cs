/*
 * Sets AlignmentRight on start: even sibling indices (0, 2, 4) align right.
 */
using UnityEngine;

public class QuestTaskAutoAlign : MonoBehaviour
{
    private void Start()
    {
        Align();
    }

    public void Align()
    {
        GetComponent<Animator>().SetBool("AlignmentRight", transform.GetSiblingIndex() % 2 == 0);
    }
}
