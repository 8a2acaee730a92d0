/*
 * Holds two Package records, licence details and a task snapshot entry. Each writes its fields
 * into one segment and reads them back in the same order.
 */
using System;

namespace BPM
{
    /// <summary>
    /// Licence details are read-only from outside; only the constructors and Read set them.
    /// </summary>
    public class BPMLicenceInfo : BPMObject
    {
        private BPMLicenceType _licenceType;
        private string _mac;
        private string _companyName;
        private int _users;
        private int _cpus;
        /// <summary>
        /// _days has no property. It is set only by the constructors and carried through Write and
        /// Read.
        /// </summary>
        private int _days;
        private DateTime _expireTime;

        /// <summary>
        /// Defaults are an unknown type, empty MAC and company name, -1 users and CPUs, and 30
        /// days. The expiry is 30 days after the local current time, so an object created at noon
        /// on day 1 expires at noon on day 31.
        /// </summary>
        public BPMLicenceInfo()
        {
            _licenceType = BPMLicenceType.Unknow;
            _mac = String.Empty;
            _companyName = String.Empty;
            _users = -1;
            _cpus = -1;
            _days = 30;
            _expireTime = DateTime.Now.AddDays(_days);
        }

        /// <summary>
        /// Stores every argument as given; days and expireTime are not checked against each other.
        /// </summary>
        public BPMLicenceInfo(
            BPMLicenceType licenceType,
            string mac,
            string companyName,
            int users,
            int cpus,
            int days,
            DateTime expireTime)
        {
            _licenceType = licenceType;
            _mac = mac;
            _companyName = companyName;
            _users = users;
            _cpus = cpus;
            _days = days;
            _expireTime = expireTime;
        }

        public BPMLicenceType LicenceType
        {
            get { return _licenceType; }
        }

        public string MAC
        {
            get { return _mac; }
        }

        public string CompanyName
        {
            get { return _companyName; }
        }

        public int Users
        {
            get { return _users; }
        }

        public int CPUs
        {
            get { return _cpus; }
        }

        public DateTime ExpireTime
        {
            get { return _expireTime; }
        }

        /// <summary>
        /// The licence type goes through WriteIEnum. Read must take the seven values back in this
        /// same order.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.WriteIEnum(_licenceType);
            pkg.Write(_mac);
            pkg.Write(_companyName);
            pkg.Write(_users);
            pkg.Write(_cpus);
            pkg.Write(_days);
            pkg.Write(_expireTime);
            pkg.EndSegment();
        }

        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _licenceType);
            seg.Read(ref _mac);
            seg.Read(ref _companyName);
            seg.Read(ref _users);
            seg.Read(ref _cpus);
            seg.Read(ref _days);
            seg.Read(ref _expireTime);
        }
    }
}

namespace BPM
{
    /// <summary>
    /// Records a snapshot of a task as a task ID, a creation time, and a version number with its
    /// description.
    /// </summary>
    public class _SnapshotItem : BPMObject
    {
        protected int _taskid;
        protected DateTime _createDate;
        protected int _version;
        protected string _versiondesc;
        public int TaskID
        {
            get { return _taskid; }
            set { _taskid = value; }
        }

        public DateTime CreateDate
        {
            set { _createDate = value; }
            get { return _createDate; }
        }

        public int Version
        {
            set { _version = value; }
            get { return _version; }
        }

        public string VersionDesc
        {
            set { _versiondesc = value; }
            get { return _versiondesc; }
        }

        /// <summary>
        /// Writes task ID, date, version and description in one segment. Read consumes them in the
        /// same order.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(_taskid);
            pkg.Write(_createDate);
            pkg.Write(_version);
            pkg.Write(_versiondesc);
            pkg.EndSegment();
        }

        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _taskid);
            seg.Read(ref _createDate);
            seg.Read(ref _version);
            seg.Read(ref _versiondesc);
        }
    }
}
