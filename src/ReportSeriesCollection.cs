/*
 * Keyed list of ReportSeries that can also create and add items through its IPackableCollection
 * members.
 */
using System;

namespace BPM
{
    public class ReportSeriesCollection : BPMList<ReportSeries>, IPackableCollection
    {
        /// <summary>
        /// Items are keyed by Name; a null item gets the empty key.
        /// </summary>
        protected override string GetKey(ReportSeries value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            else
            {
                return value.Name;
            }
        }
        #region IPackableCollection Members

        public virtual IPackableItem GetNewItem()
        {
            return new ReportSeries();
        }

        public void InterAdd(IPackableItem value)
        {
            base.Add(value as ReportSeries);
        }

        #endregion
    }
}
