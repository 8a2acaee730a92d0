/*
 * Carries the outcome of submitting a process: the result type, task ID, serial number, re-entry
 * key, a custom message and a collection of account names. It is serialized as one segment of the
 * scalar fields, followed by the Accounts collection as a separate item.
 */
namespace BPM
{
    /// <summary>
    /// 提交流程后的返回结果
    /// </summary>	
    public class PostResult
        : BPMObject
    {
		public PostResult()
		{}
		#region private members
        private PostResultType _postResultType;
		/// <summary>
		/// Stays -1 until a task ID is set or read.
		/// </summary>
		private int _taskid = -1;
		private string _sn;
		private string _key;
        private string _customMessage;
        private BPMObjectNameCollection _accounts = new BPMObjectNameCollection();
		#endregion
		#region public properties
        /// <summary>
        /// 返回类型
        /// </summary>
        public PostResultType PostResultType
        {
            get { return _postResultType; }
            set { _postResultType = value; }
        }

        /// <summary>
        /// task ID
        /// </summary>
        public int TaskID
		{
			get{return _taskid;}
			set{_taskid = value;}
		}

        /// <summary>
        /// 流水号
        /// </summary>
        public string SN
		{
			get{return _sn;}
			set{_sn = value;}
		}

        /// <summary>
        /// 流程重入ID，用于回调。
        /// </summary>
        public string Key
		{
			get{return _key;}
			set{_key = value;}
		}

        /// <summary>
        /// 用户自定义的消息
        /// </summary>
        public string CustomMessage
        {
            get { return _customMessage; }
            set { _customMessage = value; }
        }


        /// <summary>
        /// 如果发生消息回传错误，这个成员包含无法回传的账户列表。
        /// </summary>
        public BPMObjectNameCollection Accounts
        {
            get
            {
                // Accounts may be set to null; the next read of the property creates a fresh empty
                // collection, so Write and Read always get a collection.
                if (_accounts == null)
                {
                    _accounts = new BPMObjectNameCollection();
                }
                return _accounts;
            }
            set
            {
                _accounts = value;
            }
        }

		#endregion
		#region IPackable
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.WriteIEnum(_postResultType);
            pkg.Write(_taskid);
            pkg.Write(_sn);
            pkg.Write(_key);
            pkg.Write(_customMessage);
            pkg.EndSegment();
            // Accounts is written after the segment closes and through the property, so Read must
            // take the segment first and then fill the collection.
            pkg.Write(Accounts);
        }
		public override void Read( Package pkg )
		{
			Segment s = pkg.ReadSegment( );
            s.Read(ref _postResultType);
			s.Read(ref _taskid);
			s.Read(ref _sn);
			s.Read(ref _key);
            s.Read(ref _customMessage);
            // Reads into the existing collection returned by the getter rather than replacing it.
            pkg.Read(Accounts);
		}
		#endregion
    }
}
