/*
 * Checks how _Participant turns its type-specific parameters into a script from GenExpress, a
 * DisplayString and an IsValid verdict. It also checks the display and validity rules of
 * _OutServer and the member property list from PropertyHelper. Most tests change one field at a
 * time on the same instance, so each assertion depends on the values the earlier lines left
 * behind.
 */
using System;
using System.Linq;
using BPM;
using Xunit;

namespace BPM.Tests
{
    public class ParticipantTests
    {
        /// <summary>
        /// SParam4 holds the account, either a literal or a &lt;%= %&gt; script, and SParam1 holds
        /// the level, which is read differently for each leader type.
        /// </summary>
        private static _Participant DirectLeader(string account, ParticipantLeaderType leaderType, string level)
        {
            return new _Participant { ParticipantType = ParticipantType.UserDirectLeader, SParam4 = account, LeaderType = leaderType, SParam1 = level };
        }

        [Fact]
        public void DirectLeader_QuotesLiteralsAndUnwrapsVariables()
        {
            _Participant p = DirectLeader("john", ParticipantLeaderType.Leader, "2");
            Assert.True(p.IsValid);
            Assert.Equal("Member.FromAccount(\"john\").GetLeaders(2)", p.GenExpress());
            Assert.Equal("the department leader at level 2 of user john", p.DisplayString);

            // The <%= %> markers make GenExpress insert the inner script unquoted, while
            // DisplayString keeps the raw text.
            p.SParam4 = "<%=Initiator.Account%>";
            Assert.True(p.IsValid);
            Assert.Equal("Member.FromAccount(Initiator.Account).GetLeaders(2)", p.GenExpress());
            Assert.Equal("the department leader at level 2 of user <%=Initiator.Account%>", p.DisplayString);

            // A literal account is written out as a C# string literal, so the embedded quote and
            // backslash are each escaped with a backslash.
            p.SParam4 = "a\"b\\c";
            Assert.Equal("Member.FromAccount(\"a\\\"b\\\\c\").GetLeaders(2)", p.GenExpress());

            p.SParam4 = "";
            Assert.False(p.IsValid);
            Assert.False(DirectLeader("12", ParticipantLeaderType.Role, "Boss").IsValid);
        }

        [Fact]
        public void SupervisorByLevel_TakesTheLevelAsScript()
        {
            Assert.True(DirectLeader("john", ParticipantLeaderType.SupervisorByLevel, "2").IsValid);
            // For SupervisorByLevel the level is inserted as script, so a quoted literal is
            // refused and a bare expression is copied into GetSupervisors as written.
            Assert.False(DirectLeader("john", ParticipantLeaderType.SupervisorByLevel, "\"2\"").IsValid);
            _Participant p = DirectLeader("john", ParticipantLeaderType.SupervisorByLevel, "Initiator.Level");
            Assert.True(p.IsValid);
            Assert.Equal("Member.FromAccount(\"john\").GetSupervisors(Initiator.Level)", p.GenExpress());
            Assert.Equal("the supervisors up to level Initiator.Level of user john", p.DisplayString);
        }

        [Fact]
        public void DeptLeader_FiltersByParentDepartment()
        {
            // SParam5 names the parent department, SParam1 the child department name and SParam2
            // the leader title, and each becomes a quoted argument in the chained call.
            _Participant p = new _Participant { ParticipantType = ParticipantType.InitiatorDeptLeader, SponsorType = ParticipantSponsorType.DeptLeader, SParam5 = "Division", SParam1 = "Sales", SParam2 = "Manager" };
            Assert.True(p.IsValid);
            Assert.Equal("Initiator.GetParentOU(\"Division\").GetAllChildOUsByName(\"Sales\").GetAllLeaders(\"Manager\")", p.GenExpress());
            Assert.Equal("the leaders titled Manager of the child departments named Sales in the Division department of the initiator", p.DisplayString);

            // A purely numeric parent name is rejected. Once the parent is restored, a null title
            // still fails validation.
            p.SParam5 = "3";
            Assert.False(p.IsValid);
            p.SParam5 = "Division";
            p.SParam2 = null;
            Assert.False(p.IsValid);
        }

        [Fact]
        public void SpecifiedUser_AndRepeatTables()
        {
            _Participant p = new _Participant { ParticipantType = ParticipantType.SpecifiedUser, SpecifiedType = ParticipantSpecifiedType.User, SParam1 = "ann" };
            Assert.True(p.IsValid);
            Assert.Equal("Member.FromAccount(\"ann\")", p.GenExpress());
            Assert.Equal("User ann", p.DisplayString);

            // MembersInRepeatTable reuses SParam1 as the table name and SParam2 as the column, and
            // a script-wrapped table name is not accepted.
            p.SpecifiedType = ParticipantSpecifiedType.MembersInRepeatTable;
            p.SParam2 = "Owner";
            Assert.True(p.IsValid);
            Assert.Contains("FormDataSet.Tables[\"ann\"].Rows", p.GenExpress());
            Assert.Equal("The members named in column Owner of repeat table ann", p.DisplayString);
            p.SParam1 = "<%=TableName%>";
            Assert.False(p.IsValid);
            // With ==, this participant counts as equal to a fresh one that shares only its
            // ParticipantType, even though SpecifiedType and the parameters differ.
            Assert.True(p == new _Participant { ParticipantType = ParticipantType.SpecifiedUser });
            Assert.False(p.Equals(new _Participant { ParticipantType = ParticipantType.Custom }));
        }

        [Fact]
        public void Custom_UsesItsNameAndCode()
        {
            _Participant p = new _Participant { ParticipantType = ParticipantType.Custom, SParam1 = "Approvers" };
            // Until Express is set, a Custom participant is invalid and GenExpress returns an
            // empty string. After that, GenExpress returns Express unchanged and SParam1 is the
            // display name.
            Assert.False(p.IsValid);
            Assert.Equal(string.Empty, p.GenExpress());
            p.Express = "Role.FromFullName(\"x\").Members";
            Assert.True(p.IsValid);
            Assert.Equal("Approvers", p.DisplayString);
            Assert.Equal("Role.FromFullName(\"x\").Members", p.GenExpress());
        }

        [Fact]
        public void OutServer_DisplayAndValidity()
        {
            // SameAsStep counts as valid only after both a step name and an InterfaceName are set.
            _OutServer server = new _OutServer { ElementType = OutServerElementType.SameAsStep, SParam1 = "Approve" };
            Assert.False(server.IsValid);
            server.InterfaceName = "IMail";
            Assert.True(server.IsValid);
            Assert.Equal("The same server as step Approve", server.DisplayString);

            // A step name that starts with a digit fails here, yet the same settings are valid
            // once the type is TriggerTask.
            server.SParam1 = "1st";
            Assert.False(server.IsValid);
            server.ElementType = OutServerElementType.TriggerTask;
            Assert.True(server.IsValid);
            Assert.Equal("The server that triggered the task", server.DisplayString);
        }

        [Fact]
        public void MemberProperties_CopyUserPropertiesUnderUserInfo()
        {
            // MemberProperties has three more entries than UserProperties. A user property such as
            // Birthday reappears under the .UserInfo. prefix with its type and Sys level, and
            // extended attributes appear in indexer form typed as object.
            PropertyItem[] members = PropertyHelper.MemberProperties.Cast<PropertyItem>().ToArray();
            Assert.Equal(PropertyHelper.UserProperties.Count + 3, members.Length);
            PropertyItem birthday = members.Single(item => item.PropertyName == ".UserInfo.Birthday");
            Assert.Equal(typeof(DateTime), birthday.PropertyType);
            Assert.Equal(PropertyLevels.Sys, birthday.Level);
            Assert.Contains(members, item => item.PropertyName == ".UserInfo[\"ExtAttribute\"]" && item.PropertyType == typeof(object));
        }
    }
}
