using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;

using BPM.Data.Common;
using BPM.Collections;

namespace BPM
{
    #region AttributeNameCollection class
    /// <summary>
    /// 表单属性名集合
    /// </summary> 
    public class AttributeNameCollection : StringCollection
    {
    }
    #endregion
}
