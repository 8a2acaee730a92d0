/*
 * Checks how BPMException builds its message: from a resource text with the constructor's
 * parameters filled in, or from one of the SystemStrings fallbacks when the resource is missing or
 * needs more parameters. It also checks LogType against the type ranges, reading an exception back
 * from a package bytes, a BinaryFormatter round trip, quoting a compiler error's source line, and
 * the captions of the modal boxes, which a Forms timer closes.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using BPM;
using BPM.Resources;
using Microsoft.CSharp;
using Xunit;

namespace BPM.Tests
{
    public class ExceptionTests
    {
        /// <summary>
        /// Lowercase hex with no prefix, because the SystemStrings formats add "0x" themselves. For
        /// example, PackageSaveError is ErrorType 0x3000 plus 4, giving "3004".
        /// </summary>
        private static string Hex(BPMExceptionType type)
        {
            return ((int)type).ToString("x");
        }

        [Fact]
        public void Message_FormatsTheResourceOrFallsBack()
        {
            // The resource message takes the server, port and text in the order they are passed.
            Assert.Equal("Sending to the BPM server srv:1580 failed: refused", new BPMException(BPMExceptionType.SocketSendFail, "srv", 1580, "refused").Message);
            Assert.Equal("plain text", new BPMException("plain text").Message);
            // Only one parameter is given where the resource text needs two, so the message
            // expected is the fallback holding the name, the hex value and the unformatted
            // resource text.
            Assert.Equal(string.Format(SystemStrings.ErrorBPMResourceIncorrectParamCount, "PackageSaveError", Hex(BPMExceptionType.PackageSaveError), "The package could not be saved to {0}: {1}"),
                new BPMException(BPMExceptionType.PackageSaveError, "f.pkg").Message);
            // WarningType has no message of its own, so the fallback naming the type is used.
            Assert.Equal(string.Format(SystemStrings.MissBPMResource, "WarningType", Hex(BPMExceptionType.WarningType)),
                new BPMException(BPMExceptionType.WarningType).Message);
        }

        [Fact]
        public void LogType_FollowsTheTypeRange()
        {
            // UserException is 0x1001, inside the information range that starts at 0x1000.
            // ConnectionStringEmpty is 0x3001, past ErrorType.
            Assert.Equal(EventLogEntryType.Information, new BPMException(BPMExceptionType.UserException, "x").LogType);
            Assert.Equal(EventLogEntryType.Warning, new BPMException(BPMExceptionType.WarningType).LogType);
            Assert.Equal(EventLogEntryType.Error, new BPMException(BPMExceptionType.ConnectionStringEmpty).LogType);
        }

        [Fact]
        public void ExceptionWithoutParameters_ReadFromAPackage()
        {
            // The bytes of a built exception package are parsed again as a received package.
            // TryGetParam(0) then gives an empty string, because no parameter was packed.
            Package pkg = new Package(new Package(PackageType.Exception, new BPMException(BPMExceptionType.ConnectionStringEmpty)).GetBuffer());
            BPMException e = new BPMException(pkg);
            Assert.Equal(BPMExceptionType.ConnectionStringEmpty, e.ExpetionType);
            Assert.Equal(string.Empty, e.TryGetParam(0));
            Assert.Equal("The connection string is empty.", e.Message);
        }

        [Fact]
        public void BinaryFormatter_KeepsTypeAndParameters()
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                // The inner exception's message becomes the second parameter, and it survives
                // serialization.
                formatter.Serialize(stream, new BPMException(BPMExceptionType.PackageLoadError, "a.pkg", new IOException("gone")));
                stream.Position = 0;
                BPMException e = (BPMException)formatter.Deserialize(stream);
                Assert.Equal(BPMExceptionType.PackageLoadError, e.ExpetionType);
                Assert.Equal("The package could not be loaded from a.pkg: gone", e.Message);
            }
        }

        [Fact]
        public void CompilerErrors_QuoteTheirSourceLine()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try
            {
                CompilerParameters options = new CompilerParameters();
                options.GenerateInMemory = true;
                // keepFiles true leaves the compiler's temporary files in dir, and the finally
                // block deletes the whole directory.
                options.TempFiles = new TempFileCollection(dir, true);
                // The third source line assigns a string to an int, so compiling fails.
                CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, "class A\n{\n    int x = \"text\";\n}\n");
                Assert.True(results.Errors.HasErrors);

                string message = new BPMException(BPMExceptionType.UserException, results).Message;
                // The expected message starts with the error number and the failing source line in
                // quotes.
                Assert.StartsWith(results.Errors[0].ErrorNumber + " \"    int x = \"text\";\" ", message);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        /// <summary>Runs show, which opens a modal box, and returns that box's caption after closing it.</summary>
        private static string CaptionOfBox(Action show)
        {
            string caption = null;
            // A Forms timer ticks on the message loop that the modal box runs, so its handler can
            // close the box and let show return.
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    if (Application.OpenForms.Count > 0)
                    {
                        // Stopping first keeps later ticks from closing any other form. The
                        // caption is read before Close.
                        timer.Stop();
                        caption = Application.OpenForms[0].Text;
                        Application.OpenForms[0].Close();
                    }
                };
                timer.Start();
                show();
            }
            return caption;
        }

        [Fact]
        public void Report_AndMessageBox_ShowTheirCaptions()
        {
            // Report uses its second argument as the box caption.
            Assert.Equal("Saving", CaptionOfBox(() => BPMException.Report(new IOException("disk full"), "Saving")));
            Assert.Equal("The server that triggered the task", CaptionOfBox(() => BPMMessageBox.Show(
                "ServerElementFmtSameAsStep", "ServerElementFmtTriggerTask", MessageBoxButtons.OK, MessageBoxIcon.Information, "Approve")));
        }
    }
}
