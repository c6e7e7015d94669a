// Stands in for the maker's library (Chimera): a chain of argument checks, run in order by Perform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Chimera.Library.Components.DotNet.Services
{
    /// <summary>
    /// Collects checks and runs them in the order they were added when Perform is called. The
    /// first failing check ends the run, so a later check (a CustomCheck reading a list, say) only
    /// runs once the checks before it have passed.
    /// </summary>
    public class MissingArgumentChecker
    {
        private readonly List<Func<bool>> m_checks = new List<Func<bool>>();

        public MissingArgumentChecker CheckStringForNullOrEmpty(string value)
        {
            m_checks.Add(() => !string.IsNullOrEmpty(value));
            return this;
        }

        public MissingArgumentChecker CheckListForNullOrEmpty(IEnumerable list)
        {
            m_checks.Add(() => list != null && list.GetEnumerator().MoveNext());
            return this;
        }

        public MissingArgumentChecker CheckObjectForNull(object value)
        {
            m_checks.Add(() => value != null);
            return this;
        }

        /// <summary>
        /// Passes when min &lt;= value &lt;= max (both ends included).
        /// </summary>
        public MissingArgumentChecker CheckValueInRange<T>(T value, T min, T max) where T : IComparable<T>
        {
            m_checks.Add(() => value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0);
            return this;
        }

        public MissingArgumentChecker CustomCheck(Func<bool> check)
        {
            m_checks.Add(check);
            return this;
        }

        /// <summary>
        /// True when every check passes (also when none was added).
        /// </summary>
        public bool Perform()
        {
            foreach (Func<bool> check in m_checks)
            {
                if (!check())
                {
                    return false;
                }
            }
            return true;
        }
    }
}
