/*
 * On entering or leaving an animator state, if the matching flag is set, finds an IIKHandler on
 * the animator's GameObject and asks it to move to the enter or exit weight over m_Time. Nothing
 * happens when no handler is found.
 */
using UnityEngine;

public class IKWeightAnimatorBehaviour : StateMachineBehaviour {
	public float m_Time;
	public bool m_FireOnEnter;
	
	[Space(5)]
	public bool m_FireOnExit;
	[Range(0, 1)]
	public float m_ExitWeight;
	[Range(0, 1)]
	public float m_EnterWeight = 1.0f;
	
	[Space(10)]
	public int m_Lock = 5;
	
	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(!m_FireOnEnter)
		{
			return;
		}
		
		IIKHandler ikHandler = (IIKHandler)animator.GetComponent(typeof(IIKHandler));
		if (ikHandler == null) {
			return;
		}
		
		ikHandler.SetWeight(m_EnterWeight, m_Time, true, m_Lock);
	}
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		if(!m_FireOnExit)
		{
			return;
		}
		
		IIKHandler ikHandler = (IIKHandler)animator.GetComponent(typeof(IIKHandler));
		if (ikHandler == null) {
			return;
		}
		
		// Exit passes 0 in the slot where entry passes m_Lock.
		ikHandler.SetWeight(m_ExitWeight, m_Time, true, 0);
	}
}
