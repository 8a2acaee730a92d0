// A stand-in for the BPM server, a host program that can't be had here. It listens on
// 127.0.0.1 only, reads whole packages from each connection and sends each one back unchanged.
// It answers nothing of its own.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BPM.Stubs
{
    public class BPMServerStub : IDisposable
    {
        /// <summary>The package head: prefix (2 bytes), length (4, little-endian), type (2), flag (1).</summary>
        private const int HeadLength = 9;

        private readonly TcpListener _listener;

        /// <summary>Listens on the given loopback port; 0 takes any free one (see Port).</summary>
        public BPMServerStub(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Thread accept = new Thread(Accept);
            accept.IsBackground = true;
            accept.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    Socket client = _listener.AcceptSocket();
                    Thread echo = new Thread(() => Echo(client));
                    echo.IsBackground = true;
                    echo.Start();
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
            catch (ObjectDisposedException)
            {
            }
        }

        private static void Echo(Socket client)
        {
            try
            {
                byte[] head = new byte[HeadLength];
                while (ReadFully(client, head, 0, HeadLength))
                {
                    int length = head[2] | head[3] << 8 | head[4] << 16 | head[5] << 24;
                    if (length < HeadLength)
                    {
                        break;
                    }
                    byte[] package = new byte[length];
                    Buffer.BlockCopy(head, 0, package, 0, HeadLength);
                    if (!ReadFully(client, package, HeadLength, length - HeadLength))
                    {
                        break;
                    }
                    client.Send(package);
                }
            }
            catch (SocketException)
            {
                // The client went away.
            }
            catch (ObjectDisposedException)
            {
            }
            finally
            {
                client.Close();
            }
        }

        private static bool ReadFully(Socket socket, byte[] buffer, int offset, int count)
        {
            while (count > 0)
            {
                int received = socket.Receive(buffer, offset, count, SocketFlags.None);
                if (received == 0)
                {
                    return false;
                }
                offset += received;
                count -= received;
            }
            return true;
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
