/*
 * Holds a method name and definition plus a parameter collection, serialized as one segment
 * followed by the collection.
 */
using System;
using System.Security.Cryptography;

namespace BPM
{
    [Serializable]
    public class _BPMMethodInfo : BPMObject
    {
        public string MethodName;
        public string MethodDefine;
        protected IPackableCollection _params = null;
        #region IPackable 成员
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(MethodName);
            pkg.Write(MethodDefine);
            pkg.EndSegment();
            pkg.Write(_params);
        }
        public override void Read(Package pkg)
        {
            Segment s = pkg.ReadSegment();
            s.Read(ref MethodName);
            s.Read(ref MethodDefine);
            // The collection is read outside the segment and after both strings, matching the
            // order Write used.
            pkg.Read(_params);
        }
        #endregion
    };
}
