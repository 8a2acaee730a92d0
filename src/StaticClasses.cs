/*
 * Holds a keyed list of grid column descriptions, a per-day time sheet packed into the bits of one
 * 64-bit value, and a code block that carries source text with an optional identifier, assembly
 * and method. The time sheet and code block derive from MarshalByRefObject and have no Package
 * methods. Their state lives in plain fields set through properties.
 */
using System;

namespace BPM
{
    public class GridColumnInfoCollection : BPMList<GridColumnInfo>, IPackableCollection
    {
        /// <summary>
        /// Columns are keyed by ColumnName; a null item gets the empty key.
        /// </summary>
        protected override string GetKey(GridColumnInfo value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            else
            {
                return value.ColumnName;
            }
        }
        #region IPackableCollection Members

        public virtual IPackableItem GetNewItem()
        {
            return new GridColumnInfo();
        }

        /// <summary>
        /// Casts with as, so an item of any other type reaches Add as null.
        /// </summary>
        public void InterAdd(IPackableItem value)
        {
            base.Add(value as GridColumnInfo);
        }

        #endregion
    }
}

namespace BPM
{
    public class TimeSheetDay : System.MarshalByRefObject, ICloneable
    {
        private DateTime _date;
        /// <summary>
        /// Bit hour*2+index holds one of the two slots of an hour, so only the low 48 bits are
        /// used. For example, hour 9 index 1 is bit 19.
        /// </summary>
        internal ulong _data;

        /// <summary>
        /// Builds a new instance on every call, with no slot set and a default Date.
        /// </summary>
        public static TimeSheetDay Empty
        {
            get
            {
                TimeSheetDay tsDay = new TimeSheetDay();
                tsDay._data = 0;
                return tsDay;
            }
        }

        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// True when no slot of the day is set.
        /// </summary>
        public bool IsHoliday
        {
            get
            {
                if (0 == this._data)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// An hour outside 0 to 23 or an index other than 0 or 1 reads as false, and a write to it
        /// is ignored, without throwing.
        /// </summary>
        public bool this[int hour, int index]
        {
            get
            {
                if (hour < 0 || hour >= 24)
                {
                    return false;
                }
                if (index != 0 && index != 1)
                {
                    return false;
                }
                ulong mask = 1;
                mask <<= (hour * 2 + index);
                if ((this._data & mask) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                if (hour < 0 || hour >= 24)
                {
                    return;
                }
                if (index != 0 && index != 1)
                {
                    return;
                }
                ulong mask = 1;
                // For example, hour 23 index 1 shifts the mask to bit 47, the highest bit used.
                mask <<= (hour * 2 + index);
                if (value)
                {
                    _data |= mask;
                }
                else
                {
                    _data &= ~mask;
                }
            }
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone copies the date and the bit mask, both value types, so the clone changes
        /// independently of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #endregion
    }
}

namespace BPM
{
    /// <summary>
    /// Holds code text plus a GUID that is non-empty only for blocks created for compilation. The
    /// assembly and method slots are filled in from outside.
    /// </summary>
    public class CodeBlock : System.MarshalByRefObject
    {
        public const byte TypeCode = 128;

        protected System.Reflection.Assembly _assembly;
        protected System.Reflection.MethodInfo _methodInfo;

        public static CodeBlock Empty
        {
            get { return new CodeBlock(); }
        }

        public CodeBlock()
        { }

        /// <summary>
        /// needCompile assigns a fresh GUID, which makes IsExpress true; otherwise the GUID stays
        /// empty.
        /// </summary>
        public CodeBlock(string codeText, bool needCompile)
        {
            _codeText = codeText;
            if (needCompile)
            {
                _guid = Guid.NewGuid();
            }
            else
            {
                _guid = Guid.Empty;
            }
        }

        /// <summary>
        /// The internal setter lets code in the same assembly replace the text, while public
        /// callers only get CodeText's getter.
        /// </summary>
        internal string CodeTextInner
        {
            get { return _codeText; }
            set { _codeText = value; }
        }
        public string CodeText
        {
            get { return _codeText; }
        }

        protected string _codeText = string.Empty;

        public Guid GUID
        {
            set { _guid = value; }
            get { return _guid; }
        }
        protected Guid _guid = Guid.Empty;

        public System.Reflection.Assembly Assembly
        {
            set
            {
                _assembly = value;
            }
            get
            {
                return _assembly;
            }
        }

        public System.Reflection.MethodInfo MethodInfo
        {
            set
            {
                _methodInfo = value;
            }
            get
            {
                return _methodInfo;
            }
        }

        /// <summary>
        /// Depends only on the GUID, so assigning Guid.Empty through the GUID property makes it
        /// false.
        /// </summary>
        public bool IsExpress
        {
            get
            {
                if (_guid != Guid.Empty)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// 输出类的字符串信息
        /// </summary>
        /// <returns>类信息的字符串</returns>
        public override string ToString()
        {
            return _codeText;
        }

        /// <summary>
        /// Null, empty and whitespace-only text all count as empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (null == _codeText)
                {
                    return true;
                }
                string s = _codeText.Trim();
                if (null == s || s.Length == 0)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
