/*
 * Round-trips packages: a package composed from many value kinds, data tables in both remoting
 * formats, object-typed parameter values, a trip through the loopback echo server, and saving to
 * and loading from a file. Each test rebuilds a Package from the sent bytes or the returned bytes,
 * then reads the values in their write order. Reading out of order would give wrong values. The
 * echo and file tests also check which BPMExceptionType reports each socket or file failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BPM;
using BPM.Stubs;
using Xunit;

namespace BPM.Tests
{
    public class PackageTests
    {
        [Fact]
        public void ComposedPackage_ReadsBackEachValueInItsSegment()
        {
            DateTime when = new DateTime(2026, 12, 14, 9, 30, 0);
            Guid id = Guid.NewGuid();
            StringCollection names = new StringCollection { "a", "b" };
            BPMDateCollection dates = new BPMDateCollection();
            dates.Add(when);
            _BPMTask task = new _BPMTask();
            task.TaskID = 7;
            task.ProcessName = "Leave";

            // Plain values go into one segment. The task then takes a segment of its own, and
            // Package.Seprator puts "second" in a segment apart from "after", as the reads below
            // show.
            Package sent = new Package(PackageType.OpenTask, "text", null, 42, 1L << 40, true, when,
                TaskState.Rejected, HotPointType.LineAll, id, new byte[] { 1, 2, 3 }, new[] { 4, 5 },
                new[] { "x", null }, names, dates, new MemoryStream(new byte[] { 9, 8 }),
                task, "after", Package.Seprator, "second");
            // The buffer of a composed package is sized to exactly its content.
            Assert.Equal(sent.Capacity, sent.Length);
            Assert.Equal(PackageType.OpenTask, sent.Type);

            Package pkg = new Package(sent.GetBuffer());
            Assert.Equal(PackageType.OpenTask, pkg.Type);
            Segment seg = pkg.ReadSegment();
            string text = null; int number = 0; long big = 0; bool flag = false; DateTime date = DateTime.MinValue;
            TaskState state = TaskState.Running; long hotPoint = 0; Guid guid = Guid.Empty;
            seg.Read(ref text); Assert.Equal("text", text);
            // A null string comes back as null, not as an empty string.
            seg.Read(ref text); Assert.Null(text);
            seg.Read(ref number); Assert.Equal(42, number);
            seg.Read(ref big); Assert.Equal(1L << 40, big);
            seg.Read(ref flag); Assert.True(flag);
            seg.Read(ref date); Assert.Equal(when, date);
            seg.Read(ref state); Assert.Equal(TaskState.Rejected, state);
            // The HotPointType value is read into a long and compared with its numeric value.
            seg.Read(ref hotPoint); Assert.Equal((long)HotPointType.LineAll, hotPoint);
            seg.Read(ref guid); Assert.Equal(id, guid);
            byte[] bytes; seg.Read(out bytes); Assert.Equal(new byte[] { 1, 2, 3 }, bytes);
            int[] ints; seg.Read(out ints); Assert.Equal(new[] { 4, 5 }, ints);
            // A null element inside a string array is kept.
            string[] strings; seg.Read(out strings); Assert.Equal(new[] { "x", null }, strings);
            StringCollection names2 = null; seg.Read(ref names2); Assert.Equal(new[] { "a", "b" }, new[] { names2[0], names2[1] });
            BPMDateCollection dates2 = null; seg.Read(ref dates2); Assert.Equal(when, (DateTime)((System.Collections.IList)dates2)[0]);
            Stream stream; seg.Read(out stream); Assert.Equal(2, stream.Length);
            // After the stream, the first segment holds nothing more.
            Assert.True(seg.IsEOF());

            _BPMTask task2 = new _BPMTask();
            pkg.Read(task2);
            Assert.Equal(7, task2.TaskID);
            Assert.Equal("Leave", task2.ProcessName);

            seg = pkg.ReadSegment();
            seg.Read(ref text); Assert.Equal("after", text);
            Assert.True(seg.IsEOF());
            seg = pkg.ReadSegment();
            seg.Read(ref text); Assert.Equal("second", text);

            seg = Wire.Pack(null, 1).ReadSegment();
            // A null written where a Guid is read back gives Guid.Empty, and the int after it
            // still lines up.
            seg.Read(ref guid); Assert.Equal(Guid.Empty, guid);
            seg.Read(ref number); Assert.Equal(1, number);
        }

        [Fact]
        public void Tables_ReadBack_AndOtherObjectsAreRefused()
        {
            foreach (SerializationFormat format in new[] { SerializationFormat.Xml, SerializationFormat.Binary })
            {
                DataTable table = new DataTable("Tasks") { RemotingFormat = format };
                table.Columns.Add("ID", typeof(int));
                table.Columns.Add("Owner", typeof(string));
                // A DateTimeOffset column is included in both formats, Xml and Binary, which the
                // loop runs in turn.
                table.Columns.Add("Due", typeof(DateTimeOffset));
                table.Rows.Add(7, "john", DateTimeOffset.Now);
                DataTable back;
                Wire.Pack(table).ReadSegment().Read(out back);
                Assert.Equal("john", back.Rows[0]["Owner"]);
            }

            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, new List<string> { "a" });
                stream.Position = 0;
                DataTable back;
                // A stream holding a serialized list, not a table, makes the DataTable read throw
                // SerializationException.
                Assert.Throws<SerializationException>(() => Wire.Pack(stream).ReadSegment().Read(out back));
            }
        }

        [Fact]
        public void ObjectValues_KeepTheirTypes()
        {
            // Assert.Equal on object uses Equals, so each value must come back as its own type: a
            // long read back as an int would fail. The two block types are compared by their GUID
            // and their text instead.
            _BPMParamInfo[] infos = Array.ConvertAll(new object[] { null, DBNull.Value, 5L, 6UL, 'c', (sbyte)-2, 1.5m, 2.5, (short)3, "s", Guid.Empty,
                new byte[] { 1 }, new CodeBlock("x + 1", true), new AspxBlock("a<%=b%>") }, v => new _BPMParamInfo { ValueExpress = v });
            Package pkg = Wire.Pack(infos);
            foreach (_BPMParamInfo info in infos)
            {
                _BPMParamInfo back = new _BPMParamInfo();
                // Each Read takes the next parameter in the order Wire.Pack wrote them.
                pkg.Read(back);
                if (info.ValueExpress is CodeBlock)
                    Assert.Equal(((CodeBlock)info.ValueExpress).GUID, ((CodeBlock)back.ValueExpress).GUID);
                else if (info.ValueExpress is AspxBlock)
                    Assert.Equal("a<%=b%>", ((AspxBlock)back.ValueExpress).AspxText);
                else
                    Assert.Equal(info.ValueExpress, back.ValueExpress);
            }
        }

        [Fact]
        public void SendAndReceive_ThroughTheLoopbackServer()
        {
            using (BPMServerStub server = new BPMServerStub(0))
            {
                LoopbackConnection cn = new LoopbackConnection(server.Port);
                _BPMTask task = new _BPMTask();
                // A long description makes a package several thousand bytes long. The echo server
                // reads it whole by its length field before sending it back.
                task.Description = new string('d', 3000);
                Package sent = new Package(PackageType.OpenTask, "john", task);
                sent.Send(cn);
                Package back = Package.Receive(cn);
                Assert.Equal(PackageType.OpenTask, back.Type);
                // The bytes match exactly because the server sends back what it received.
                Assert.Equal(sent.GetBuffer(), back.GetBuffer());

                new Package(PackageType.Exception, new BPMException(BPMExceptionType.SocketReceiveFail, "srv", 1580, "late")).Send(cn);
                BPMException e = Assert.Throws<BPMException>(() => Package.Receive(cn));
                Assert.Equal(BPMExceptionType.SocketReceiveFail, e.ExpetionType);
                // The parameters survive the trip; index 2 is the third constructor argument.
                Assert.Equal("late", e.TryGetParam(2));

                // Once the socket is closed, Send reports SocketSendFail.
                cn.Socket.Close();
                e = Assert.Throws<BPMException>(() => sent.Send(cn));
                Assert.Equal(BPMExceptionType.SocketSendFail, e.ExpetionType);
            }
        }

        [Fact]
        public void SaveAndLoad_KeepTheBody_AndReportFileErrors()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pkg");
            try
            {
                Package pkg = new Package(PackageType.SaveObjectDefine, "define", 5);
                pkg.Save(file, false);
                // Loading from the file gives the same bytes that were saved.
                Assert.Equal(pkg.GetBuffer(), new Package(file).GetBuffer());

                // Saving again with the same argument to the file that now exists throws, with the
                // file path as parameter 0.
                BPMException e = Assert.Throws<BPMException>(() => pkg.Save(file, false));
                Assert.Equal(BPMExceptionType.PackageSaveError, e.ExpetionType);
                Assert.Equal(file, e.TryGetParam(0));
                e = Assert.Throws<BPMException>(() => new Package(file + ".missing"));
                Assert.Equal(BPMExceptionType.PackageLoadError, e.ExpetionType);
            }
            finally
            {
                // File.Delete does not throw when the file is absent, so cleanup also works when
                // the first save failed.
                File.Delete(file);
            }
        }
    }
}
