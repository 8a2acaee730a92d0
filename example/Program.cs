/*
 * Starts an echo server on a free loopback port, connects to it and sends an OpenTask package.
 * Because the server returns each package unchanged, the reply is read back in the order it was
 * written: the first segment's account and task number, then the task object. The program then
 * prints what a participant derives from its fields and parses a connection string. Last, it sends
 * an Exception package, which Receive raises as a BPMException.
 */
using System;
using System.Net;
using System.Net.Sockets;
using BPM;
using BPM.Stubs;

namespace BPM.Example
{
    /// <summary>The caller's connection: a socket to the loopback stand-in for the BPM server.</summary>
    internal class LoopbackConnection : _BPMConnection
    {
        /// <summary>
        /// Connects at construction, so the connection can be used as soon as it is made.
        /// </summary>
        public LoopbackConnection(int port)
        {
            _server = IPAddress.Loopback.ToString();
            _port = port;
            // InterNetwork matches IPAddress.Loopback, which is the IPv4 address the echo server
            // listens on.
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.Connect(IPAddress.Loopback, port);
        }
    }

    internal class Program
    {
        private static void Main()
        {
            // Port 0 lets the system choose a free port, which server.Port reports. Leaving the
            // using block stops the listener.
            using (BPMServerStub server = new BPMServerStub(0))
            {
                LoopbackConnection cn = new LoopbackConnection(server.Port);

                _BPMTask task = new _BPMTask();
                task.TaskID = 1001;
                task.ProcessName = "Leave";
                task.OwnerAccount = "john";
                // The account and task number share the first segment, and the task follows as its
                // own packed object.
                new Package(PackageType.OpenTask, "john", 1001, task).Send(cn);

                Package reply = Package.Receive(cn);
                Segment seg = reply.ReadSegment();
                string account = null;
                int taskID = 0;
                // Reads must follow the write order: the string first, then the int.
                seg.Read(ref account);
                seg.Read(ref taskID);
                _BPMTask echoed = new _BPMTask();
                reply.Read(echoed);
                Console.WriteLine("Reply {0}: {1}, {2}; task {3} of {4} owned by {5}",
                    reply.Type, account, taskID, echoed.TaskID, echoed.ProcessName, echoed.OwnerAccount);

                _Participant participant = new _Participant();
                participant.ParticipantType = ParticipantType.UserDirectLeader;
                participant.SParam4 = "john";
                participant.LeaderType = ParticipantLeaderType.Leader;
                participant.SParam1 = "2";
                // IsValid, GenExpress and DisplayString are all worked out from the fields set
                // above.
                Console.WriteLine("Participant valid: {0}", participant.IsValid);
                Console.WriteLine("Participant script: {0}", participant.GenExpress());
                Console.WriteLine("Participant text: {0}", participant.DisplayString);

                CnnData cnnData = CnnData.Parse("Server=localhost;UID=sa;Port=1580");
                Console.WriteLine("Connection: server {0}, user {1}, port {2}", cnnData.Server, cnnData.UID, cnnData.Port);

                // The echo server returns this package as it is, and Receive throws the exception
                // it carries instead of returning it.
                new Package(PackageType.Exception, new BPMException(BPMExceptionType.SocketReceiveFail, cn.Server, cn.Port, "timed out")).Send(cn);
                try
                {
                    Package.Receive(cn);
                }
                catch (BPMException e)
                {
                    Console.WriteLine("Server exception: {0}", e.Message);
                }
            }
        }
    }
}
