/*
 * Each TableSeries is keyed in the BPMList base by its DataSourceName; a null item gets the empty
 * string.
 */
namespace BPM
{
    /// <summary>
    /// 报表绘图相关的命名空间，表示一组数据。
    /// </summary>
    public class TableSeriesCollection : BPMList<TableSeries>
    {
        protected override string GetKey(TableSeries value)
        {
            if( value == null )
            {
                return string.Empty;
            }

            return value.DataSourceName;
        }
    }
}
