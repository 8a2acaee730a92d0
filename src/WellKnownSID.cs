namespace BPM
{
    /// <summary>
    /// 系统中所有预定义的SID都在此类中定义为常量。<br/>
    /// All well-known SIDs are defined in this class.
    /// </summary>
    public class WellKnownSID
    {
        #region 系统中的特殊组
        /// <summary>
        /// 管理员组  <br />
        /// Administrators
        /// </summary>
        public const string Administrators          = "S_GS_B639EB43-67D7-42fb-BD2E-B754BB11915B";
        /// <summary>
        /// 所有用户  <br/>
        /// Everyone
        /// </summary>
        public const string Everyone                = "S_GS_90674E5E-AC3C-4032-9EDF-7477F2247542";
        /// <summary>
        /// 企业管理员  <br />
        /// Enterprise Manager Users
        /// </summary>
        public const string EnterpriseManagerUsers      = "S_GS_D7DF3159-4621-4781-B558-9DDC65DA4253";
        /// <summary>
        /// 组织管理员  <br />
        /// Organization Manager Users
        /// </summary>
        public const string OrganizationManagerUsers    = "S_GS_D3DF3828-25DC-464b-8CE6-55E0086DFAD3";
        /// <summary>
        /// 系统报表用户  <br />
        /// System Report Users
        /// </summary>
        public const string SystemReportUsers           = "S_GS_4EE27F53-EF71-4732-A0F0-BFCBE888B3A9";
        #endregion
    }
}
