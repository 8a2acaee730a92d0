namespace BPM
{
    /// <summary>
    /// 系统中所有预定义的RSID都在此类中定义为常量。<br/>
    /// All well-known RSIDs are defined in this class.
    /// </summary>
    public class WellKnownRSID
    {
        #region Organization Administration
        /// <summary>
        /// 组织根，大部分对象都直接或间接地创建在该节点下。<br/>
        /// The root of organization administration tree. Most objects are created under this node.
        /// </summary>
        public const string OrganizatonRoot = "1CCFE783-7FBF-4582-B2F3-CE11F57917E7";
        #endregion

        #region Process Administration
        /// <summary>
        /// 流程根，流程对象都直接或间接地创建在该节点下。<br/>
        /// The root of process administration tree. All process objects are created under this node.
        /// </summary>
        public const string ProcessRoot = "7CBB72A3-1731-4212-8C5C-9C4E0C86FE31";
        #endregion

        #region Form Administration
        /// <summary>
        /// 表单根，表单相关对象都直接或间接地创建在该节点下。<br/>
        /// The root of form administration tree. All form objects are created under this node.
        /// </summary>
        public const string FormRoot = "036F6F25-A004-4109-962F-AD9F0A8F516A";
        #endregion

        #region External Server Administration
        /// <summary>
        /// 外部事件源根，外部服务器对象都直接或间接地创建在该节点下。<br/>
        /// The root of event source administration tree. All external server objects are created under this node.
        /// </summary>
        public const string ExtServerRoot = "7F14F3D7-70F7-491b-BECB-4DFC6E8BBFD3";
        #endregion

        #region Security Group Administration
        /// <summary>
        /// 安全组根，安全组对象都直接或间接地创建在该节点下。<br/>
        /// The root of security group administration tree. All security group objects are created under this node.
        /// </summary>
        public const string SecurityGroupRoot = "11ED19A5-89CC-4940-A40B-E53FF74B0C62";
        #endregion

        #region TimeSheet Administration
        /// <summary>
        /// 工时根，工时对象都直接或间接地创建在该节点下。<br/>
        /// The root of timesheet administration tree. Timesheet objects are created under this node.
        /// </summary>
        public const string TimeSheetRoot = "6C2E89F5-6E5D-48c0-95B9-8E0A9B4DDB0B";
        #endregion

        #region Time Manager
        /// <summary>
        /// 时限管理根节点。<br/>
        /// The root of time manager.
        /// </summary>
        public const string TimeManagerRoot = "84DA1440-C927-4528-A249-4D49D32B01B8";
        #endregion

        #region Report Administration
        /// <summary>
        /// 报表根，报表相关对象都直接或间接地创建在该节点下。<br/>
        /// The root of report administration tree. All report objects are created under this node.
        /// </summary>
        public const string ReportRoot = "45D14DE0-13F1-47de-80D5-CBE657BD39C9";
        #endregion

        #region Security Resource Administration
        /// <summary>
        /// 资源授权根，所有资源都创建在该节点下。<br/>
        /// The root of security resource administration tree. All resources are created under this node.
        /// </summary>
        public const string SecurityResourceRoot = "F8ADAB36-3C91-47b9-992A-67E198690843";
        #endregion

        #region Admin Web Site
        /// <summary>
        /// 管理站点 <br />
        /// The Admin Web Site
        /// </summary>
        public const string AdminWebSiteRoot = "B278947A-2AD1-42b2-815D-D2CD25DCBC58";
        /// <summary>
        /// 系统状态
        /// CurStatus page in Admin Web Site
        /// </summary>
        public const string AdminWebSiteCurStatus = "4EF94F7D-97BA-423d-B73F-04572566E562";
        /// <summary>
        /// WF Log Viewer page in Admin Web Site
        /// </summary>
        public const string AdminWebSiteLog = "95BF78B1-BC9E-4c98-A2B7-787E8CCAA96F";
        /// <summary>
        /// 系统使用情况 <br />
        /// SysUsage page in Admin Web Site
        /// </summary>
        public const string AdminWebSiteSystemUsage = "5D68E69E-D256-43c1-834C-614DA97E9805";
        /// <summary>
        /// 性能分析 <br />
        /// Process Performance Stat page in Admin Web Site
        /// </summary>
        public const string AdminWebSiteProcessPerformance = "007490A7-00B6-4d4c-A25A-732187317597";
        #endregion

        /// <summary>
        /// Like every constant in this class, this is a 36-character hyphenated GUID string. Letter
        /// case is mixed within some values, so any comparison that is case-sensitive has to use
        /// the text exactly as written here.
        /// </summary>
        public const string FormApplicationRoot = "79A6D413-827D-4dfa-AEA3-4C64CA715975";
    }
}
