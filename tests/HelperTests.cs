/*
 * Exercises the helper classes through their expected results: connection string parsing,
 * namespace and path splitting, name checks and name prefixes, table identity names, map string
 * parsing, and file type rules. It also covers TimeSheetDay slots and their packing,
 * ValidatePeriod bounds, the derived properties of steps and tasks, and case-insensitive lookup in
 * keyed collections. Each test states its expected values directly, so a failing assertion points
 * at one rule.
 */
using System;
using System.Collections.Generic;
using BPM;
using Xunit;

namespace BPM.Tests
{
    public class HelperTests
    {
        [Fact]
        public void CnnDataParse_ReadsKnownSegments()
        {
            // Keys match regardless of case and surrounding spaces, and "User ID" fills UID. A
            // value holding a second '=' leaves Password null. The unreadable Port=x gives way to
            // the later Port=1600, and the unknown Lang key is skipped.
            CnnData cnn = CnnData.Parse(" SERVER = bpm-host ;User ID=sa;Password=a=b;Port=x;Port=1600;Lang=en");
            Assert.Equal(new object[] { "bpm-host", "sa", null, 1600 }, new object[] { cnn.Server, cnn.UID, cnn.Password, cnn.Port });
            // An empty Port value keeps the default of 1580.
            Assert.Equal(1580, CnnData.Parse("Server=h;Port=").Port);

            BPMException e = Assert.Throws<BPMException>(() => CnnData.Parse(""));
            Assert.Equal(BPMExceptionType.ConnectionStringEmpty, e.ExpetionType);
        }

        [Fact]
        public void NameAndPathHelpers()
        {
            // The namespace is the text before "://". Without that marker the result is null.
            Assert.Equal("BPMOU", Namespace.NamespaceFromFullPath("BPMOU://Corp/Sales"));
            Assert.Null(Namespace.NamespaceFromFullPath("Corp/Sales"));
            string path = null, name = null;
            // The split is at the last slash of either kind, and the path keeps its mixed
            // separators. A bare name gives an empty path.
            Namespace.SplitFullName(@"Forms\HR/Leave.aspx", ref path, ref name);
            Assert.Equal(new[] { @"Forms\HR", "Leave.aspx" }, new[] { path, name });
            Namespace.SplitFullName("Leave.aspx", ref path, ref name);
            Assert.Equal(new[] { "", "Leave.aspx" }, new[] { path, name });

            Assert.Equal(NameCheckResult.Empty, NameChecker.Check(""));
            Assert.Equal(NameCheckResult.NotBeginWithLetter, NameChecker.Check("1a"));
            Assert.True(NameChecker.IsValidObjectName("a1"));
            // The prefix matches regardless of case. A prefix longer than the text never matches.
            Assert.True(NameCompare.HasPerfix("BPMOU://x", "bpmou"));
            Assert.False(NameCompare.HasPerfix("ab", "abc"));
            // Only the "DEFAULT" data source gives the bare table name; any other source is
            // appended in brackets.
            Assert.Equal("Orders", TableIdentityHelper.GetTableIdentityName("DEFAULT", "Orders"));
            Assert.Equal("Orders[HR]", TableIdentityHelper.GetTableIdentityName("HR", "Orders"));
            // Keys and values are trimmed. "c=" with an empty value and "d" with no '=' are
            // dropped, so only a and b are written back.
            Assert.Equal("a=1;b=2", StringBuilderHelper.GenString(StringParser.ParseMapString(" a = 1 ;b=2;c=;d", new[] { ';' }, new[] { '=' }), ";", "="));
        }

        [Fact]
        public void FileTypeChecker_ExcludesReservedForms()
        {
            Assert.True(FileTypeChecker.IsFormFile("Leave.aspx"));
            // Post.aspx is refused although it has the form extension. The DLL check is
            // case-sensitive, so "BPM.DLL" fails.
            Assert.False(FileTypeChecker.IsFormFile("Post.aspx"));
            Assert.False(FileTypeChecker.IsFormFile("Leave.cs"));
            Assert.True(FileTypeChecker.IsDllFile("BPM.dll"));
            Assert.False(FileTypeChecker.IsDllFile("BPM.DLL"));
        }

        [Fact]
        public void TimeSheetDay_SlotsAndPacking()
        {
            // A day with no slot set counts as a holiday.
            TimeSheetDay day = new TimeSheetDay { Date = new DateTime(2026, 12, 14) };
            Assert.True(day.IsHoliday);
            day[9, 1] = true;
            // Hour 24 is out of range: after setting it, the read below still gives false.
            day[24, 0] = true;
            Assert.False(day.IsHoliday);
            Assert.True(day[9, 1]);
            Assert.False(day[9, 0]);
            Assert.False(day[24, 0]);

            Package sent = new Package(PackageType.Test);
            sent.Capacity = 64;
            // The day is written inside an explicit segment, and EndPackage is called before
            // GetBuffer, so the parsed copy can read the day from its first segment.
            sent.BeginSegment();
            sent.Write(day);
            sent.EndSegment();
            sent.EndPackage();
            TimeSheetDay back = null;
            new Package(sent.GetBuffer()).ReadSegment().Read(ref back);
            Assert.Equal(day.Date, back.Date);
            Assert.True(back[9, 1]);
            // Clearing the only set slot makes the day a holiday again, so IsHoliday follows the
            // slots rather than a stored flag.
            day[9, 1] = false;
            Assert.True(day.IsHoliday);
        }

        [Fact]
        public void ValidatePeriod_BoundsApplyOnlyWhenUsed()
        {
            DateTime from = new DateTime(2026, 1, 1), to = new DateTime(2026, 1, 31);
            ValidatePeriod period = new ValidatePeriod { FromDate = from, ToDate = to };
            // AlwaysValid starts true, so a date before FromDate is still active.
            Assert.True(period.IsActive(from.AddDays(-1)));
            period.AlwaysValid = false;
            // Turning AlwaysValid off changes nothing until a bound is used.
            Assert.True(period.IsActive(from.AddDays(-1)));
            period.UseFrom = true;
            period.UseTo = true;
            Assert.False(period.IsActive(from.AddDays(-1)));
            Assert.True(period.IsActive(from));
            // Both bounds include their own instant, but an hour past ToDate fails, so the time of
            // day counts.
            Assert.True(period.IsActive(to));
            Assert.False(period.IsActive(to.AddHours(1)));
        }

        [Fact]
        public void StepAndTaskStates()
        {
            _BPMProcStep step = new _BPMProcStep { OwnerAccount = "ann", OwnerFullName = "Ann" };
            Assert.False(step.Finished);
            Assert.False(step.IsHumanProcessed);
            step.FinishAt = DateTime.Now;
            // A finish time makes the step human-processed, unless the action is DirectSend or the
            // step was processed automatically.
            Assert.True(step.IsHumanProcessed);
            step.SelAction = SystemAction.DirectSend;
            Assert.False(step.IsHumanProcessed);
            step.SelAction = "Agree";
            step.AutoProcess = true;
            Assert.False(step.IsHumanProcessed);
            Assert.Equal("ann", step.RecipientAccount);
            step.AgentAccount = "bob";
            // With an agent set, the recipient is the agent, and the full name is null because no
            // agent name was given.
            Assert.Equal(new[] { "bob", null }, new[] { step.RecipientAccount, step.RecipientFullName });
            Assert.False(step.IsConsignStep);
            step.BelongConsignID = 3;
            Assert.True(step.IsConsignStep);

            _BPMTask task = new _BPMTask { OwnerAccount = "ann", AgentAccount = "" };
            // An empty AgentAccount counts as none, so the applicant is the owner, and the display
            // name falls back to the account while no full name is set.
            Assert.Equal(new[] { "ann", "ann" }, new[] { task.ApplicantAccount, task.OwnerDisplayName });
            task.AgentAccount = "bob";
            task.OwnerFullName = "Ann";
            Assert.Equal(new[] { "bob", "Ann" }, new[] { task.ApplicantAccount, task.OwnerDisplayName });
        }

        [Fact]
        public void KeyedCollection_FindsByKeyIgnoringCase()
        {
            TableSeriesCollection tables = new TableSeriesCollection();
            // A TableSeries made with null is named "Default", which the lookup below finds
            // regardless of case.
            tables.Add(new TableSeries(null));
            tables.Add(new TableSeries("HR"));
            Assert.Equal("Default", tables["default"].DataSourceName);
            Assert.Equal("HR", tables["hr"].DataSourceName);
            Assert.Null(tables["Finance"]);

            ReportSeriesCollection series = new ReportSeriesCollection();
            series.InterAdd(new GridColumnInfo());
            // InterAdd given an item of the wrong type leaves one null entry.
            Assert.Null(Assert.Single(series));
        }
    }
}
