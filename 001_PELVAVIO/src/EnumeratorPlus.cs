using System;
using System.Collections;


/// <summary>
/// Wrapper class to determine if an enumaertor has iterated throug all it's items
/// </summary>
public class EnumeratorPlus : IEnumerator
{
    /// <summary>
    /// The wrapped Enumarator
    /// </summary>
    private IEnumerator m_internal;

    /// <summary>
    /// True if the enumerator has ended
    /// </summary>
    private bool m_hasEnded = false;

    /// <summary>
    /// Accepts a IEnumerator.
    /// </summary>
    /// <param name="enumerator">IEnumerator to wrap</param>
    public EnumeratorPlus(IEnumerator enumerator)
    {
        this.m_internal = enumerator;
    }

    /// <summary>
    /// Gets the current item in the enumerator.
    /// </summary>
    public Object Current
    {
        get { return m_internal.Current; }
    }

    /// <summary>
    /// Moves to the next item in the enumerator.
    /// </summary>
    public bool MoveNext()
    {
        // Finished is set only once the wrapped enumerator reports no more items, not when the
        // last item is returned.
        bool canMove = m_internal.MoveNext();

        // Once set, the flag stays true until Reset, even if MoveNext is called again.
        if (!canMove)
            m_hasEnded = true;

        return canMove;
    }

    /// <summary>
    /// Resets the enumerator to the begining of the enumerating.
    /// </summary>
    public void Reset()
    {
        m_internal.Reset();
        // Cleared so a reset enumerator reports unfinished until it runs out again.
        m_hasEnded = false;
    }

    /// <summary>
    /// Determines if the enumeraiton has finished.
    /// </summary>
    public bool Finished
    {
        get 
        {
            return this.m_hasEnded;
        }
    }

}
