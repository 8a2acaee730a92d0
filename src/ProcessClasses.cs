/*
 * Describes process-level settings that travel in Package form: where a step's outgoing server
 * comes from, and the properties of a whole process, including serial-number rules and referenced
 * assembly and header names. _OutServer loads its display format strings once into static fields
 * shared by every instance, then derives display text and validity from its element type and
 * parameter. ProcessProperty writes its scalar settings into one segment and its two name
 * collections after it, and Read must consume them in that order.
 */
using System;
using BPM.Resources;

namespace BPM
{
    /// <summary>
    /// Selects one of the element types and, for ServerName and SameAsStep, an object name in
    /// _param1. Equality and display text depend on that pair; validity also needs the interface
    /// name.
    /// </summary>
    public class _OutServer : BPMObject
    {
        protected OutServerElementType _serverElementType;
        protected string _param1;
        protected string _interfaceName;

        /// <summary>
        /// Writes the element type via WriteIEnum, then the parameter, then the interface name.
        /// Read reads the same three in this order.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.WriteIEnum(_serverElementType);
            pkg.Write(_param1);
            pkg.Write(_interfaceName);
            pkg.EndSegment();
        }

        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _serverElementType);
            seg.Read(ref _param1);
            seg.Read(ref _interfaceName);
        }

        /// <summary>
        /// Static and shared by all instances. These stay null until CheckAndLoadFmtString fills
        /// them.
        /// </summary>
        protected static string FmtServerName;
        protected static string FmtSameAsStep;
        protected static string FmtTriggerTask;

        /// <summary>
        /// Loads all three strings from UIStrings whenever it finds FmtServerName null. Once that
        /// field holds a value, the method does nothing.
        /// </summary>
        protected static void CheckAndLoadFmtString()
        {
            if (FmtServerName == null)
            {
                UIStrings uiStr = new UIStrings();
                FmtServerName = uiStr["ServerElementFmtServerName"];
                FmtSameAsStep = uiStr["ServerElementFmtSameAsStep"];
                FmtTriggerTask = uiStr["ServerElementFmtTriggerTask"];
            }
        }
        /// <summary>
        /// ServerName shows the parameter as is. SameAsStep fills the loaded format with the
        /// parameter passed through CommonFunc.GetExpressFormat. TriggerTask shows its fixed text.
        /// Any other element type gives null.
        /// </summary>
        public virtual string DisplayString
        {
            get
            {
                CheckAndLoadFmtString();
                string retStr = null;
                switch (_serverElementType)
                {
                    case OutServerElementType.ServerName:
                        retStr = this.SParam1;
                        break;
                    case OutServerElementType.SameAsStep:
                        retStr = String.Format(FmtSameAsStep, CommonFunc.GetExpressFormat(this.SParam1, false));
                        break;
                    case OutServerElementType.TriggerTask:
                        retStr = FmtTriggerTask;
                        break;
                }
                return retStr;
            }
        }

        /// <summary>
        /// Requires a non-empty interface name first. After that, ServerName and SameAsStep also
        /// need a parameter that NameChecker accepts, TriggerTask needs nothing more, and any other
        /// element type is invalid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                bool isOK = false;
                if (String.IsNullOrEmpty(_interfaceName))
                {
                    return false;
                }
                switch (_serverElementType)
                {
                    case OutServerElementType.ServerName:
                    case OutServerElementType.SameAsStep:
                        if (NameChecker.IsValidObjectName(_param1))
                        {
                            isOK = true;
                        }
                        break;
                    case OutServerElementType.TriggerTask:
                        isOK = true;
                        break;
                }
                return isOK;
            }
        }
        public OutServerElementType ElementType
        {
            get { return _serverElementType; }
            set { _serverElementType = value; }
        }
        public string SParam1
        {
            get { return _param1; }
            set { _param1 = value; }
        }
        public string InterfaceName
        {
            get { return _interfaceName; }
            set { _interfaceName = value; }
        }
        /// <summary>
        /// Returns the same value for every instance. This keeps hash codes consistent with Equals,
        /// which ignores the interface name and, for some types, the parameter.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }
        /// <summary>
        /// Two servers are equal when their element types match and, for ServerName or SameAsStep,
        /// their parameters are equal by case-sensitive ordinal comparison. For every other type
        /// the parameter is ignored. InterfaceName never takes part.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is _OutServer)
            {
                _OutServer os = obj as _OutServer;
                if (os._serverElementType != this._serverElementType)
                {
                    return false;
                }

                switch (_serverElementType)
                {
                    case OutServerElementType.ServerName:
                    case OutServerElementType.SameAsStep:
                        if (os._param1 == this._param1)
                        {
                            return true;
                        }
                        break;
                    default://TriggerTask
                        return true;
                }

            }
            return false;
        }

        /// <summary>
        /// A null left side is handled without calling Equals: null == null is true and null ==
        /// instance is false. Otherwise the instance's Equals decides.
        /// </summary>
        public static bool operator ==(_OutServer left, _OutServer right)
        {
            if (Object.ReferenceEquals(left, null))
            {
                return Object.Equals(left, right);
            }
            return left.Equals(right);
        }

        public static bool operator !=(_OutServer left, _OutServer right)
        {
            return !(left == right);
        }

    }
}

namespace BPM
{
    /// <summary>
    /// Holds a process's business type, description, task description template, serial-number
    /// settings, read form, form data relationship, order index and two name collections.
    /// </summary>
    public class ProcessProperty : BPMObject, ISNContainer
    {
        private string _bizType;
        private string _description;

        private int _orderIndex;

        private BPMObjectNameCollection _referencedAssemblies;
        private BPMObjectNameCollection _header;
        private string _readForm;
        private AspxBlock _taskDescTemplate = new AspxBlock(null);
        /// <summary>
        /// Serial-number defaults: table BPMInstTasks, column SerialNum, the prefix block below, 4
        /// columns, starting at 1 and stepping by 1.
        /// </summary>
        private string _sntableName = "BPMInstTasks";
        private string _sncolumnName = "SerialNum";
        /// <summary>
        /// The default prefix is REQ followed by an inline expression that formats today's date as
        /// yyyyMM.
        /// </summary>
        private AspxBlock _snPrefix = new AspxBlock("REQ<%=DateTime.Today.ToString(\"yyyyMM\")%>");
        private int _snColumns = 4;
        private int _snFrom = 1;
        private int _snIncrement = 1;
        /// <summary>
        /// Only a stored sample text. Nothing in this class derives it from the other serial-number
        /// settings.
        /// </summary>
        private string _sndesc = "REQyyyyMM{0001}";

        /// <summary>
        /// 默认是按照任务记录号，也可以按照主业务数据的某个字段
        /// </summary>
        private FormDataRelationshipType _formDataRelationshipType = FormDataRelationshipType.TaskID;

        /// <summary>
        /// 流程属性构造函数
        /// </summary>
        public ProcessProperty()
        {
            // Both collections start empty and non-null, so Read can clear them straight away.
            _referencedAssemblies = new BPMObjectNameCollection();
            _header = new BPMObjectNameCollection();
        }
        public string BizType
        {
            get { return _bizType; }
            set { _bizType = value; }
        }

        /// <summary>
        /// 是否一对一关系，一对多表示一个主业务数据可以对应多个流程实例
        /// </summary>
        public FormDataRelationshipType FormDataRelationshipType
        {
            get { return _formDataRelationshipType; }
            set { _formDataRelationshipType = value; }
        }

        public int OrderIndex
        {
            get { return _orderIndex; }
            set { _orderIndex = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public AspxBlock TaskDescTemplate
        {
            get { return _taskDescTemplate; }
            set { _taskDescTemplate = value; }
        }
        public string SNTableName
        {
            get { return _sntableName; }
            set { _sntableName = value; }
        }

        public string SNColumnName
        {
            get { return _sncolumnName; }
            set { _sncolumnName = value; }
        }

        public AspxBlock SNPrefix
        {
            get { return _snPrefix; }
            set { _snPrefix = value; }
        }

        public int SNColumns
        {
            get { return _snColumns; }
            set { _snColumns = value; }
        }

        /// <summary>
        /// SN起始值
        /// </summary>
        public int SNFrom
        {
            get { return _snFrom; }
            set { _snFrom = value; }
        }

        /// <summary>
        /// SN增量
        /// </summary>
        public int SNIncrement
        {
            set { _snIncrement = value; }
            get { return _snIncrement; }
        }

        /// <summary>
        /// 实际编码的样例
        /// </summary>
        public string SNDesc
        {
            set { _sndesc = value; }
            get { return _sndesc; }
        }

        public BPMObjectNameCollection ReferencedAssemblies
        {
            get { return _referencedAssemblies; }
            set { _referencedAssemblies = value; }
        }

        public BPMObjectNameCollection Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string ReadForm
        {
            set { _readForm = value; }
            get { return _readForm; }
        }

        /// <summary>
        /// Scalar settings go into one segment, ending with the relationship type via WriteIEnum
        /// and then the order index. The two collections are written after EndSegment as separate
        /// objects.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(_bizType);
            pkg.Write(_description);
            pkg.Write(_taskDescTemplate);
            pkg.Write(_sntableName);
            pkg.Write(_sncolumnName);
            pkg.Write(_snPrefix);
            pkg.Write(_snColumns);
            pkg.Write(_snFrom);
            pkg.Write(_snIncrement);
            pkg.Write(_sndesc);
            pkg.Write(_readForm);
            pkg.WriteIEnum(_formDataRelationshipType);
            pkg.Write(_orderIndex);

            // end segment
            pkg.EndSegment();
            // called objects
            pkg.Write(_referencedAssemblies);
            pkg.Write(_header);
        }

        /// <summary>
        /// 从数据包中读取。不检查操作码。
        /// </summary>
        /// <param name="pkg">数据包。</param>
        public override void Read(Package pkg)
        {
            // Empties both collections and resets the relationship type before anything is read
            // from the package.
            this.ReferencedAssemblies.Clear();
            this.Header.Clear();
            _formDataRelationshipType = FormDataRelationshipType.TaskID;

            // member
            Segment seg = pkg.ReadSegment();
            // The thirteen members come back in Write's order. The collections follow outside the
            // segment, matching where Write placed them.
            seg.Read(ref _bizType);
            seg.Read(ref _description);
            seg.Read(ref _taskDescTemplate);
            seg.Read(ref _sntableName);
            seg.Read(ref _sncolumnName);
            seg.Read(ref _snPrefix);
            seg.Read(ref _snColumns);
            seg.Read(ref _snFrom);
            seg.Read(ref _snIncrement);
            seg.Read(ref _sndesc);
            seg.Read(ref _readForm);
            seg.Read(ref _formDataRelationshipType);
            seg.Read(ref _orderIndex);

            // called objects
            pkg.Read(_referencedAssemblies);
            pkg.Read(_header);

        }
    }
}
