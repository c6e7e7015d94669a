/*
 * Tracks a rage value divided into three fills and drives the meter's two fill images and its
 * animator. AddRage raises the value and shows the new level on the change image. ResolveRageGain
 * then animates the main fill up to that level. PaySkillExecutionCost removes whole fills and
 * animates the change image down. GetRageFills and IsSkillExecutionPossible count the complete
 * fills, and ShowCost and HideCost switch the cost animation. The component registers itself in
 * MonoBehaviourRegistry while it exists.
 */
using UnityEngine;
using System.Collections;
using Chimera.UI;
using UnityEngine.UI;

public class RageMeter : MonoBehaviour
{
	[SerializeField]
	private Animator m_animator = null;
    [SerializeField]
    private UnityEngine.UI.Image m_fill = null;
    [SerializeField]
    private UnityEngine.UI.Image m_change = null;

    float m_rageValue;
    /// <summary>
    /// Units of rage per fill. Awake replaces the initial 100 with 10, so the meter holds at most
    /// 30.
    /// </summary>
    float m_valueForAFill = 100f;

    void Awake()
    {
        MonoBehaviourRegistry.Instance.AddMonoBehaviour<RageMeter>(this);
        m_rageValue = 0f ;
        if (m_fill)
        {
            m_fill.fillAmount = 0f;
        }
        if(m_change)
        {
            m_change.fillAmount = 0f;
        }
        m_valueForAFill = 10f;
    }

    void OnDestroy()
    {
        MonoBehaviourRegistry.Instance.RemoveMonoBehaviour<RageMeter>();
    }

    /// <summary>
    /// Number of complete fills, capped at 3. With 10 per fill, 25 gives 2 and 30 gives 3.
    /// </summary>
    public int GetRageFills()
    {
        if(m_rageValue<m_valueForAFill)
        {
	        return 0;
        }
    	if(m_rageValue<2f*m_valueForAFill)
        {
	        return 1;
        }
	    if(m_rageValue<3f*m_valueForAFill)
        {
	        return 2;
        }
	    return 3;
    }

    public void IterateRageFill()
    {
        // Rounds down to a whole fill and then adds one fill. For example, 14 becomes 10 and then
        // 20.
        m_rageValue = (int)(m_rageValue/m_valueForAFill)*m_valueForAFill;
        m_rageValue += m_valueForAFill;
        // Passing three fills wraps to 0. From 30, the step gives 40, which resets to 0, while 25
        // stops at exactly 30.
        if (m_rageValue>3*m_valueForAFill)
        {
            //last top was cancled before nothing happens
            m_rageValue = 0;
        }

        if(m_fill)
        {
            m_fill.fillAmount = m_rageValue/(3f*m_valueForAFill);
        }
    }

    public void PaySkillExecutionCost (int rageFills)
    {

        // Removes whole fills and clamps at 0, so 25 minus 2 fills of 10 leaves 5.
        m_rageValue = Mathf.Max(0f, m_rageValue - rageFills * m_valueForAFill);
        // This order matters. Marking the meter usable first copies the old fill level into the
        // change image. The coroutine then sets the fill to the new level before its first yield
        // and drains the change image down to it.
        SetUsableAnimation(true);
        StartCoroutine(AnimatedChangeBarFill(-1f));
        SetRagingAnimation(true);
        SetUsableAnimation(false);
        UpdateCostAnimation(0);
    }

    public void ResolveRageGain()
    {
        StartCoroutine(AnimatedChangeBarFillUpOnEnd());
    }

    //when you are not enterfing rage mode and not pay for enter rage mdoe
    private IEnumerator AnimatedChangeBarFillUpOnEnd()
    {
        // Only the change image is checked here, but the loop also reads the main fill image.
        if(m_change==null)
        {
            yield break;
        }

        // The change image shows the target while the main fill grows by Time.deltaTime each
        // frame. That is one full bar per second, so going from 0.33 to 0.66 takes about a third
        // of a second.
        m_change.fillAmount = m_rageValue / (3f * m_valueForAFill);

        while (m_change.fillAmount > m_fill.fillAmount)
        {
            m_fill.fillAmount += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        m_change.fillAmount = m_fill.fillAmount;

    }


    public void SetRagingAnimation (bool isRaging)
    {
        if (m_animator)
        {
            m_animator.SetBool("SkillUsing", isRaging);
        }
    }



    public IEnumerator AnimatedChangeBarFill(float changeDirection)
    {
        if(m_fill == null || m_change == null)
        {
            yield break;
        }

        // The main fill jumps straight to the target, and the change image then moves toward it by
        // changeDirection times Time.deltaTime each frame. The loop only runs while the change
        // image is above the fill.
        m_fill.fillAmount = m_rageValue / (3f * m_valueForAFill);

        while(m_change.fillAmount > m_fill.fillAmount)
        {
            m_change.fillAmount += changeDirection * Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        m_change.fillAmount = m_fill.fillAmount;
    }

    private void UpdateCostAnimation(int cost)
    {
        if (m_animator)
        {
            // Sets a trigger such as "Cost_2", evaluates the animator immediately with zero time
            // so it is consumed this frame, and then clears it so it does not linger.
            m_animator.SetTrigger("Cost_" + cost);
            m_animator.Update(0f);
            m_animator.ResetTrigger("Cost_" + cost);
        }
    }

    public void SetUsableIfUsable()
    {
        if (MonoBehaviourRegistry.Instance.GetMonoBehaviour<CoreGamePlayBase>() )
        {
        }
    }

    public void SetUsableAnimation(bool usable)
    {
        if (m_animator)
        {
            m_animator.SetBool("SkillUsable",usable);
            m_animator.Update(0f);
        }
        // A usable meter snaps the change image to the current fill level.
        if(usable && m_change != null)
        {
            m_change.fillAmount = m_fill.fillAmount;
        }
    }

    public void StartSkillExecution()
    {
    }

    public bool IsSkillExecutionPossible(int rageFills)
    {
        return GetRageFills() >= rageFills;
    }

    public void AddRage(float value)
    {
        // Rage is capped at three fills, so 25 plus 10 becomes 30. Only the change image moves
        // here, and the main fill catches up in ResolveRageGain.
        m_rageValue = Mathf.Min(3f*m_valueForAFill, m_rageValue + value);
        if(m_change)
        {
            m_change.fillAmount = m_rageValue/(3f*m_valueForAFill);
        }
        if (m_animator)
        {
            m_animator.SetTrigger("RageGained");
        }
    }

    /// <summary>
    /// Returns whether enough fills are available. If they are, the cost for that many fills is
    /// shown. If not, the Cost_0 animation plays.
    /// </summary>
    public bool ShowCost(int rageFills)
    {
        bool hasEnoughPower = false;
        if(GetRageFills()>=rageFills)
        {
            hasEnoughPower = true;
            UpdateCostAnimation(rageFills);
        } 
        else
        {
            UpdateCostAnimation(0);
        }

        SetUsableIfUsable();

        return hasEnoughPower;
    }

    public void HideCost()
    {
        UpdateCostAnimation(0);
        SetUsableAnimation(false);
    }
 }
