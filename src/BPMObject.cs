using System;
using System.Collections;
using System.Drawing;

namespace BPM
{
    /// <summary>
    /// 可打包对象的基类。Write and Read of a subclass must pack and unpack the same fields in
    /// the same order.
    /// </summary>
    [Serializable]
    public abstract class BPMObject : IPackableItem
    {
        public abstract void Write(Package pkg);
        public abstract void Read(Package pkg);
    }

    /// <summary>
    /// 集合基类。Items may be null. GetKey gives each item's key, and this[string] finds an item
    /// by that key, ignoring case as NameCompare does.
    /// </summary>
    public class BPMList<T> : CollectionBase
    {
        public int Add(T value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// The first item whose key matches, or the default value when none does.
        /// </summary>
        public T this[string key]
        {
            get
            {
                foreach (T value in List)
                {
                    if (NameCompare.EquName(GetKey(value), key))
                    {
                        return value;
                    }
                }
                return default(T);
            }
        }

        protected virtual string GetKey(T value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            return value.ToString();
        }

        /// <summary>
        /// CollectionBase refuses null items; this list takes them.
        /// </summary>
        protected override void OnValidate(object value)
        {
        }
    }

    /// <summary>
    /// 对象名集合。Packed as one segment holding the count and the names; Read appends the names
    /// to those already held.
    /// </summary>
    public class BPMObjectNameCollection : BPMList<string>, IPackableItem
    {
        public void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(Count);
            foreach (string name in this)
            {
                pkg.Write(name);
            }
            pkg.EndSegment();
        }

        public void Read(Package pkg)
        {
            BPMObjectNameCollection names = this;
            pkg.ReadSegment().Read(ref names);
        }
    }

    /// <summary>
    /// 日期集合
    /// </summary>
    public class BPMDateCollection : BPMList<DateTime>
    {
    }
}

namespace BPM.Collections
{
    /// <summary>
    /// 坐标点集合
    /// </summary>
    public class BPMPointCollection : BPM.BPMList<Point>
    {
    }
}
