/*
 * Defines data objects that travel through a Package: a parameter description, a task record, and
 * an organisational unit that carries a table of extension attributes with case-insensitive keys.
 * Each of these writes its fields into one segment in Write and reads them back in the same order
 * in Read, so the two methods of a class must always change together. Alongside them are
 * case-insensitive name helpers, a connection holder that exposes its socket and settings as
 * read-only properties, and two typed list classes with no members of their own. The classes share
 * no state; each instance owns its fields and, for the unit, its attribute table.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Drawing.Design;
using System.Net.Sockets;
using System.Security.Permissions;
using System.Web;
using System.Windows.Forms;
using System.ComponentModel;

namespace BPM
{
    /// <summary>
    /// Describes one parameter by its type names, its name and a value expression. Because it is
    /// marked Serializable, it can also go through .NET serialization as well as the Package
    /// format.
    /// </summary>
    [Serializable]
    public class _BPMParamInfo : BPMObject
    {
        protected string _dataTypeName;
        protected string _dataTypeFullName;
        protected string _paramName;
        /// <summary>
        /// Held as object, so it is transferred with WriteObject and ReadObject rather than a typed
        /// Write or Read overload.
        /// </summary>
        protected Object _valueExpress;

        public string DataTypeName
        {
            set { _dataTypeName = value; }
            get { return _dataTypeName; }
        }

        public string DataTypeFullName
        {
            set { _dataTypeFullName = value; }
            get { return _dataTypeFullName; }
        }

        public string ParamName
        {
            set { _paramName = value; }
            get { return _paramName; }
        }

        public object ValueExpress
        {
            set { _valueExpress = value; }
            get { return _valueExpress; }
        }

        /// <summary>
        /// Writes the four fields inside one segment: type name, full type name, parameter name,
        /// then value. Read expects exactly this order.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(_dataTypeName);
            pkg.Write(_dataTypeFullName);
            pkg.Write(_paramName);
            pkg.WriteObject(_valueExpress);
            pkg.EndSegment();
        }
        /// <summary>
        /// Reads from the next segment in the order Write produced. Reordering either method
        /// misaligns every later field.
        /// </summary>
        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _dataTypeName);
            seg.Read(ref _dataTypeFullName);
            seg.Read(ref _paramName);
            seg.ReadObject(ref _valueExpress);
        }
    }
}

namespace BPM
{
    /// <summary>
    /// Carries one workflow task (owner, optional agent, timestamps, state, serial number and last
    /// operation) and transfers it as one segment.
    /// </summary>
    public class _BPMTask : BPMObject
    {
        /// <summary>
        /// A new task starts with -1 here and in _formdatasetID, and with DateTime.MinValue in
        /// every date field.
        /// </summary>
        protected int _taskID = -1;
        protected string _processName;
        protected string _ownerPosition;
        protected string _ownerAccount;
        protected string _ownerFullName;
        protected string _agentAccount;
        protected string _agentFullName;
        protected DateTime _createAt = DateTime.MinValue;
        protected string _description;
        protected DateTime _finishAt = DateTime.MinValue;
        protected TaskState _taskState;
        protected string _serialNum;
        protected string _optUser;
        protected DateTime _optAt = DateTime.MinValue;
        protected string _optMemo;
        protected int _formdatasetID = -1;

        public _BPMTask()
        {
        }

        public int TaskID
        {
            set { _taskID = value; }
            get { return _taskID; }
        }

        public int FormDataSetID
        {
            set { _formdatasetID = value; }
            get { return _formdatasetID; }
        }

        public string ProcessName
        {
            set { _processName = value; }
            get { return _processName; }
        }

        public string OwnerPosition
        {
            set { _ownerPosition = value; }
            get { return _ownerPosition; }
        }

        public string OwnerAccount
        {
            set { _ownerAccount = value; }
            get { return _ownerAccount; }
        }

        public string AgentAccount
        {
            set { _agentAccount = value; }
            get { return _agentAccount; }
        }

        /// <summary>
        /// Returns the agent's account when it is neither null nor empty, and the owner's
        /// otherwise. For example, owner "u1" with agent "" gives "u1", and with agent "u2" it
        /// gives "u2".
        /// </summary>
        public string ApplicantAccount
        {
            get
            {
                if (!string.IsNullOrEmpty(_agentAccount))
                {
                    return _agentAccount;
                }
                return _ownerAccount;
            }
        }

        /// <summary>
        /// Virtual, so a subclass can supply the name. Write reads this property rather than the
        /// field, so the overriding value is the one that gets sent.
        /// </summary>
        public virtual string OwnerFullName
        {
            set { _ownerFullName = value; }
            get { return _ownerFullName; }
        }

        public virtual string AgentFullName
        {
            set { _agentFullName = value; }
            get { return _agentFullName; }
        }

        /// <summary>
        /// Falls back to the account when the full name is null or empty. It reads the virtual
        /// property, so an overridden name takes part.
        /// </summary>
        public string OwnerDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(OwnerFullName))
                {
                    return OwnerFullName;
                }
                return OwnerAccount;
            }
        }

        /// <summary>
        /// Same fallback as OwnerDisplayName, applied to the agent. Returns null when both the
        /// agent's full name and account are null.
        /// </summary>
        public string AgentDisplayName
        {
            get
            {
                if (!string.IsNullOrEmpty(AgentFullName))
                {
                    return AgentFullName;
                }
                return AgentAccount;
            }
        }

        public DateTime CreateAt
        {
            set { _createAt = value; }
            get { return _createAt; }
        }

        public string Description
        {
            set { _description = value; }
            get { return _description; }
        }

        public DateTime FinishAt
        {
            set { _finishAt = value; }
            get { return _finishAt; }
        }

        public TaskState TaskState
        {
            set { _taskState = value; }
            get { return _taskState; }
        }
        public string SerialNum
        {
            set { _serialNum = value; }
            get { return _serialNum; }
        }

        public string OptUser
        {
            set { _optUser = value; }
            get { return _optUser; }
        }

        public DateTime OptAt
        {
            set { _optAt = value; }
            get { return _optAt; }
        }

        public string OptMemo
        {
            set { _optMemo = value; }
            get { return _optMemo; }
        }

        /// <summary>
        /// Writes sixteen values in one segment. The two full names come from the virtual
        /// properties, and TaskState goes through WriteIEnum.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(_taskID);
            pkg.Write(_processName);
            pkg.Write(_ownerPosition);
            pkg.Write(_ownerAccount);
            pkg.Write(this.OwnerFullName);
            pkg.Write(_agentAccount);
            pkg.Write(this.AgentFullName);
            pkg.Write(_createAt);
            pkg.Write(_description);
            pkg.Write(_finishAt);
            pkg.WriteIEnum(_taskState);
            pkg.Write(_serialNum);
            pkg.Write(_optUser);
            pkg.Write(_optAt);
            pkg.Write(_optMemo);
            pkg.Write(_formdatasetID);
            pkg.EndSegment();
        }

        /// <summary>
        /// Must mirror Write value for value. It stores straight into the fields, bypassing the
        /// virtual full-name setters, so a subclass override of those properties is not consulted
        /// on read.
        /// </summary>
        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _taskID);
            seg.Read(ref _processName);
            seg.Read(ref _ownerPosition);
            seg.Read(ref _ownerAccount);
            seg.Read(ref _ownerFullName);
            seg.Read(ref _agentAccount);
            seg.Read(ref _agentFullName);
            seg.Read(ref _createAt);
            seg.Read(ref _description);
            seg.Read(ref _finishAt);
            seg.Read(ref _taskState);
            seg.Read(ref _serialNum);
            seg.Read(ref _optUser);
            seg.Read(ref _optAt);
            seg.Read(ref _optMemo);
            seg.Read(ref _formdatasetID);
        }

    }

    /// <summary>
    /// Static name helpers. Every comparison ignores case and follows the current culture's rules,
    /// as String.Compare with ignoreCase does.
    /// </summary>
    public class NameCompare
    {
        /// <summary>
        /// name1 name2 比较
        /// </summary>
        public static int Compare(string name1, string name2)
        {
            return String.Compare(name1, name2, true);
        }
        /// <summary>
        /// name1 name2 判断相等
        /// </summary>
        public static bool EquName(string name1, string name2)
        {
            // True when the names differ only by case, for example "Admin" and "admin". Two nulls
            // also compare equal, while null against any string does not.
            if (String.Compare(name1, name2, true) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断fullname是否有保持这个前缀
        /// </summary>
        public static bool HasPerfix(String fullname, String perfix)
        {
            // Uses the whole prefix length, so a null prefix throws here before any comparison
            // takes place.
            return HasPerfix(fullname, perfix, perfix.Length);
        }

        /// <summary>
        /// A null fullname is treated as empty, and at most length characters of each string are
        /// compared from the start. For example, ("Sales/East", "sales", 5) is true, while ("Sa",
        /// "sales", 5) compares "Sa" with "sales" and is false.
        /// </summary>
        public static bool HasPerfix(string fullname, string perfix, int length)
        {
            if (fullname == null)
            {
                fullname = String.Empty;
            }
            if (String.Compare(fullname, 0, perfix, 0, length, true) == 0)
            {
                return true;
            }
            return false;
        }
    }
}

namespace BPM
{
    /// <summary>
    /// 服务器连接类
    /// <para>Created Date：2004-1-20</para>
    /// </summary>
    public class _BPMConnection
    {
        public const int DefaultPort = 1580;
        /// <summary>
        /// All fields are protected and every property is get-only, so only a subclass can set the
        /// server, account, port, language or socket. The port starts at DefaultPort and the
        /// language starts at "en".
        /// </summary>
        protected Socket _socket;
        protected string _server;
        protected string _uid;
        protected int _port = DefaultPort;
        protected string _language = "en";

        /// <summary>
        /// 构造函数
        /// </summary>
        public _BPMConnection()
        {
        }

        public Socket Socket
        {
            get { return _socket; }
        }

        public string Server
        {
            get { return _server; }
        }

        public string UID
        {
            get { return _uid; }
        }

        public int Port
        {
            get { return _port; }
        }

        public string Language
        {
            get { return _language; }
        }

        /// <summary>
        /// True whenever a Socket object is held, whatever that socket's connection state. The
        /// socket itself is not queried.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                if (_socket == null)
                    return false;
                else
                    return true;
            }
        }
    }
}

namespace BPM
{
    /// <summary>
    /// Abstract base for organisational units: naming fields, two identifier strings, and a table
    /// of extension attributes that travels with the unit.
    /// </summary>
    public abstract class _OU : BPMObject
    {
        private string _fullName;
        private string _name;
        private string _code;
        private string _ouLevel;
        protected string _rsid;
        protected string _sid;


        public string FullName
        {
            set { _fullName = value; }
            get { return _fullName; }
        }

        public string Code
        {
            set { _code = value; }
            get { return _code; }
        }

        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        public string OULevel
        {
            set { _ouLevel = value; }
            get { return _ouLevel; }
        }

        public string RSID
        {
            get { return _rsid; }
            set { _rsid = value; }
        }

        public string SID
        {
            get { return _sid; }
            set { _sid = value; }
        }

        /// <summary>
        /// Copies Name, FullName, OULevel and Code, and replaces all extension attributes with the
        /// source's; RSID and SID keep their old values. Attributes pass through the virtual Add,
        /// so a subclass override sees each one. Reference-type values are shared, not duplicated.
        /// Passing this same instance empties its attributes, because the clear runs before the
        /// loop.
        /// </summary>
        public void CopyFrom(_OU ou)
        {
            this.Name = ou.Name;
            this.FullName = ou.FullName;
            this.OULevel = ou.OULevel;
            this.Code = ou.Code;
            _values.Clear();
            foreach (DictionaryEntry d in ou._values)
            {
                Add(d.Key as string, d.Value);
            }
        }

        /// <summary>
        /// Returns FullName unchanged.
        /// </summary>
        public string FriendFullName
        {
            get
            {
                return this.FullName;
            }
        }

        /// <summary>
        /// Derived from FullName by Namespace.NamespaceFromFullPath on every read; the result is
        /// not stored.
        /// </summary>
        public string NameSpace
        {
            get
            {
                return BPM.Namespace.NamespaceFromFullPath(this.FullName);
            }
        }

        /// <summary>
        /// Reads and writes extension attributes by case-insensitive key. A missing key reads as
        /// null, and setting a key adds or replaces the entry, where Add would throw on an existing
        /// key.
        /// </summary>
        public object this[string index]
        {
            get { return _values[index]; }
            set { _values[index] = value; }
        }

        /// <summary>
        /// Throws when the key already exists ignoring case, so "Dept" and "dept" collide.
        /// </summary>
        public virtual void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        /// <summary>
        /// The Hashtable's key view, which follows later changes to the table rather than being a
        /// copy.
        /// </summary>
        public ICollection ExtAttrNames
        {
            get
            {
                return _values.Keys;
            }
        }

        public void ClearExtAttr()
        {
            _values.Clear();
        }

        /// <summary>
        /// 写入到数据包
        /// </summary>
        /// <param name="pkg">数据包</param>
        public override void Write(Package pkg)
        {
            // Layout is FullName, Name, OULevel, RSID, SID, the attribute count, a key and value
            // for each attribute, and Code last, after the variable-length part. Read depends on
            // this exact sequence.
            pkg.BeginSegment();
            pkg.Write(this.FullName);
            pkg.Write(this.Name);
            pkg.Write(this.OULevel);
            pkg.Write(this.RSID);
            pkg.Write(this.SID);
            pkg.Write(_values.Count);
            foreach (DictionaryEntry d in _values)
            {
                pkg.Write(d.Key as string);
                pkg.WriteObject(d.Value);
            }
            pkg.Write(this.Code);
            pkg.EndSegment();
        }

        /// <summary>
        /// 从数据包中读取
        /// </summary>
        /// <param name="pkg">数据包</param>
        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _fullName);
            seg.Read(ref _name);
            seg.Read(ref _ouLevel);
            seg.Read(ref _rsid);
            seg.Read(ref _sid);
            // The count read here decides how many key/value pairs follow. Code is read only after
            // all of them.
            int valuescount = 0;
            seg.Read(ref valuescount);
            // Attributes are replaced, not merged: any keys present before the read are dropped.
            _values.Clear();
            for (int i = 0; i < valuescount; ++i)
            {
                string key = String.Empty;
                object obj = null;
                seg.Read(ref key);
                seg.ReadObject(ref obj);
                _values.Add(key, obj);
            }
            seg.Read(ref _code);
        }

        /// <summary>
        /// 排除基类Object的ToString行为，保证返回名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Keys use case-insensitive ordinal comparison, so "Title" and "TITLE" address the same
        /// attribute everywhere in this class.
        /// </summary>
        protected Hashtable _values = new Hashtable(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Protected, so only subclasses create units.
        /// </summary>
        protected _OU()
        {
        }
    }
}

namespace BPM
{
    /// <summary>表示一组属性的集合类。</summary>
    /// <remarks>通过这个集合类来维护一组属性，以封包的形式自动传输，书写同步代码实现更加方便。</remarks>
    public class BPMPropertyCollection : BPMList<PropertyItem>
    {
    }
}

namespace BPM.Collections
{
    /// <summary>表示整数的集合类。</summary>
    /// <remarks>提供了一个通过集合信息进行写如和设置的类</remarks>
    public class BPMIntCollection : BPMList<int>
    {
    }
}
