/*
 * Drives Animator parameters from single-string calls. The Set methods take "target.Parameter" for
 * bools and triggers, or "target.Parameter:value" for floats and integers. HandleAnimator splits
 * on "." and resolves the target either as an index into m_Animators or as an exact Animator name.
 * It then dispatches by AnimatorEventType, handing the full string to SetAnimatorFloat or
 * SetAnimatorInt to read the value. The Forward methods skip m_Animators and act on every Animator
 * from GetComponentsInChildren, including one on this GameObject; ForwardInteger and ForwardFloat
 * prefix each Animator's name so the same two parsers can be reused.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

//*************************************************************************

[AddComponentMenu("")]
[DisallowMultipleComponent]
public class AnimationEventControlAnimators : AnimationEventBase
{
    /// <summary>
    /// Inspector-assigned targets: a numeric target in a parse string indexes this list, and a
    /// non-numeric one is matched against the entries' names.
    /// </summary>
    [SerializeField]
    public List<Animator> m_Animators = new List<Animator>();

    /// <summary>
    /// Wrapped in an array because string.Split is called with the string[] overload. "." separates
    /// target and parameter, and for floats it also splits the decimal part of the value.
    /// </summary>
    private string[] m_separators = { "." };
    /// <summary>
    /// Separates the parameter from its value; the integer parser uses it as well as the float
    /// parser.
    /// </summary>
    private string[] m_floatSeparators = { ":" };

    private enum AnimatorEventType
    {
        BoolTrue,
        BoolFalse,
        Trigger,
        Float,
        Integer
    }

    //*************************************************************************

    public void SetBoolTrue(string parseString)
    {
        // Expects "target.Parameter", e.g. "0.IsOpen" sets IsOpen on m_Animators[0] to true.
        this.HandleAnimator(parseString, AnimatorEventType.BoolTrue);
    }

    public void SetBoolFalse(string parseString)
    {
        this.HandleAnimator(parseString, AnimatorEventType.BoolFalse);
    }

    /// <summary>
    /// Format "target.Trigger"; a named target fires on every list entry with that name.
    /// </summary>
    public void SetTrigger(string parseString)
    {
        this.HandleAnimator(parseString, AnimatorEventType.Trigger);
    }

    /// <summary>
    /// Format "target.Parameter:value" with a decimal point in the value, e.g. "Door.Speed:0.5";
    /// see the part-count check in HandleAnimator.
    /// </summary>
    public void SetFloat(string parseString)
    {
        this.HandleAnimator(parseString, AnimatorEventType.Float);
    }

    /// <summary>
    /// Format "target.Parameter:value", e.g. "0.Count:3".
    /// </summary>
    public void SetInteger(string parseString)
    {
        this.HandleAnimator(parseString, AnimatorEventType.Integer);
    }

    //*************************************************************************

    private void HandleAnimator(string parseString, AnimatorEventType type)
    {
        if (string.IsNullOrEmpty(parseString) == false)
        {
            // RemoveEmptyEntries drops empty segments, so "0..IsOpen" still yields ["0",
            // "IsOpen"].
            string[] parsedStrings = parseString.Split(m_separators, System.StringSplitOptions.RemoveEmptyEntries);

            // Floats need more than two parts because the decimal point in the value is split too:
            // "0.Speed:1.5" gives ["0", "Speed:1", "5"]. Integers need two, e.g. "0.Count:3" gives
            // ["0", "Count:3"]. Anything shorter does nothing and logs no warning.
            if ((type != AnimatorEventType.Float && parsedStrings.Length > 1) ||
                (type == AnimatorEventType.Float && parsedStrings.Length > 2))
            {
                string animatorName = parsedStrings[0];
                // For bools and triggers only the second part is the parameter, and extra parts
                // are ignored. For floats and integers it still carries the ":value" tail, which
                // is why those cases reparse the whole string.
                string animatorValue = parsedStrings[1];

                int index = 0;

                // A purely numeric target is always treated as an index, so an Animator named "2"
                // can only be reached by position. Negative or out-of-range indices and null
                // entries are skipped silently.
                if (int.TryParse(animatorName, out index))
                {
                    if (index >= 0 && index < m_Animators.Count && m_Animators[index] != null)
                    {
                        switch (type)
                        {
                            case AnimatorEventType.BoolTrue:
                                m_Animators[index].SetBool(animatorValue, true);
                                break;
                            case AnimatorEventType.BoolFalse:
                                m_Animators[index].SetBool(animatorValue, false);
                                break;
                            case AnimatorEventType.Trigger:
                                m_Animators[index].SetTrigger(animatorValue);
                                break;
                            case AnimatorEventType.Float:
                                this.SetAnimatorFloat(m_Animators[index], parseString);
                                break;
                            case AnimatorEventType.Integer:
                                this.SetAnimatorInt(m_Animators[index], parseString);
                                break;
                        }
                    }
                }
                else
                {
                    // no number as animator reference, search animator in inspector list
                    for (int i = 0; i < m_Animators.Count; ++i)
                    {
                        // There is no break after a match, so every non-null Animator with this
                        // exact name receives the call.
                        if (m_Animators[i] != null && m_Animators[i].name == animatorName)
                        {
                            switch (type)
                            {
                                case AnimatorEventType.BoolTrue:
                                    m_Animators[i].SetBool(animatorValue, true);
                                    break;
                                case AnimatorEventType.BoolFalse:
                                    m_Animators[i].SetBool(animatorValue, false);
                                    break;
                                case AnimatorEventType.Trigger:
                                    m_Animators[i].SetTrigger(animatorValue);
                                    break;
                                case AnimatorEventType.Float:
                                    this.SetAnimatorFloat(m_Animators[i], parseString);
                                    break;
                                case AnimatorEventType.Integer:
                                    this.SetAnimatorInt(m_Animators[i], parseString);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Splits the full string on ":" for the value, then splits the left side on "." for the
    /// parameter name. For example, "0.Count:3" gives ["0.Count", "3"], then ["0", "Count"], and
    /// Count is set to 3. Any parse failure returns without touching the Animator.
    /// </summary>
    private void SetAnimatorInt(Animator anim, string parseString)
    {
        string[] splitColon = parseString.Split(m_floatSeparators, System.StringSplitOptions.RemoveEmptyEntries);
        if (splitColon.Length < 2)
        {
            return;
        }

        int settingFloat = 0;
        // int.TryParse uses the current culture. Text after a second ":" is ignored, since only
        // element 1 is read: "0.Count:3:4" sets 3.
        if (int.TryParse(splitColon[1].Trim(), out settingFloat) == false)
        {
            return;
        }

        string[] splitDot = splitColon[0].Split(m_separators, System.StringSplitOptions.RemoveEmptyEntries);
        // The caller has already resolved the target at index 0, so only the parameter name at
        // index 1 is used here.
        if (splitDot.Length > 1)
        {
            anim.SetInteger(splitDot[1].Trim(), settingFloat);
        }
    }

    /// <summary>
    /// Same format as SetAnimatorInt, e.g. "0.Speed:1.5" sets "Speed" to 1.5. float.TryParse uses
    /// the invariant culture, so the decimal separator is always ".".
    /// </summary>
    private void SetAnimatorFloat(Animator anim, string parseString)
    {
        string[] splitColon = parseString.Split(m_floatSeparators, System.StringSplitOptions.RemoveEmptyEntries);
        if (splitColon.Length < 2)
        {
            return;
        }

        float settingFloat = 0.0f;
        if (float.TryParse(splitColon[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out settingFloat) == false)
        {
            return;
        }

        string[] splitDot = splitColon[0].Split(m_separators, System.StringSplitOptions.RemoveEmptyEntries);
        if (splitDot.Length > 1)
        {
            anim.SetFloat(splitDot[1].Trim(), settingFloat);
        }
    }

    //*************************************************************************

    public void ForwardTrigger(string trigger)
    {
        // GetComponentsInChildren searches this GameObject and its active descendants, so the
        // trigger reaches each of them; m_Animators is not consulted.
        Animator[] animators = this.gameObject.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animators.Length; ++i)
        {
            animators[i].SetTrigger(trigger);
        }
    }

    public void ForwardBoolTrue(string boolean)
    {
        this.ForwardBool(boolean, true);
    }

    public void ForwardBoolFalse(string boolean)
    {
        this.ForwardBool(boolean, false);
    }

    private void ForwardBool(string boolean, bool value)
    {
        Animator[] animators = this.gameObject.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animators.Length; ++i)
        {
            animators[i].SetBool(boolean, value);
        }
    }

    public void ForwardInteger(string parseString)
    {
        Animator[] animators = this.gameObject.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animators.Length; ++i)
        {
            // Prefixes the Animator's own name so SetAnimatorInt finds the parameter at position
            // 1: for "Door" and "Count:3" it parses "Door.Count:3". An Animator name containing
            // "." or ":" shifts those splits.
            this.SetAnimatorInt(animators[i], animators[i].name + m_separators[0] + parseString);
        }
    }

    public void ForwardFloat(string parseString)
    {
        Animator[] animators = this.gameObject.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animators.Length; ++i)
        {
            // Uses the same prefixing as ForwardInteger, so "Speed:1.5" on "Door" becomes
            // "Door.Speed:1.5". The part-count check of HandleAnimator does not apply on this
            // path.
            this.SetAnimatorFloat(animators[i], animators[i].name + m_separators[0] + parseString);
        }
    }
}
