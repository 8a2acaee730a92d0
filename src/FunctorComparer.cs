/*
 * Adapts a Comparison<T> delegate to IComparer<T>: Compare only invokes the delegate given to the
 * constructor, so that delegate must not be null when Compare runs.
 */
using System;
using System.Collections.Generic;

namespace BPM
{
    internal sealed class FunctorComparer<T> : IComparer<T>
    {
        private Comparer<T>     c = Comparer<T>.Default;
        Comparison<T>           comparison;

        public FunctorComparer(Comparison<T> comparison)
        {
            this.comparison = comparison;
        }

        #region IComparer<T> 成员

        public int Compare(T x, T y)
        {
            return comparison.Invoke(x, y);
        }

        #endregion
    }
}
