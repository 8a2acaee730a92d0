/*
 * Round-trips the transfer objects through Wire.Pack. Pack writes the values into one package,
 * asserts that the computed capacity equals the written length, and rebuilds a package from those
 * bytes. Each test then reads into new instances in exactly the order the values were packed, so
 * adding or reordering a value means changing both the Pack call and the sequence of reads. Many
 * assertions compare boxed object arrays, so each field must come back with the same runtime type,
 * not just an equal numeric value.
 */
using System;
using System.Drawing;
using System.Linq;
using BPM;
using Xunit;

namespace BPM.Tests
{
    public class TransferObjectTests
    {
        /// <summary>
        /// Empty subclasses that the organisation test creates and reads into in place of _OU and
        /// _Role.
        /// </summary>
        private class OU : _OU { }
        private class Role : _Role { }

        [Fact]
        public void TaskAndStepRecords_RoundTrip()
        {
            // One fixed timestamp is shared by several records, so the DateTime fields can be
            // compared exactly after the round trip.
            DateTime when = new DateTime(2026, 3, 1, 8, 0, 0);
            _BPMTask task = new _BPMTask { TaskID = 1, ProcessName = "Leave", OwnerAccount = "ann", TaskState = TaskState.Aborted, OptAt = when, FormDataSetID = 9 };
            _BPMProcStep step = new _BPMProcStep { StepID = 2, NodeName = "Approve", ReceiveAt = when, Share = true, IsHumanStep = false, Comments = "ok", BelongConsignID = 4, BatchApprove = true };
            _BPMTaskListItem item = new _BPMTaskListItem { TaskID = 3, StepName = "Check", TaskState = TaskState.Approved, TimeoutNotifyCount = 2 };
            _BPMTaskStepLink link = new _BPMTaskStepLink { TaskID = 5, StepID = 6 };
            _SnapshotItem snapshot = new _SnapshotItem { TaskID = 7, Version = 3, VersionDesc = "v3" };
            _BPMRoutingItem routing = new _BPMRoutingItem { TaskID = 8, FromStepID = 1, ToStepID = 2 };

            // The six task and step records go into a single package and are read back in the same
            // sequence on the lines that follow.
            Package pkg = Wire.Pack(task, step, item, link, snapshot, routing);
            _BPMTask task2 = new _BPMTask(); pkg.Read(task2);
            _BPMProcStep step2 = new _BPMProcStep(); pkg.Read(step2);
            _BPMTaskListItem item2 = new _BPMTaskListItem(); pkg.Read(item2);
            _BPMTaskStepLink link2 = new _BPMTaskStepLink(); pkg.Read(link2);
            _SnapshotItem snapshot2 = new _SnapshotItem(); pkg.Read(snapshot2);
            _BPMRoutingItem routing2 = new _BPMRoutingItem(); pkg.Read(routing2);

            // Each Assert.Equal compares element by element, so a read that gave back, say, a long
            // 9 instead of an int 9 would fail.
            Assert.Equal(new object[] { 1, "Leave", "ann", TaskState.Aborted, when, 9 },
                new object[] { task2.TaskID, task2.ProcessName, task2.OwnerAccount, task2.TaskState, task2.OptAt, task2.FormDataSetID });
            Assert.Equal(new object[] { 2, "Approve", when, true, false, "ok", 4, true },
                new object[] { step2.StepID, step2.NodeName, step2.ReceiveAt, step2.Share, step2.IsHumanStep, step2.Comments, step2.BelongConsignID, step2.BatchApprove });
            Assert.Equal(new object[] { 3, "Check", TaskState.Approved, 2 }, new object[] { item2.TaskID, item2.StepName, item2.TaskState, item2.TimeoutNotifyCount });
            Assert.Equal(new[] { 5, 6, 7, 3, 8, 1, 2 }, new[] { link2.TaskID, link2.StepID, snapshot2.TaskID, snapshot2.Version, routing2.TaskID, routing2.FromStepID, routing2.ToStepID });
            Assert.Equal("v3", snapshot2.VersionDesc);
        }

        [Fact]
        public void ProcessDefinitions_RoundTrip()
        {
            ProcessProperty property = new ProcessProperty { BizType = "HR", OrderIndex = 3, FormDataRelationshipType = FormDataRelationshipType.PrimaryKey };
            property.ReferencedAssemblies.Add("System.Data.dll");
            property.Header.Add("using System;");
            property.Header.Add("using BPM;");
            // The prefix GUID is random, so later lines compare against the original object's
            // value instead of a constant.
            property.SNPrefix.GUID = Guid.NewGuid();
            _Participant participant = new _Participant { ParticipantType = ParticipantType.Custom, SParam1 = "Approvers", Express = "Role.Members", LParam3 = 6, Exclude = true };
            _ParticipantPolicy policy = new _ParticipantPolicy { PolicyType = ParticipantPolicyType.SelectFromList, SParam2 = "list", BParam3 = true };
            _OutServer outServer = new _OutServer { ElementType = OutServerElementType.SameAsStep, SParam1 = "Approve", InterfaceName = "IMail" };
            SNDefine sn = new SNDefine { SNTableName = "Orders", SNColumns = 6 };
            _Frequency frequency = new _Frequency { FrequencyType = FrequencyType.Weekly, DailyTimeSheetName = "Office" };
            // Only the first weekday and the last month are switched off. The assertion below
            // expects WeeklyWeekDays[1] to still be true after reading, so untouched entries keep
            // their default.
            frequency.WeeklyWeekDays[0] = false;
            frequency.MonthlyMonths[11] = false;
            _BPMTypeInfo type = new _BPMTypeInfo { Namespace = "BPM", TypeName = "Package" };

            Package pkg = Wire.Pack(property, participant, policy, outServer, sn, frequency, type);
            ProcessProperty property2 = new ProcessProperty();
            // The stale header entry is placed in the target before reading. The assertion that
            // follows expects exactly the two packed lines, so Read replaces the list rather than
            // appending to it.
            property2.Header.Add("stale");
            pkg.Read(property2);
            _Participant participant2 = new _Participant(); pkg.Read(participant2);
            _ParticipantPolicy policy2 = new _ParticipantPolicy(); pkg.Read(policy2);
            _OutServer outServer2 = new _OutServer(); pkg.Read(outServer2);
            SNDefine sn2 = new SNDefine(); pkg.Read(sn2);
            _Frequency frequency2 = new _Frequency(); pkg.Read(frequency2);
            _BPMTypeInfo type2 = new _BPMTypeInfo(); pkg.Read(type2);

            Assert.Equal(new object[] { "HR", 3, FormDataRelationshipType.PrimaryKey, property.SNPrefix.GUID, property.SNPrefix.AspxText },
                new object[] { property2.BizType, property2.OrderIndex, property2.FormDataRelationshipType, property2.SNPrefix.GUID, property2.SNPrefix.AspxText });
            Assert.Equal(new[] { "System.Data.dll" }, property2.ReferencedAssemblies.Cast<string>());
            Assert.Equal(new[] { "using System;", "using BPM;" }, property2.Header.Cast<string>());
            // Assert.Equal goes through Equals, and the next line also checks fields that equality
            // may not cover.
            Assert.Equal(participant, participant2);
            Assert.Equal(new object[] { "Approvers", 6, true }, new object[] { participant2.SParam1, participant2.LParam3, participant2.Exclude });
            // BParam1 was never set on the original policy, yet it is expected to be true after
            // the read.
            Assert.Equal(new object[] { ParticipantPolicyType.SelectFromList, true, "list", true }, new object[] { policy2.PolicyType, policy2.BParam1, policy2.SParam2, policy2.BParam3 });
            Assert.True(outServer2 == outServer);
            Assert.Equal("IMail", outServer2.InterfaceName);
            // The SNDefine's prefix was never set, yet its AspxText is expected to match the
            // process property's prefix.
            Assert.Equal(new object[] { "Orders", 6, property.SNPrefix.AspxText }, new object[] { sn2.SNTableName, sn2.SNColumns, sn2.SNPrefix.AspxText });
            Assert.Equal(new object[] { FrequencyType.Weekly, false, true, false, "Office" },
                new object[] { frequency2.FrequencyType, frequency2.WeeklyWeekDays[0], frequency2.WeeklyWeekDays[1], frequency2.MonthlyMonths[11], frequency2.DailyTimeSheetName });
            // FullName joins Namespace and TypeName with a dot.
            Assert.Equal("BPM.Package", type2.FullName);
        }

        [Fact]
        public void OrganisationObjects_RoundTrip()
        {
            OU ou = new OU { FullName = "BPMOU://Corp/Sales", Name = "Sales", Code = "S1", RSID = "r", SID = "s" };
            // Extended values of three types, decimal, long and DateTime, are attached, and each
            // must come back with its type intact.
            ou.Add("Budget", 12.5m);
            ou.Add("EmployeeNo", 1234567890123L);
            ou.Add("Since", new DateTime(2020, 1, 1));
            Role role = new Role { FullName = "BPMOU://Corp/Sales/Manager", Name = "Manager" };
            _BPMShareMember member = new _BPMShareMember { UserAccount = "ann", MemberFullName = "BPMOU://Corp/Sales/ann" };
            CnnData cnn = new CnnData("srv", "sa", "pw") { Port = 1600 };

            Package pkg = Wire.Pack(ou, role, member, cnn);
            OU ou2 = new OU(); pkg.Read(ou2);
            Role role2 = new Role(); pkg.Read(role2);
            _BPMShareMember member2 = new _BPMShareMember(); pkg.Read(member2);
            // The target starts as a connection parsed from a bare separator, so every field
            // asserted below must come from the package.
            CnnData cnn2 = CnnData.Parse(";"); pkg.Read(cnn2);

            // The budget value is looked up in lower case, so the indexer is expected to ignore
            // case. NameSpace was never set and is expected to be the part of FullName before ://.
            Assert.Equal(new object[] { "Sales", "S1", "r", "s", "BPMOU", 12.5m, 1234567890123L, new DateTime(2020, 1, 1) },
                new object[] { ou2.Name, ou2.Code, ou2.RSID, ou2.SID, ou2.NameSpace, ou2["budget"], ou2["EmployeeNo"], ou2["Since"] });
            Assert.Equal(new[] { "Manager", "BPMOU" }, new[] { role2.Name, role2.NameSpace });
            Assert.Equal(new[] { "ann", "BPMOU://Corp/Sales/ann" }, new[] { member2.UserAccount, member2.MemberFullName });
            Assert.Equal(new object[] { "srv", "sa", "pw", 1600 }, new object[] { cnn2.Server, cnn2.UID, cnn2.Password, cnn2.Port });
        }

        [Fact]
        public void ReportObjects_RoundTrip()
        {
            ReportColumnInfo column = new ReportColumnInfo { ColumnName = "Amount", DataType = typeof(decimal), DisplayName = "Sum", LinkType = ReportLinkType.Report, LinkTo = "Detail" };
            column.ParameterMaps.Add(new MapItem { ParameterName = "Year", ColumnName = "Y" });
            column.ParameterMaps.Add(new MapItem { ParameterName = "Dept", ColumnName = "D" });
            // This column has no DataType, and the null is expected to survive the round trip.
            ReportColumnInfo untyped = new ReportColumnInfo { ColumnName = "Note" };
            ReportSeriesCollection series = new ReportSeriesCollection();
            series.Add(new ReportSeries { Name = "Cost", DataColumnName = "C", Color = Color.FromArgb(255, 1, 2, 3) });
            GridColumnInfoCollection grid = new GridColumnInfoCollection();
            grid.Add(new GridColumnInfo { ColumnName = "Owner" });
            ReportFinanceMonth month = new ReportFinanceMonth { MonthDay = 25, MonthOffset = 0, Enabled = true, DateField = "CreateAt" };
            // Accounts is null before packing, and after reading it is expected to be an empty
            // collection with Count 0.
            PostResult result = new PostResult { PostResultType = PostResultType.Saved, TaskID = 11, SN = "REQ1", Accounts = null };

            Package pkg = Wire.Pack(column, untyped, series, grid, month, result, new BPMLicenceInfo(BPMLicenceType.Unknow, "mac", "Co", 10, 2, 365, new DateTime(2027, 1, 1)));
            ReportColumnInfo column2 = new ReportColumnInfo(); pkg.Read(column2);
            ReportColumnInfo untyped2 = new ReportColumnInfo(); pkg.Read(untyped2);
            ReportSeriesCollection series2 = new ReportSeriesCollection(); pkg.Read(series2);
            GridColumnInfoCollection grid2 = new GridColumnInfoCollection(); pkg.Read(grid2);
            ReportFinanceMonth month2 = new ReportFinanceMonth(); pkg.Read(month2);
            PostResult result2 = new PostResult(); pkg.Read(result2);
            BPMLicenceInfo licence2 = new BPMLicenceInfo(); pkg.Read(licence2);

            // ParameterMaps["dept"] finds the map whose ParameterName is Dept, so this lookup is
            // case-insensitive too.
            Assert.Equal(new object[] { "Amount", typeof(decimal), "Sum", ReportLinkType.Report, "Detail", 2, "D" },
                new object[] { column2.ColumnName, column2.DataType, column2.DisplayName, column2.LinkType, column2.LinkTo, column2.ParameterMaps.Count, column2.ParameterMaps["dept"].ColumnName });
            Assert.Null(untyped2.DataType);
            // Series are looked up by Name after the read. The color is compared with all four
            // ARGB channels set, so the alpha value must survive as well.
            Assert.Equal(Color.FromArgb(255, 1, 2, 3), series2["Cost"].Color);
            // Grid columns are found by ColumnName regardless of case.
            Assert.Equal("Owner", grid2["owner"].ColumnName);
            Assert.Equal(new object[] { 25, 0, true, "CreateAt" }, new object[] { month2.MonthDay, month2.MonthOffset, month2.Enabled, month2.DateField });
            Assert.Equal(new object[] { PostResultType.Saved, 11, "REQ1", 0 }, new object[] { result2.PostResultType, result2.TaskID, result2.SN, result2.Accounts.Count });
            Assert.Equal(new object[] { BPMLicenceType.Unknow, "mac", "Co", 10, 2, new DateTime(2027, 1, 1) },
                new object[] { licence2.LicenceType, licence2.MAC, licence2.CompanyName, licence2.Users, licence2.CPUs, licence2.ExpireTime });
        }
    }
}
