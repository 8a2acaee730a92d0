/*
 * Pairs a data source name with a lazily created list of table names.
 */
using System;
using System.Web;

namespace BPM
{
    /// <summary>
    /// 描述表的两大部分： 数据源名字及表名集合
    /// </summary>
    public class TableSeries : System.MarshalByRefObject
    {
        private string _datasourceName;
        private BPMObjectNameCollection _tableNames;
        public TableSeries(string datasourceName)
        {
            _datasourceName = datasourceName;
        }
        public string DataSourceName
        {
            get
            {
                // Reports "Default" for any name that TableIdentityHelper treats as the default
                // data source. The setter keeps the raw value, so a get after a set can return
                // something other than what was set.
                if (TableIdentityHelper.IsDefaultDataSource(_datasourceName))
                {
                    return "Default";
                }
                else
                {
                    return _datasourceName;
                }
            }
            set
            {
                _datasourceName = value;
            }
        }
        public BPMObjectNameCollection TableNames
        {
            get
            {
                // Created on first read, and again after null is assigned, so the getter never
                // returns null.
                if (_tableNames == null)
                {
                    _tableNames = new BPMObjectNameCollection();
                }
                return _tableNames;
            }
            set
            {
                _tableNames = value;
            }
        }
    }
}
