using System.Net;
using System.Net.Sockets;
using BPM;
using Xunit;

namespace BPM.Tests
{
    internal static class Wire
    {
        /// <summary>
        /// Packs the values into one package as the program does, checks that PackageCalc sized
        /// it exactly, and returns a package rebuilt from its bytes, positioned at the body.
        /// </summary>
        public static Package Pack(params object[] values)
        {
            Package pkg = new Package(PackageType.Test, values);
            Assert.Equal(pkg.Capacity, pkg.Length);
            return new Package(pkg.GetBuffer());
        }
    }

    /// <summary>The caller's connection: hands in a socket connected to the loopback stand-in.</summary>
    internal class LoopbackConnection : _BPMConnection
    {
        public LoopbackConnection(int port)
        {
            _server = IPAddress.Loopback.ToString();
            _port = port;
            _socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            _socket.Connect(IPAddress.Loopback, port);
        }
    }
}
