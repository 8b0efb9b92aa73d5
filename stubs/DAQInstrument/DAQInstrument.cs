// Stand-in for a data-acquisition mainframe (DAQ970A/DAQ973A, 34970A/34972A, 34980A): a small SCPI
// server on a loopback TCP port, one line per message. It plays one model with the modules it is
// given: it answers SYST:CTYP? per slot, keeps each setting it is sent and answers its query (an
// unset one with the default in DAQScpiMap.xml, whose commands are its vocabulary; anything else
// is error -113), keeps the scan list, runs a scan on INIT / *TRG with one reading per scanned
// channel taken from the values given at start, and answers DATA:POIN?, R?, *STB?, the operation
// status registers, SYST:ERR?, *CLS and *RST.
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

public class DAQInstrument : IDisposable
{
    const int SettingChangeBits = (1 << 8) | (1 << 13);
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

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
        // Settings the proxy sends as literal SCPI rather than through the data file.
        _commands.Add(new Regex(@"^(FORM:READ:(ALAR|CHAN|TIME|UNIT|TIME:TYPE)|MMEM:LOG:ENAB)$"));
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
            return Execute(line.Trim());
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
            var reader = new StreamReader(client.GetStream(), Encoding.ASCII);
            var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { NewLine = "\n", AutoFlush = true };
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
        string header = Header(line);
        string args = line.Substring(Math.Min(line.Length, header.Length)).Trim();
        List<int> channels = Channels(ref args);
        switch (header)
        {
            case "*IDN?": return "Stand-in," + _model + ",0,1.0";
            case "*OPC?": return "1";
            case "*STB?": return (((_operEvent & _operEnable) != 0 ? 128 : 0) | (_errors.Count > 0 ? 4 : 0)).ToString(Inv);
            case "*CLS": _errors.Clear(); _operEvent = 0; return null;
            case "*RST": _settings.Clear(); _scanList.Clear(); _running = false; return null;
            case "SYST:ERR?": return _errors.Count > 0 ? _errors.Dequeue() : "+0,\"No error\"";
            case "SYST:LOC": return null;
            case "SYST:CTYP?":
                {
                    string module;
                    int slot = int.Parse(args, Inv) / (Is34980 ? 1 : 100);
                    return "Stand-in," + (_modules.TryGetValue(slot, out module) ? module : "0") + ",0,1.0";
                }
            case "ACQ?": return _model.StartsWith("DAQ97") ? "VOLT" : Error(-113, "Undefined header");
            case "SYSTEM:PERSONA:MODEL:DEFAULT?":
            case "SYSTEM:PERSONA:MODEL?": return _model;
            case "MMEM:LOG:ENAB?": return "0";
            case "ROUT:SCAN": _scanList = channels; return Changed();
            case "ROUT:SCAN?": return "(@" + string.Join(",", _scanList) + ")";
            case "STAT:OPER:ENAB": _operEnable = int.Parse(args, Inv); return null;
            case "STAT:OPER:ENAB?": return _operEnable.ToString(Inv);
            case "STAT:OPER:EVEN?": { int e = _operEvent; _operEvent = 0; return e.ToString(Inv); }
            case "STAT:OPER:COND?": return ((_running ? 16 : 0) | (_running && Setting("TRIG:SOUR", 0) == "BUS" ? 32 : 0)).ToString(Inv);
            case "INIT": _running = true; _sweeps = 0; _memory.Clear(); _scanStart = DateTime.Now; Advance(); return null;
            case "ABOR": _running = false; return null;
            case "*TRG": if (_running && Setting("TRIG:SOUR", 0) == "BUS") { Sweep(); } return null;
            case "DATA:POIN?": return _memory.Count.ToString(Inv);
            case "R?": return Read(args.Length == 0 ? _memory.Count : int.Parse(args, Inv));
            case "SYST:TIME:SCAN?":
                return _scanStart == DateTime.MinValue ? "0000,0,0,0,0,0" : _scanStart.ToString("yyyy,M,d,H,m,", Inv) + (_scanStart.Second + _scanStart.Millisecond / 1000.0).ToString("0.000", Inv);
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

    /// <summary>
    /// Takes the channel list "(@a,b:c)" out of the arguments.
    /// </summary>
    static List<int> Channels(ref string args)
    {
        var channels = new List<int>();
        Match list = Regex.Match(args, @"\(@([^)]*)\)");
        if (!list.Success)
        {
            return channels;
        }
        args = args.Remove(list.Index, list.Length).Trim();
        foreach (string item in list.Groups[1].Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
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
            _memory.Add(Reading(channel, time));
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
        double value;
        _readings.TryGetValue(channel, out value);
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
        string length = data.Length.ToString(Inv);
        return "#" + length.Length + length + data;
    }
}
