/*
 * Holds a participant policy type and three loosely typed parameters. Each parameter can be used
 * as a bool or a string through a pair of properties that share one object slot. The policy and
 * the three slots go into one segment, and the slots are written and read as objects.
 */
namespace BPM
{
    /// <summary>
    /// 活动参与者的执行处理者产生的方式信息
    /// </summary>	
    public class _ParticipantPolicy
        : BPMObject
    {
        #region Constructor
        public _ParticipantPolicy()
        {
        }
        #endregion

        #region Protected Members
        /// <summary>
        /// Slot 1 starts as a bool and slots 2 and 3 as empty strings. On a new instance, BParam1,
        /// SParam2 and SParam3 can be read, while SParam1, BParam2 and BParam3 throw
        /// InvalidCastException.
        /// </summary>
        protected object _param1 = true;
        protected object _param2 = string.Empty;
        protected object _param3 = string.Empty;
        protected ParticipantPolicyType _policy;
        #endregion
        #region Public Properties
        /// <summary>
        /// 策略类型
        /// </summary>
        public ParticipantPolicyType PolicyType
        {
            get
            {
                return _policy;
            }
            set
            {
                _policy = value;
            }
        }

        /// <summary>
        /// 参数1（bool值）
        /// </summary>
        public bool BParam1
        {
            get
            {
                // Unboxes the slot, so it works only while the slot holds a bool; a string or null
                // there makes the getter throw.
                return (bool)_param1;
            }
            set
            {
                // Setting either property of a pair replaces the shared slot, so after BParam1 =
                // false the getter SParam1 no longer works.
                _param1 = value;
            }
        }

        /// <summary>
        /// 参数2（bool值）
        /// </summary>
        public bool BParam2
        {
            get
            {
                return (bool)_param2;
            }
            set
            {
                _param2 = value;
            }
        }

        /// <summary>
        /// 参数3（bool值）
        /// </summary>
        public bool BParam3
        {
            get
            {
                return (bool)_param3;
            }
            set
            {
                _param3 = value;
            }
        }

        /// <summary>
        /// 参数1（字符串值）
        /// </summary>
        public string SParam1
        {
            get
            {
                // Works while the slot holds a string or null; a bool there throws
                // InvalidCastException.
                return (string)_param1;
            }
            set
            {
                _param1 = value;
            }
        }

        /// <summary>
        /// 参数2（字符串值）
        /// </summary>
        public string SParam2
        {
            get
            {
                return (string)_param2;
            }
            set
            {
                _param2 = value;
            }
        }

        /// <summary>
        /// 参数3（字符串值）
        /// </summary>
        public string SParam3
        {
            get
            {
                return (string)_param3;
            }
            set
            {
                _param3 = value;
            }
        }
        #endregion

        #region IPackable Members
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            // The policy goes first, then slots 1 to 3; Read restores them in that order and puts
            // whatever object was stored back into each slot.
            pkg.WriteIEnum(_policy);
            pkg.WriteObject(_param1);
            pkg.WriteObject(_param2);
            pkg.WriteObject(_param3);
            pkg.EndSegment();
        }
        public override void Read(Package pkg)
        {
            Segment s = pkg.ReadSegment();
            s.Read(ref _policy);
            s.ReadObject(ref _param1);
            s.ReadObject(ref _param2);
            s.ReadObject(ref _param3);
        }
        #endregion
    };
}
