/*
 * Stores a type as a namespace and a type name, joins them into a full name, and serializes both
 * in one segment.
 */
using System.Security.Cryptography;

namespace BPM
{
    public class _BPMTypeInfo : BPMObject
    {
        #region 成员变量
        protected string _nameSpace;
        protected string _typeName;
        #endregion

        #region 属性
        public string Namespace
        {
            get
            {
                return _nameSpace;
            }
            set
            {
                _nameSpace = value;
            }
        }
        public string TypeName
        {
            get
            {
                return _typeName;
            }
            set
            {
                _typeName = value;
            }
        }
        public string FullName
        {
            get
            {
                // The parts are always joined with a dot: "A.B" and "C" give "A.B.C", and a null
                // namespace gives ".C".
                return _nameSpace + "." + _typeName;
            }
        }
        #endregion
        #region IPackable 成员
        public override void Write(Package pkg)
        {
            // Namespace then type name; Read takes them back in the same order.
            pkg.BeginSegment();
            pkg.Write(_nameSpace);
            pkg.Write(_typeName);
            pkg.EndSegment();
        }
        public override void Read(Package pkg)
        {
            Segment s = pkg.ReadSegment();
            s.Read(ref _nameSpace);
            s.Read(ref _typeName);
        }
        #endregion
    };
}
