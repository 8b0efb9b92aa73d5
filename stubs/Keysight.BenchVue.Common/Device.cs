// Stand-in for the instrument I/O object Device of the outside assembly Keysight.BenchVue.Common:
// SCPI over a TCP socket (a VISA "TCPIP0::host::port::SOCKET" resource), one line per message.
// A simulated resource opens no socket: commands go nowhere and queries answer empty.
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Keysight.BenchVue.Common.GenericProxy.XMLProxy;

namespace Keysight.BenchVue.Common
{
    public class Device
    {
        readonly InstrumentResource _resource;
        readonly object _sync = new object();
        TcpClient _client;
        Stream _stream;

        public Device(InstrumentResource resource)
        {
            _resource = resource;
            TimeoutMilliseconds = 5000;
        }

        public string Address { get { return _resource.Address; } }

        public string ModelNo { get { return _resource.ModelNo; } }

        public bool IsSimulated { get { return _resource.IsSimulated; } }

        public bool Is34980Model { get { return ModelNo.StartsWith("34980"); } }

        /// <summary>
        /// The DAQ970A family.
        /// </summary>
        public bool IsBlancaModel { get { return ModelNo == "DAQ970A" || ModelNo == "DAQ973A"; } }

        public int TimeoutMilliseconds { get; set; }

        public bool IsDeviceOpened { get; private set; }

        /// <summary>
        /// Set by a command the application sends, so the status poll can tell its own
        /// configuration changes from those made at the instrument.
        /// </summary>
        public bool IsAppChangeTheConfig { get; set; }

        /// <summary>
        /// Connects to host and port of the address.
        /// </summary>
        public void Open()
        {
            string[] parts = Address.Split(new[] { "::" }, StringSplitOptions.None);
            if (parts.Length != 4 || !parts[0].StartsWith("TCPIP", StringComparison.OrdinalIgnoreCase) || parts[3].ToUpperInvariant() != "SOCKET")
            {
                throw new ArgumentException("Not a TCPIP socket resource: " + Address);
            }
            lock (_sync)
            {
                _client = new TcpClient();
                _client.Connect(parts[1], int.Parse(parts[2], CultureInfo.InvariantCulture));
                _client.NoDelay = true;
                _stream = _client.GetStream();
                IsDeviceOpened = true;
            }
        }

        public void Close()
        {
            lock (_sync)
            {
                IsDeviceOpened = false;
                if (_client != null)
                {
                    _client.Close();
                    _client = null;
                    _stream = null;
                }
            }
        }

        /// <summary>
        /// Sends a command, then reads the error queue once: an error the command caused is thrown
        /// as a BenchVueException carrying the instrument's error number.
        /// </summary>
        public void Command(string command, bool raiseCfgChange = true)
        {
            if (raiseCfgChange)
            {
                IsAppChangeTheConfig = true;
            }
            if (IsSimulated)
            {
                return;
            }
            lock (_sync)
            {
                Send(command);
                string error = null;
                int code = GetDeviceError(ref error);
                if (code != 0)
                {
                    throw new BenchVueException(new InvalidOperationException(command.Trim() + ": " + error), code);
                }
            }
        }

        /// <summary>
        /// Sends a command with binary data as an IEEE 488.2 definite-length block.
        /// </summary>
        public void Command(string command, byte[] data)
        {
            IsAppChangeTheConfig = true;
            if (IsSimulated)
            {
                return;
            }
            string length = data.Length.ToString(CultureInfo.InvariantCulture);
            byte[] head = Encoding.ASCII.GetBytes(command.Trim() + " #" + length.Length + length);
            lock (_sync)
            {
                var message = new MemoryStream();
                message.Write(head, 0, head.Length);
                message.Write(data, 0, data.Length);
                message.WriteByte((byte)'\n');
                Stream().Write(message.ToArray(), 0, (int)message.Length);
            }
        }

        /// <summary>
        /// Sends a line without looking at the error queue.
        /// </summary>
        public void Write(string command)
        {
            if (!IsSimulated)
            {
                lock (_sync)
                {
                    Send(command);
                }
            }
        }

        public string Query(string query)
        {
            if (IsSimulated)
            {
                return "";
            }
            lock (_sync)
            {
                Send(query);
                return ReadLine();
            }
        }

        /// <summary>
        /// The comma-separated fields of the reply.
        /// </summary>
        public string[] QueryStringList(string query)
        {
            string reply = Query(query);
            return reply.Length == 0 ? new string[0] : reply.Split(',');
        }

        /// <summary>
        /// Reads an IEEE 488.2 definite-length block reply ("#" digit count, length, data).
        /// </summary>
        public byte[] QueryBinaryData(string query)
        {
            if (IsSimulated)
            {
                return new byte[0];
            }
            lock (_sync)
            {
                Send(query);
                if (ReadByte() != '#')
                {
                    throw new IOException("Not a binary block reply to " + query.Trim());
                }
                int digits = ReadByte() - '0';
                var length = new StringBuilder();
                for (int i = 0; i < digits; i++)
                {
                    length.Append((char)ReadByte());
                }
                var data = new byte[digits == 0 ? 0 : int.Parse(length.ToString(), CultureInfo.InvariantCulture)];
                for (int read = 0; read < data.Length;)
                {
                    int n = Stream().Read(data, read, data.Length - read);
                    if (n <= 0)
                    {
                        throw new IOException("Connection closed");
                    }
                    read += n;
                }
                ReadLine();
                return data;
            }
        }

        /// <summary>
        /// The status byte (*STB?).
        /// </summary>
        public short ReadSTB()
        {
            string reply = Query("*STB?");
            return reply.Length == 0 ? (short)0 : short.Parse(reply, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Takes the oldest entry of the instrument's error queue: its number (0 when empty) and text.
        /// </summary>
        public int GetDeviceError(ref string errorMessage)
        {
            string reply = Query("SYST:ERR?");
            int comma = reply.IndexOf(',');
            errorMessage = comma < 0 ? "" : reply.Substring(comma + 1).Trim().Trim('"');
            return comma < 0 ? 0 : int.Parse(reply.Substring(0, comma), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads the error queue until it is empty.
        /// </summary>
        public void ClearErrorQueue()
        {
            string error = null;
            for (int i = 0; i < 100 && GetDeviceError(ref error) != 0; i++)
            {
            }
        }

        /// <summary>
        /// Returns the front panel to local control.
        /// </summary>
        public void ReleaseKeyboardLock()
        {
            Write("SYST:LOC");
        }

        Stream Stream()
        {
            if (_stream == null)
            {
                throw new IOException("The connection to " + Address + " is not open");
            }
            _client.ReceiveTimeout = TimeoutMilliseconds;
            return _stream;
        }

        void Send(string line)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(line.TrimEnd('\r', '\n', ' ') + "\n");
            Stream().Write(bytes, 0, bytes.Length);
        }

        int ReadByte()
        {
            int b = Stream().ReadByte();
            if (b < 0)
            {
                throw new IOException("Connection closed");
            }
            return b;
        }

        string ReadLine()
        {
            var line = new StringBuilder();
            for (int b = ReadByte(); b != '\n'; b = ReadByte())
            {
                line.Append((char)b);
            }
            return line.ToString().TrimEnd('\r');
        }
    }
}
