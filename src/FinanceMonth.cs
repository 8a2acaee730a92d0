/*
 * Describes a finance month by two integers, MonthDay and MonthOffset, plus a report variant that
 * adds an enabled flag and a date field name. Both serialize through Package segments, and the
 * report variant writes and reads its base segment first and its own segment second.
 */
namespace BPM
{
    /// <summary>
    /// 财政月
    /// </summary>
    public class FinanceMonth
        : BPMObject
    {
        #region 构造函数
        public FinanceMonth()
        {
        }
        #endregion

        #region Members
        /// <summary>
        /// These defaults hold for any instance not yet read from a package: day 20 and offset -1.
        /// </summary>
        private int _monthDay = 20;
        private int _monthOffset = -1;
        #endregion

        #region Public Properties
        public int MonthDay
        {
            get { return _monthDay; }
            set { _monthDay = value; }
        }
        public int MonthOffset
        {
            get { return _monthOffset; }
            set { _monthOffset = value; }
        }
        #endregion

        #region IPackable 成员
        /// <summary>
        /// One segment holds MonthDay then MonthOffset, and Read takes them back in the same order.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(_monthDay);
            pkg.Write(_monthOffset);
            pkg.EndSegment();
        }

        public override void Read(Package pkg)
        {
            Segment s = pkg.ReadSegment();
            s.Read(ref _monthDay);
            s.Read(ref _monthOffset);
        }
        #endregion
    }

    /// <summary>
    /// 报表中的财政月
    /// </summary>
    public class ReportFinanceMonth
        : FinanceMonth
    {
        #region 构造函数
        public ReportFinanceMonth()
        {
        }
        #endregion

        #region Members
        private bool _enabled;
        private string _dateField;
        #endregion

        #region Public Properties
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public string DateField
        {
            get { return _dateField; }
            set { _dateField = value; }
        }
        #endregion

        #region IPackable 成员
        public override void Write(Package pkg)
        {
            // The base segment comes first so that base.Read in Read finds it before this class's
            // segment; changing the order on either side would misread both segments.
            base.Write(pkg);
            pkg.BeginSegment();
            pkg.Write(_enabled);
            pkg.Write(_dateField);
            pkg.EndSegment();
        }

        public override void Read(Package pkg)
        {
            base.Read(pkg);
            Segment s = pkg.ReadSegment();
            s.Read(ref _enabled);
            s.Read(ref _dateField);
        }
        #endregion
    }
}
