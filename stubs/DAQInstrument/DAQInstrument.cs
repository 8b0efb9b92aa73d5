// Stand-in for a data-acquisition mainframe (DAQ970A/DAQ973A, 34970A/34972A, 34980A): a small SCPI
// server on a loopback TCP port, one line per message. It plays one model with the modules it is
// given: it answers SYST:CTYP? per slot, keeps each setting it is sent and answers its query (an
// unset one with the default in DAQScpiMap.xml, whose commands are its vocabulary; anything else
// is error -113), keeps the scan list, runs a scan on INIT / *TRG with one reading per scanned
// channel taken from the values given at start, and answers DATA:POIN?, R?, *STB?, the operation
// status registers, SYST:ERR?, *CLS and *RST. It also keeps relay closures and their cycle counts,
// alarm sources and the alarm queue, stored states, the monitor channel, calibration dates, the
// 34952A's digital ports, the SCD's acquisition function and channel (ACQ:FUNC? answers
// "function parameters,(@channel)", DEF when no parameters were sent), and digitizer records (each
// sample is the channel's value plus its index). Replies go out one byte per character
// (ISO-8859-1), so binary blocks pass unchanged.
//
// Start: mono DAQInstrument.exe --model DAQ970A --port 5025 --module 1=DAQM901A --reading 101=1.5
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

/// <summary>
/// Unlike a real mainframe, nothing here is measured and time does not run on its own. Each line
/// goes through Handle, which, under one lock, first catches up the sweeps that a running immediate
/// or timer-triggered scan owes, then applies the line in Execute. A setting is kept as the text it
/// was sent, keyed by header and channel (channel 0 when none is given), with only ON and OFF
/// turned into 1 and 0. So a query gives that text back instead of the normalized value an
/// instrument would report.
/// </summary>
public class DAQInstrument : IDisposable
{
    const int SettingChangeBits = (1 << 8) | (1 << 13);
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    static readonly Encoding Latin1 = Encoding.GetEncoding(28591);

    readonly object _sync = new object();
    readonly string _model;
    readonly IDictionary<int, string> _modules;
    readonly IDictionary<int, double> _readings;
    readonly Dictionary<string, string> _settings = new Dictionary<string, string>();
    readonly Dictionary<string, string> _defaults = new Dictionary<string, string>();
    readonly List<Regex> _commands = new List<Regex>();
    readonly Queue<string> _errors = new Queue<string>();
    readonly List<Tuple<double, string, double, int, int>> _memory = new List<Tuple<double, string, double, int, int>>();
    readonly List<TcpClient> _clients = new List<TcpClient>();
    readonly Dictionary<int, int> _alarmOf = new Dictionary<int, int>();
    readonly Queue<string> _alarmQueue = new Queue<string>();
    readonly Dictionary<int, int> _relayCycles = new Dictionary<int, int>();
    readonly Dictionary<int, string> _stateNames = new Dictionary<int, string>();
    readonly Dictionary<int, Dictionary<string, string>> _states = new Dictionary<int, Dictionary<string, string>>();
    readonly Dictionary<string, DateTime> _calibrated = new Dictionary<string, DateTime>();
    readonly HashSet<int> _digitizerChannels = new HashSet<int>();
    bool _digitizing;
    DateTime _digitizeStart;
    int _scdChannel;
    List<int> _scanList = new List<int>();
    TcpListener _listener;
    int _operEvent, _operEnable, _sweeps;
    bool _running;
    DateTime _scanStart = DateTime.MinValue;

    /// <param name="modules">module model number per slot</param>
    /// <param name="readings">the value each channel reads; others read 0</param>
    public DAQInstrument(string model, IDictionary<int, string> modules, IDictionary<int, double> readings, string dataFile)
    {
        _model = model;
        _modules = modules;
        _readings = readings;
        // Settings the proxy sends as literal SCPI rather than through the data file, with the
        // defaults of their queries.
        _commands.Add(new Regex(@"^(FORM:READ:(ALAR|CHAN|TIME|UNIT|TIME:TYPE)|MMEM:LOG:ENAB|DISP|SYST:DATE|SYST:TIME|OUTP:ALAR:(MODE|SLOP)|(RES:)?ZERO:AUTO|STRAIN:UNSTRAINED)$"));
        foreach (string[] query in new[] { new[] { "DISP?", "1" }, new[] { "OUTP:ALAR:MODE?", "LATC" }, new[] { "OUTP:ALAR:SLOP?", "NEG" }, new[] { "ZERO:AUTO?", "1" }, new[] { "STRAIN:UNSTRAINED?", "0" }, new[] { "MMEM:LOG:ENAB?", "0" } })
        {
            _defaults[query[0]] = query[1];
        }
        _calibrated["DMM"] = DateTime.Now;
        // The 34952A multifunction module: digital ports 1 to 4, a totalizer on 5, DACs on 6 and 7.
        foreach (KeyValuePair<int, string> module in modules.Where(m => m.Value == "34952A"))
        {
            int first = module.Key * (Is34980 ? 1000 : 100);
            for (int n = 1; n <= 7; n++)
            {
                _settings["FUNC|" + (first + n)] = n <= 4 ? "DIG" : n == 5 ? "TOT" : "DAC:OUTP";
            }
        }
        foreach (XElement property in XDocument.Load(dataFile).Descendants("Property"))
        {
            string query = Header((string)property.Attribute("Query"));
            if (query.Length > 0 && !_defaults.ContainsKey(query))
            {
                _defaults[query] = (string)property.Attribute("Default") ?? "";
            }
            string command = Header((string)property.Attribute("Command"));
            if (command.Length > 0)
            {
                _commands.Add(new Regex("^" + Regex.Escape(command).Replace(@"\{0}", @"\d+") + (command.EndsWith(":") ? "" : "$")));
            }
        }
    }

    public int Port { get; private set; }

    bool Is34980 { get { return _model.StartsWith("34980"); } }

    public static void Main(string[] args)
    {
        string model = "DAQ970A";
        int port = 5025;
        var modules = new Dictionary<int, string>();
        var readings = new Dictionary<int, double>();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            string[] pair = args[i + 1].Split('=');
            switch (args[i])
            {
                case "--model": model = args[i + 1]; break;
                case "--port": port = int.Parse(args[i + 1], Inv); break;
                case "--module": modules[int.Parse(pair[0], Inv)] = pair[1]; break;
                case "--reading": readings[int.Parse(pair[0], Inv)] = double.Parse(pair[1], Inv); break;
            }
        }
        string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DAQScpiMap.xml");
        using (var instrument = new DAQInstrument(model, modules, readings, dataFile))
        {
            instrument.Start(port);
            Console.WriteLine("{0} stand-in on 127.0.0.1:{1}; press Enter to stop", model, instrument.Port);
            Console.ReadLine();
        }
    }

    /// <summary>
    /// Listens on 127.0.0.1; port 0 takes a free one.
    /// </summary>
    public void Start(int port = 0)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        new Thread(Accept) { IsBackground = true }.Start();
    }

    /// <summary>
    /// Stops listening and drops every connection.
    /// </summary>
    public void Dispose()
    {
        if (_listener != null)
        {
            _listener.Stop();
        }
        lock (_clients)
        {
            _clients.ForEach(c => c.Close());
        }
    }

    /// <summary>
    /// Applies one line as if it came from a connection and returns the reply, or null.
    /// </summary>
    public string Handle(string line)
    {
        lock (_sync)
        {
            Advance();
            try
            {
                return Execute(line.Trim());
            }
            catch (FormatException)
            {
                return Error(-121, "Invalid character in number");
            }
        }
    }

    void Accept()
    {
        try
        {
            while (true)
            {
                TcpClient client = _listener.AcceptTcpClient();
                lock (_clients)
                {
                    _clients.Add(client);
                }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }
        catch (Exception)
        {
        }
    }

    void Serve(TcpClient client)
    {
        try
        {
            var reader = new StreamReader(client.GetStream(), Latin1);
            var writer = new StreamWriter(client.GetStream(), Latin1) { NewLine = "\n", AutoFlush = true };
            for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
            {
                string reply = Handle(line);
                if (reply != null)
                {
                    writer.WriteLine(reply);
                }
            }
        }
        catch (Exception)
        {
        }
        client.Close();
    }

    static string Header(string text)
    {
        text = (text ?? "").Trim();
        int space = text.IndexOf(' ');
        return (space < 0 ? text : text.Substring(0, space)).ToUpperInvariant();
    }

    string Execute(string line)
    {
        if (line.Length == 0)
        {
            return null;
        }
        string header = Header(line).TrimEnd(',');
        string args = line.Substring(Math.Min(line.Length, Header(line).Length)).Trim();
        List<int> channels = Channels(ref args);
        string[] fields = args.Split(',').Select(a => a.Trim()).ToArray();
        Match alarm = Regex.Match(header, @"^OUTP:ALAR(\d):(SOUR\??|CLE)$");
        if (alarm.Success)
        {
            int number = int.Parse(alarm.Groups[1].Value, Inv);
            if (alarm.Groups[2].Value == "CLE")
            {
                // Alarm output lines are not modeled, so clearing one changes nothing here, where
                // the instrument would reset that output.
                return null;
            }
            if (alarm.Groups[2].Value == "SOUR?")
            {
                return "(@" + string.Join(",", _alarmOf.Where(a => a.Value == number).Select(a => a.Key).OrderBy(c => c)) + ")";
            }
            channels.ForEach(c => _alarmOf[c] = number);
            return Changed();
        }
        if (header.StartsWith("ACQ:") && !header.EndsWith("?"))
        {
            _scdChannel = channels.FirstOrDefault();
            _settings["ACQ|0"] = header.Substring(4).Trim('"');
            _settings["ACQ:PAR|0"] = args.Length > 0 ? args.TrimEnd(',', ' ') : "DEF";
            if (header.StartsWith("ACQ:TEMP:"))
            {
                _settings["ACQ:TEMP:TRAN:TYPE|0"] = header.Substring(9);
            }
            return Changed();
        }
        switch (header)
        {
            case "*IDN?": return "Stand-in," + _model + ",0,1.0";
            case "*OPC?": return "1";
            case "*STB?": return (((_operEvent & _operEnable) != 0 ? 128 : 0) | (_errors.Count > 0 ? 4 : 0)).ToString(Inv);
            case "*CLS": _errors.Clear(); _alarmQueue.Clear(); _operEvent = 0; return null;
            case "*RST":
            case "SYSTEM:PRESET": _settings.Clear(); _scanList.Clear(); _running = false; return null;
            case "*SAV": _states[int.Parse(args, Inv)] = new Dictionary<string, string>(_settings); return null;
            case "*RCL":
                {
                    Dictionary<string, string> state;
                    if (!_states.TryGetValue(int.Parse(args, Inv), out state))
                    {
                        return Error(-221, "Settings conflict");
                    }
                    _settings.Clear();
                    foreach (KeyValuePair<string, string> setting in state)
                    {
                        _settings.Add(setting.Key, setting.Value);
                    }
                    return Changed();
                }
            case "MEM:STAT:NAME": _stateNames[int.Parse(fields[0], Inv)] = fields[1].Trim('"'); return null;
            case "MEM:STAT:NAME?": { string name; return "\"" + (_stateNames.TryGetValue(int.Parse(args, Inv), out name) ? name : "") + "\""; }
            case "MEM:STAT:VAL?": return _states.ContainsKey(int.Parse(args, Inv)) ? "1" : "0";
            case "SYST:ERR?": return _errors.Count > 0 ? _errors.Dequeue() : "+0,\"No error\"";
            case "SYST:LOC": return null;
            case "SYST:CTYP?":
                {
                    string module;
                    int slot = int.Parse(args, Inv) / (Is34980 ? 1 : 100);
                    return "Stand-in," + (_modules.TryGetValue(slot, out module) ? module : "0") + ",0,1.0";
                }
            case "ACQ?": return _model.StartsWith("DAQ97") ? Setting("ACQ", 0) ?? "VOLT" : Error(-113, "Undefined header");
            case "ACQ:FUNC?": return _scdChannel == 0 ? "(@)" : Setting("ACQ", 0) + " " + Setting("ACQ:PAR", 0) + ",(@" + _scdChannel.ToString(Inv) + ")";
            case "DIAG:LAST:INIT:CONF?": return "(@" + (_scdChannel == 0 ? "" : _scdChannel.ToString(Inv)) + ")";
            case "SYSTEM:PERSONA:MODEL:DEFAULT?":
            case "SYSTEM:PERSONA:MODEL?": return _model;
            case "SYST:DATE?": return Setting("SYST:DATE", 0) ?? DateTime.Now.ToString("yyyy,M,d", Inv);
            case "SYST:TIME?": return Setting("SYST:TIME", 0) ?? DateTime.Now.ToString("H,m,ss.fff", Inv);
            // No calibration is run. The stub only records the current time for the slot (DMM when
            // none is given) and always answers 0, the pass result.
            case "SYST:ACAL?": _calibrated[args] = DateTime.Now; return "0";
            case "CAL:DATE?":
            case "SYST:ACAL:DATE?": return Calibrated(args).ToString("yyyy,M,d", Inv);
            case "CAL:TIME?":
            case "SYST:ACAL:TIME?": return Calibrated(args).ToString("H,m,ss.fff", Inv);
            case "CAL:TEMP?":
            // A fixed 23 degrees for every slot, where the instrument reports a temperature
            // measured at calibration.
            case "SYST:ACAL:TEMP?": return "+2.30000000E+01";
            case "HCOPY:SDUMP:DATA?": return Block(Screen());
            case "SYST:ALAR?": return _alarmQueue.Count > 0 ? _alarmQueue.Dequeue() : "+0.00000000E+00,0000,0,0,0,0,0.000,0,0,0";
            // Alarm outputs are not modeled, so this clears nothing.
            case "OUTP:ALAR:CLE:ALL": return null;
            case "ROUT:SCAN": _scanList = channels; return Changed();
            case "ROUT:SCAN?": return "(@" + string.Join(",", _scanList) + ")";
            case "ROUT:CLOS":
            case "ROUT:OPEN":
                foreach (int channel in channels)
                {
                    string closed = header == "ROUT:CLOS" ? "1" : "0";
                    if ((Setting("ROUT:CLOS", channel) ?? "0") != closed)
                    {
                        int cycles;
                        _relayCycles.TryGetValue(channel, out cycles);
                        _relayCycles[channel] = cycles + 1;
                    }
                    _settings["ROUT:CLOS|" + channel] = closed;
                }
                return Changed();
            case "DIAG:REL:CYCL?": return string.Join(",", channels.Select(c => { int n; _relayCycles.TryGetValue(c, out n); return n.ToString(Inv); }));
            case "DIAG:DMM:CYCL?": return _sweeps.ToString(Inv);
            case "ROUT:MON": _settings["ROUT:MON|0"] = "(@" + string.Join(",", channels) + ")"; return Changed();
            case "ROUT:MON:DATA?":
                {
                    int channel = Channels(Setting("ROUT:MON", 0) ?? "").FirstOrDefault();
                    var reading = Reading(channel, 0);
                    return reading.Item1.ToString("+0.00000000E+00;-0.00000000E+00", Inv) + (Is34980 ? " " + reading.Item2 : "");
                }
            case "STRAIN:UNSTRAINED:IMMEDIATE": channels.ForEach(c => _settings["STRAIN:UNSTRAINED|" + c] = Value(c).ToString(Inv)); return null;
            case "CONF:DIG:DIR": channels.ForEach(c => _settings["SOUR:DIG:STAT|" + c] = fields[0] == "INP" ? "0" : "1"); return Changed();
            case "SOUR:DIG:DATA":
            case "SOUR:DIG:DATA:BYTE": channels.ForEach(c => { _settings["SOUR:DIG:STAT|" + c] = "1"; _settings["SOUR:DIG:DATA|" + c] = fields[0]; }); return Changed();
            case "DIG:DATA?":
            case "DIG:DATA:BYTE?": return string.Join(",", channels.Select(c => ((long)Value(c)).ToString(Inv)));
            case "DIG:CHAN:STAT":
                {
                    int channel = int.Parse(fields[2], Inv);
                    if (fields[1] == "1") _digitizerChannels.Add(channel); else _digitizerChannels.Remove(channel);
                    return Changed();
                }
            case "DIG:CHAN:STAT?": return "#3,1," + string.Join(",", _digitizerChannels.OrderBy(c => c));
            case "INIT:DIG": _digitizing = true; _digitizeStart = DateTime.Now; return null;
            case "ABOR:DIG": _digitizing = false; return null;
            case "DIG:REC?": return string.Join(",", channels.Select(c => _digitizeStart == default(DateTime) ? "0" : Setting("DIG:TRIG:COUN", c) ?? "1"));
            case "DIG:TRIG:TIME?": return Time(_digitizeStart.AddSeconds(int.Parse(fields[0], Inv) - 1));
            case "FETCH3:DATA?": return Samples(channels[0], int.Parse(fields[1], Inv), int.Parse(fields[2], Inv), 4);
            case "FETCH:DATA?": return Samples(_scdChannel, int.Parse(fields[0], Inv), int.Parse(fields[1], Inv), 8);
            case "SYST:TIME:SCD?":
            case "SYST:TIME:SCAN?": return _scanStart == DateTime.MinValue ? "0000,0,0,0,0,0" : Time(_scanStart);
            case "STAT:OPER:ENAB": _operEnable = int.Parse(args, Inv); return null;
            case "STAT:OPER:ENAB?": return _operEnable.ToString(Inv);
            case "STAT:OPER:EVEN?": { int e = _operEvent; _operEvent = 0; return e.ToString(Inv); }
            case "STAT:OPER:COND?": return ((_running ? 16 : 0) | (_running && Setting("TRIG:SOUR", 0) == "BUS" ? 32 : 0) | (_digitizing ? 4 : 0)).ToString(Inv);
            case "INIT": _running = true; _sweeps = 0; _memory.Clear(); _scanStart = DateTime.Now; Advance(); return null;
            case "ABOR": _running = false; return null;
            // A *TRG outside a running bus-triggered scan is dropped silently, with no error
            // queued.
            case "*TRG": if (_running && Setting("TRIG:SOUR", 0) == "BUS") { Sweep(); } return null;
            case "DATA:POIN?": return _memory.Count.ToString(Inv);
            case "R?": return Read(args.Length == 0 ? _memory.Count : int.Parse(args, Inv));
        }
        if (header.EndsWith("?"))
        {
            string name = header.TrimEnd('?');
            if (!_settings.Keys.Any(k => k.StartsWith(name + "|")) && !_defaults.ContainsKey(header))
            {
                return Error(-113, "Undefined header");
            }
            return string.Join(",", (channels.Count == 0 ? new List<int> { 0 } : channels).Select(c => Setting(name, c) ?? _defaults[header]));
        }
        if (!_commands.Any(c => c.IsMatch(header)))
        {
            return Error(-113, "Undefined header");
        }
        string value = args.TrimEnd(',', ' ').Trim('"');
        value = value.ToUpperInvariant() == "ON" ? "1" : value.ToUpperInvariant() == "OFF" ? "0" : value;
        foreach (int channel in channels.Count == 0 ? new List<int> { 0 } : channels)
        {
            _settings[header + "|" + channel] = value;
            if (header == "FUNC" && value.StartsWith("TEMP:"))
            {
                _settings["TEMP:TRAN:TYPE|" + channel] = value.Substring(5);
            }
        }
        return Changed();
    }

    DateTime Calibrated(string slot)
    {
        DateTime time;
        return _calibrated.TryGetValue(slot.Length == 0 ? "DMM" : slot, out time) ? time : _calibrated["DMM"];
    }

    static string Time(DateTime time)
    {
        return time.ToString("yyyy,M,d,H,m,", Inv) + (time.Second + time.Millisecond / 1000.0).ToString("0.000", Inv);
    }

    double Value(int channel)
    {
        double value;
        _readings.TryGetValue(channel, out value);
        return value;
    }

    /// <summary>
    /// Samples first to last of a digitized record as 4-byte floats or 8-byte doubles.
    /// </summary>
    string Samples(int channel, int first, int last, int size)
    {
        var data = new List<byte>();
        for (int i = first; i <= last; i++)
        {
            data.AddRange(size == 4 ? BitConverter.GetBytes((float)(Value(channel) + i)) : BitConverter.GetBytes(Value(channel) + i));
        }
        return Block(data.ToArray());
    }

    /// <summary>
    /// The front panel as a 1 by 1 bitmap, white while the display is on.
    /// </summary>
    byte[] Screen()
    {
        byte shade = (byte)((Setting("DISP", 0) ?? "1") == "1" ? 255 : 0);
        var bitmap = new List<byte> { (byte)'B', (byte)'M' };
        foreach (int word in new[] { 58, 0, 54, 40, 1, 1 })
        {
            bitmap.AddRange(BitConverter.GetBytes(word));
        }
        bitmap.AddRange(BitConverter.GetBytes((short)1));
        bitmap.AddRange(BitConverter.GetBytes((short)24));
        bitmap.AddRange(new byte[24]);
        bitmap.AddRange(new[] { shade, shade, shade, (byte)0 });
        return bitmap.ToArray();
    }

    static string Block(byte[] data)
    {
        string length = data.Length.ToString(Inv);
        return "#" + length.Length + length + Latin1.GetString(data);
    }

    string Changed()
    {
        _operEvent |= SettingChangeBits;
        return null;
    }

    string Error(int code, string text)
    {
        if (_errors.Count < 20)
        {
            _errors.Enqueue(code.ToString(Inv) + ",\"" + text + "\"");
        }
        return null;
    }

    string Setting(string header, int channel)
    {
        string value;
        return _settings.TryGetValue(header + "|" + channel, out value) ? value : null;
    }

    bool IsOn(string header, int channel)
    {
        string value = Setting(header, channel) ?? "0";
        return value == "1" || value.ToUpperInvariant() == "ON";
    }

    double Number(string header, int channel, double fallback)
    {
        string value = Setting(header, channel);
        return value == null ? fallback : double.Parse(value, Inv);
    }

    static List<int> Channels(string list)
    {
        return Channels(ref list);
    }

    /// <summary>
    /// Takes the last channel list "(@a,b:c)" out of the arguments.
    /// </summary>
    static List<int> Channels(ref string args)
    {
        var channels = new List<int>();
        Match list = Regex.Matches(args, @"\(@([^)]*)\)").Cast<Match>().LastOrDefault();
        if (list == null)
        {
            return channels;
        }
        args = args.Remove(list.Index, list.Length).Trim();
        foreach (string item in list.Groups[1].Value.Length == 0 ? new string[0] : list.Groups[1].Value.Split(','))
        {
            string[] range = item.Split(':');
            int first = int.Parse(range[0], Inv), last = int.Parse(range[range.Length - 1], Inv);
            for (int c = first; c <= last; c++)
            {
                channels.Add(c);
            }
        }
        return channels;
    }

    /// <summary>
    /// Runs the sweeps that are due: with an immediate trigger all of a finite count at once,
    /// otherwise one per trigger timer interval; bus triggers come from *TRG.
    /// </summary>
    void Advance()
    {
        string source = Setting("TRIG:SOUR", 0) ?? "IMM";
        if (!_running || (source != "IMM" && source != "TIM"))
        {
            return;
        }
        bool infinite = (Setting("TRIG:COUN", 0) ?? "") == "INF";
        double interval = Number("TRIG:TIM", 0, 1);
        int due = source == "IMM" && !infinite ? Count() : (int)((DateTime.Now - _scanStart).TotalSeconds / Math.Max(interval, 0.001)) + 1;
        while (_running && _sweeps < due)
        {
            Sweep();
        }
    }

    int Count()
    {
        string count = Setting("TRIG:COUN", 0) ?? "1";
        return count == "INF" ? int.MaxValue : (int)double.Parse(count, Inv);
    }

    void Sweep()
    {
        double time = _sweeps * Number("TRIG:TIM", 0, 1);
        foreach (int channel in _scanList)
        {
            var reading = Reading(channel, time);
            _memory.Add(reading);
            int alarm;
            if (reading.Item5 != 0 && _alarmOf.TryGetValue(channel, out alarm))
            {
                _alarmQueue.Enqueue(string.Join(",", Format(reading).Split(',')[0], Time(_scanStart.AddSeconds(time)), channel.ToString(Inv), reading.Item5.ToString(Inv), alarm.ToString(Inv)));
            }
        }
        if (++_sweeps >= Count())
        {
            _running = false;
        }
    }

    /// <summary>
    /// One reading: value, unit, time, channel and alarm (1 below the lower limit, 2 above the
    /// upper one).
    /// </summary>
    Tuple<double, string, double, int, int> Reading(int channel, double time)
    {
        double value = Value(channel);
        string unit = Unit(Setting("FUNC", channel) ?? "VOLT");
        if (IsOn("CALC:SCAL:STAT", channel))
        {
            value = value * Number("CALC:SCAL:GAIN", channel, 1) + Number("CALC:SCAL:OFFS", channel, 0);
            unit = string.IsNullOrEmpty(Setting("CALC:SCAL:UNIT", channel)) ? unit : Setting("CALC:SCAL:UNIT", channel);
        }
        int alarm = IsOn("CALC:LIM:LOW:STAT", channel) && value < Number("CALC:LIM:LOW", channel, 0) ? 1
            : IsOn("CALC:LIM:UPP:STAT", channel) && value > Number("CALC:LIM:UPP", channel, 0) ? 2 : 0;
        return Tuple.Create(value, unit, time, channel, alarm);
    }

    /// <summary>
    /// A reading in the fields FORM:READ asks for: value[ unit], time, channel, alarm.
    /// </summary>
    string Format(Tuple<double, string, double, int, int> reading)
    {
        var fields = new List<string> { reading.Item1.ToString("+0.00000000E+00;-0.00000000E+00", Inv) + (IsOn("FORM:READ:UNIT", 0) ? " " + reading.Item2 : "") };
        if (IsOn("FORM:READ:TIME", 0)) fields.Add(reading.Item3.ToString("0.000", Inv));
        if (IsOn("FORM:READ:CHAN", 0)) fields.Add(reading.Item4.ToString(Inv));
        if (IsOn("FORM:READ:ALAR", 0)) fields.Add(reading.Item5.ToString(Inv));
        return string.Join(",", fields);
    }

    static string Unit(string function)
    {
        switch (function)
        {
            case "VOLT": case "DIOD": return "VDC";
            case "VOLT:AC": return "VAC";
            case "CURR": return "ADC";
            case "CURR:AC": return "AAC";
            case "RES": case "FRES": return "OHM";
            case "FREQ": return "HZ";
            case "PER": return "SEC";
            case "CAP": return "F";
            default: return function.StartsWith("TEMP") ? "C" : "";
        }
    }

    /// <summary>
    /// Takes up to count readings from memory as a definite-length block.
    /// </summary>
    string Read(int count)
    {
        count = Math.Min(count, _memory.Count);
        string data = string.Join(",", _memory.Take(count).Select(Format));
        _memory.RemoveRange(0, count);
        return Block(Latin1.GetBytes(data));
    }
}
