/*
 * Defines report link mappings and grid columns, which pack their fields into one segment in Write
 * and take them back in the same order in Read. MapItemCollection finds maps by ParameterName
 * through BPMList's case-insensitive indexer. Through IPackableCollection, GetNewItem makes an
 * empty item to read into and InterAdd appends it. PropertyItem holds a member path, its type and
 * its level, and fixes all three when it is made.
 */
using System;

namespace BPM
{
    /// <summary>
    /// 报表链接的参数映射: the linked target's parameter and the column of this report whose
    /// value fills it.
    /// </summary>
    public class MapItem : BPMObject
    {
        private string _parameterName;
        private string _columnName;

        public string ParameterName
        {
            set { _parameterName = value; }
            get { return _parameterName; }
        }

        public string ColumnName
        {
            set { _columnName = value; }
            get { return _columnName; }
        }

        /// <summary>
        /// Both strings sit in one segment, so Read must take them in this order; swapping either
        /// side would swap the two values.
        /// </summary>
        public override void Write(Package pkg)
        {
            pkg.BeginSegment();
            pkg.Write(_parameterName);
            pkg.Write(_columnName);
            pkg.EndSegment();
        }

        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _parameterName);
            seg.Read(ref _columnName);
        }
    }

    /// <summary>
    /// Maps are keyed by ParameterName, and a null item gets the empty string as its key.
    /// </summary>
    public class MapItemCollection : BPMList<MapItem>, IPackableCollection
    {
        /// <summary>
        /// With a null ParameterName, the lookup compares against a null key.
        /// </summary>
        protected override string GetKey(MapItem value)
        {
            if (value == null)
            {
                return String.Empty;
            }
            return value.ParameterName;
        }

        /// <summary>
        /// Virtual, so a derived collection can hand out a different item to read into.
        /// </summary>
        public virtual IPackableItem GetNewItem()
        {
            return new MapItem();
        }

        public void InterAdd(IPackableItem value)
        {
            // The as cast gives null for any item that is not a MapItem, and BPMList accepts
            // nulls, so such an item is added as a null entry rather than throwing.
            base.Add(value as MapItem);
        }
    }

    /// <summary>
    /// 表格中的列定义
    /// </summary>
    public class GridColumnInfo : BPMObject
    {
        private string _columnName;

        public string ColumnName
        {
            set { _columnName = value; }
            get { return _columnName; }
        }

        public override void Write(Package pkg)
        {
            // A single-field segment; Read takes its one string back.
            pkg.BeginSegment();
            pkg.Write(_columnName);
            pkg.EndSegment();
        }

        public override void Read(Package pkg)
        {
            Segment seg = pkg.ReadSegment();
            seg.Read(ref _columnName);
        }
    }

    public enum PropertyLevels
    {
        User,
        Admin,
        Sys
    }

    /// <summary>
    /// 成员属性项: a member access path, its type and who may see it.
    /// </summary>
    public class PropertyItem
    {
        private string _propertyName;
        private Type _propertyType;
        private PropertyLevels _level;

        /// <summary>
        /// There are no setters, so these three values stay as given here.
        /// </summary>
        public PropertyItem(string propertyName, Type propertyType, PropertyLevels level)
        {
            _propertyName = propertyName;
            _propertyType = propertyType;
            _level = level;
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }

        public Type PropertyType
        {
            get { return _propertyType; }
        }

        public PropertyLevels Level
        {
            get { return _level; }
        }
    }
}
