/*
 * Finds a BenchVue installation directory and serves assembly loads from it through
 * AppDomain.AssemblyResolve, using one lazily created instance per process. OnStartup starts from
 * the constructor defaults, applies a JSON file beside the entry assembly and then the
 * command-line arguments, and finds the install root. It looks first at the running service
 * process, then tries the configured resolve type, which can fall back through
 * AssemblyResolveFallbackOrder. It can then check the version of the BenchVue shell or service and
 * launch it, and it indexes every .exe and .dll under the search paths into AssemblyInfos. Only
 * after that index exists and IsInitialized is set does the attached handler answer requests,
 * returning the first entry in search-path order that passes the name, BenchVue-version, culture,
 * public-key and architecture checks. Fatal startup problems show a message box and kill the
 * current process instead of throwing to the caller.
 */
namespace Keysight.BenchVue.Common.Locator
{
  using System;
  using System.ComponentModel;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Reflection;
  using System.Windows;
  using System.IO;
  using System.Web.Script.Serialization;
  using System.Management;
  using System.Linq;
  using System.Threading;
  using System.Windows.Forms;
  using MessageBox = System.Windows.MessageBox;

  public class BenchVueLocator
  {
    /// <summary>
    /// Protected, so Instance is the only public way in. It sets the defaults that ReadConfigFile
    /// and then ParseCommandLineArguments may overwrite, so the later source wins for any setting
    /// both provide.
    /// </summary>
    protected BenchVueLocator()
    {
      // Sets the match policy first: by default the BenchVue version folder, culture and public
      // key are checked, but the assembly version is not.
      ConstructAssemblyResolverManager();
      this.BenchVueVersion = "2017";
      this.BenchVuePlatformVersion = "2017";
      this.AssemblyResolveType = AssemblyResolveType.EnvironmentVariable;
      this.RequiresBenchVueRunning = true;
      this.RequiresBenchVueServiceRunning = true;
      this.BenchVueDirectoryEnvVar = "BenchVueInstallDir";
      this.MaximumSearchFolders = 1000;
      this.LocalAssemblyDirectories = new List<string>();
      this.IncludeCommon = true;
      this.ConfigFilename = "Keysight.BenchVue.Common.Locator.config.json";
      // Relative by default; the Directory resolve type joins it to the entry exe folder, which
      // names the folder two levels above the exe.
      this.BenchVueDirectory = @"..\..\";
      this.AllowFallbackResolveType = true;
      // With this order a failed EnvironmentVariable falls back to Directory, Directory to Auto
      // and Auto to UserPrompt. UserPrompt is last and has no successor, so
      // FallbackOnAssemblyResolve leaves it in place.
      this.AssemblyResolveFallbackOrder = new AssemblyResolveType[]{ AssemblyResolveType.EnvironmentVariable, AssemblyResolveType.Directory, AssemblyResolveType.Auto, AssemblyResolveType.UserPrompt};

      // GetEntryAssembly returns null when the process was started from unmanaged code, and
      // LogFilename then stays null.
      if (Assembly.GetEntryAssembly() != null)
      {
        string logFilename = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location) + ".Locator.log";
        // For an entry exe named App.exe this gives
        // <LocalApplicationData>\Keysight\BenchVue\Logs\App.Locator.log.
        LogFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Keysight\BenchVue\Logs", logFilename);
      }
    }

    /// <summary>
    /// Double-checked locking. The unlocked null test avoids taking syncRoot on every read, the
    /// second test inside the lock stops two threads from both constructing, and the volatile field
    /// makes the finished instance visible to other threads.
    /// </summary>
    public static BenchVueLocator Instance
    {
      get
      {
        if (instance == null)
        {
          lock (syncRoot)
          {
            if (instance == null)
            {
              instance = new BenchVueLocator();
            }
          }
        }

        return instance;
      }
    }

    /// <summary>
    /// ReadConfigFile resolves this name against the entry assembly's folder. OnStartup reads the
    /// file before parsing the command line, so setting this on the command line does not change
    /// which file that call reads.
    /// </summary>
    public string ConfigFilename { get; set; }

    public string BenchVueVersion { get; set; }

    /// <summary>
    /// Either a single minimum version or a "min-max" range; CheckExeVersion compares the installed
    /// exe's file version against it.
    /// </summary>
    public string BenchVuePlatformVersion { get; set; }

    /// <summary>
    /// When true, the shell exe is used for the version check and the launch; when false, the
    /// service exe is used.
    /// </summary>
    public bool RequiresBenchVueRunning { get; set; }

    public bool RequiresBenchVueServiceRunning { get; set; }

    public string BenchVueDirectory { get; set; }

    /// <summary>
    /// FallbackOnAssemblyResolve rewrites this inside DetermineBenchVueInstallDir. After startup it
    /// holds the resolve type that succeeded or was tried last, not necessarily the one configured.
    /// </summary>
    public AssemblyResolveType AssemblyResolveType { get; set; }

    public AssemblyResolveType[] AssemblyResolveFallbackOrder { get; set; }

    /// <summary>
    /// Entries are relative to the entry exe folder. InitializeAssemblyResolver drops those whose
    /// folder does not exist and searches the rest ahead of all other folders.
    /// </summary>
    public List<string> LocalAssemblyDirectories { get; set; }

    /// <summary>
    /// Each Include flag adds the matching subfolder (Common, Internal or Platform) of the install
    /// root to the search paths.
    /// </summary>
    public bool IncludeCommon { get; set; }

    public bool IncludeInternal { get; set; }

    /// <summary>
    /// Also sets IgnoredFolders, so that the Platform shell, service and video subtrees are not
    /// indexed.
    /// </summary>
    public bool IncludePlatform { get; set; }
    
    /// <summary>
    /// Set to false at the start of InitializeAssemblyResolver and to true once AssemblyInfos is
    /// built; the resolve handler does nothing while it is false.
    /// </summary>
    public bool IsInitialized { get; private set; }

    public bool AllowFallbackResolveType { get; set; }

    /// <summary>
    /// Log drops every message while this is false, including messages written before the config
    /// file or command line turn it on.
    /// </summary>
    public bool IsLogEnabled { get; set; }

    public string LogFilename { get; set; }

    public string BenchVueDirectoryEnvVar { get; set; }

    /// <summary>
    /// Install root chosen by DetermineBenchVueInstallDir; it is null until then, and OnStartup
    /// aborts if it is still empty afterwards.
    /// </summary>
    protected string BenchVueDirectoryFullPath { get; set; }

    /// <summary>
    /// Limit for the Auto search. The count grows by the number of direct subfolders at each level
    /// of the upward walk, and the walk stops once the count exceeds this value.
    /// </summary>
    public int MaximumSearchFolders { get; set; }

    /// <summary>
    /// Cleared only when the UserPrompt step throws. Once it is false, DetermineBenchVueInstallDir
    /// leaves its loop and the resolve handler returns null for every request.
    /// </summary>
    protected bool IsResolveTypeValid = true;

    /// <summary>
    /// Called when the first assembly is about to be loaded.  OnStartup will deteremine what BenchVue
    /// directory is being used and sets the paths that the resolver will work off of.  
    /// </summary>
    /// <param name="commandLineArgs">
    /// This basically looks through command lines:
    /// 1. if the legacy style "LocatorAssemblyResolveType" happens to be found in the arguments, it then extracts that value.
    /// 2. if the legacy style "LocatorBenchVueDirectory" happens to be found in the arguments, it then extracts that value.
    /// 3. if the newer style format "-KeyworkHere Value" happens to be found in the args, then it will attempt to extract what it finds. 
    /// i.e. Something like: Keysight.BenchVue.Controls.TestApp.exe -AssemblyResolveType UserPrompt  -RequiresBenchVueRunning true
    /// By convention currently
    ///  a) There is a hyphen in front of every Keyword
    ///  b) the value immediately to the right the first legitimate keyword, is assumed to be the associated value.
    /// </param>
    public void OnStartup(string[] commandLineArgs = null)
    {
      // Every failure below is fatal: the catch shows the message and kills the process rather
      // than rethrowing.
      try
      {
        // Inside a WPF designer nothing is configured or attached, so design-time loads use the
        // runtime's normal probing.
        if (this.IsInDesignMode) return;

        // The log file path is handed to LightLog before the first message is written.
        LightLog.Filename = this.LogFilename;
        this.Log("-------------- Locator OnStartup -----------------");
        // The config file is read first and the command line second, so a command-line value
        // overrides the same setting from the file.
        ReadConfigFile();
        ParseCommandLineArguments(commandLineArgs);

        this.Log("BenchVueVersion: " + this.BenchVueVersion);
        this.Log("BenchVuePlatformVersion: " + this.BenchVuePlatformVersion);

        this.Log("AssemblyResolveType: " + this.AssemblyResolveType);

        if (this.AssemblyResolveType == AssemblyResolveType.Directory)
          this.Log("BenchVueDirectory: " + this.BenchVueDirectory);

        if (this.AssemblyResolveType == AssemblyResolveType.EnvironmentVariable)
          this.Log("BenchVueDirectoryEnvVar: " + this.BenchVueDirectoryEnvVar);

        // Must run before CheckBenchVueIsInstalledAndRunning and InitializeAssemblyResolver,
        // because both build paths from BenchVueDirectoryFullPath.
        DetermineBenchVueInstallDir();

        this.Log("Determined BenchVue Directory: " + BenchVueDirectoryFullPath);

        if (string.IsNullOrEmpty(BenchVueDirectoryFullPath))
        {
          throw new Exception("Unable to determine BenchVueDirectoryFullPath");
        }

        // Starts as null, so an empty list leaves it null and the log line is skipped; otherwise
        // the trailing space is trimmed before logging.
        string localAssemblyDirectoryListString = null;
        foreach (string localAssemblyDirectory in LocalAssemblyDirectories)
        {
          localAssemblyDirectoryListString += (localAssemblyDirectory + " ");
        }

        if (!string.IsNullOrEmpty(localAssemblyDirectoryListString))
          this.Log("LocalAssemblyDirectories: " + localAssemblyDirectoryListString.Trim());

        this.Log("RequiresBenchVueRunning: " + RequiresBenchVueRunning);
        this.Log("RequiresBenchVueServiceRunning: " + RequiresBenchVueServiceRunning);

        // Skipped when neither the shell nor the service is required, so no version check or
        // launch happens in that case.
        if (RequiresBenchVueRunning || RequiresBenchVueServiceRunning)
          CheckBenchVueIsInstalledAndRunning();

        InitializeAssemblyResolver();

        this.Log("Initialized. Assemblies found and cached info " + AssemblyInfos.Count);

        // Attached last so that no request is answered before AssemblyInfos exists. Each call to
        // OnStartup adds another subscription.
        AttachAssemblyResolver();
      }
      catch(Exception ex)
      {
        string exceptionMessage = "[Locator] There was a problem starting the application: " + "\n\n" + ex.Message;
        this.Log(exceptionMessage);
        MessageBox.Show(exceptionMessage);
        ShutdownProcess();
      }

      this.Log("Successfully attached.");
    }

    /// <summary>
    /// Startup for tests. It does no install-directory lookup, process check or process kill. It
    /// indexes this library's own folder, or AssemblySearchPaths if already set, and then attaches
    /// the handler.
    /// </summary>
    public void StartupForUnitTest()
    {
      UnitTest = true;

      ReadConfigFile();

      // Set after ReadConfigFile, so a config value cannot turn it back on.
      RequiresBenchVueRunning = false;

      // Uses the executing assembly because GetEntryAssembly can be null under some hosts.
      string myEntryAssemblyDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
      if (AssemblySearchPaths == null)
      {
        AssemblySearchPaths = new string[] { myEntryAssemblyDirectory };
      }

      WalkAssemblyFolders();

      IsInitialized = true;

      AttachAssemblyResolver();
    }

    /// <summary>
    /// Two formats are accepted: legacy keyword=value tokens and -Keyword value pairs. Both passes
    /// run, and the -Keyword pass comes second, so it wins for AssemblyResolveType and
    /// BenchVueDirectory when both formats set them.
    /// </summary>
    protected void ParseCommandLineArguments(string[] commandLineArgs = null)
    {
      if (commandLineArgs != null && commandLineArgs.Length > 0)
      {
        string commandLineListString = null;
        foreach(string commandLine in commandLineArgs)
        {
          // Braces are doubled because Log passes its message through String.Format. A lone brace
          // would raise a FormatException that Log swallows, and the line would be lost.
          commandLineListString += " " + commandLine.Replace("{", "{{").Replace("}", "}}");
        }

        this.Log("Parsing commandline arguments: " + commandLineListString);

        foreach(string arg in commandLineArgs)
        {
          try
          {
            // Example: LocatorAssemblyResolveType=Directory sets the resolve type. A token with a
            // second '=' splits into three parts and is ignored.
            if(arg.Contains("="))
            {
              string[] keywordValueArray = arg.Split('=');
              if(keywordValueArray.Length == 2)
              {
                string keyword = keywordValueArray[0];
                string value = keywordValueArray[1];
                // The keyword is compared case-insensitively, but Enum.Parse without ignoreCase
                // needs the value's exact casing. A bad value is caught below and logged, and only
                // that argument is skipped.
                if (keyword.ToLowerInvariant() == "LocatorAssemblyResolveType".ToLowerInvariant())
                {
                  AssemblyResolveType = (AssemblyResolveType)Enum.Parse(typeof(AssemblyResolveType), value);
                }
                else if (keyword.ToLowerInvariant() == "LocatorBenchVueDirectory".ToLowerInvariant())
                {
                  BenchVueDirectory = value;
                }
              }
            }
          }
          catch (Exception ex)
          {
            Log("Exception parsing legacy commandline arg: " + arg + " " + ex.Message);
          }
          
        }

        //handle new-style command line args
        try
        {
          // Keys in the map are lower-cased, so every lookup lowers the property name as well.
          // AssemblyResolveType is parsed last, so an invalid value there is logged without losing
          // the settings applied before it.
          Dictionary<string, string> commandLineDictionary = GetCommandLineArgMap(commandLineArgs);
          if (commandLineDictionary.ContainsKey("BenchVueVersion".ToLowerInvariant()))
          {
            BenchVueVersion = commandLineDictionary["BenchVueVersion".ToLowerInvariant()];
          }
          if (commandLineDictionary.ContainsKey("IncludeCommon".ToLowerInvariant()))
          {
            // Values go through ToBoolean, so anything other than true, t or 1 (in any case) reads
            // as false.
            IncludeCommon = ToBoolean(commandLineDictionary["IncludeCommon".ToLowerInvariant()]);
          }
          if (commandLineDictionary.ContainsKey("IncludePlatform".ToLowerInvariant()))
          {
            IncludePlatform = ToBoolean(commandLineDictionary["IncludePlatform".ToLowerInvariant()]);
          }
          if (commandLineDictionary.ContainsKey("RequiresBenchVueRunning".ToLowerInvariant()))
          {
            RequiresBenchVueRunning = ToBoolean(commandLineDictionary["RequiresBenchVueRunning".ToLowerInvariant()]);
          }
          if (commandLineDictionary.ContainsKey("RequiresBenchVueServiceRunning".ToLowerInvariant()))
          {
            RequiresBenchVueServiceRunning = ToBoolean(commandLineDictionary["RequiresBenchVueServiceRunning".ToLowerInvariant()]);
          }
          if (commandLineDictionary.ContainsKey("AllowFallbackResolveType".ToLowerInvariant()))
          {
            AllowFallbackResolveType = ToBoolean(commandLineDictionary["AllowFallbackResolveType".ToLowerInvariant()]);
          }
          if (commandLineDictionary.ContainsKey("BenchVueDirectory".ToLowerInvariant()))
          {
              BenchVueDirectory = commandLineDictionary["BenchVueDirectory".ToLowerInvariant()];
          }
          if (commandLineDictionary.ContainsKey("ConfigFilename".ToLowerInvariant()))
          {
            ConfigFilename = commandLineDictionary["ConfigFilename".ToLowerInvariant()];
          }
          if (commandLineDictionary.ContainsKey("LocatorLogEnabled".ToLowerInvariant()))
          {
            IsLogEnabled = ToBoolean(commandLineDictionary["LocatorLogEnabled".ToLowerInvariant()]);
          }
          
          if (commandLineDictionary.ContainsKey("BenchVueDirectoryEnvVar".ToLowerInvariant()))
          {
            BenchVueDirectoryEnvVar = commandLineDictionary["BenchVueDirectoryEnvVar".ToLowerInvariant()];
          }
          
          if (commandLineDictionary.ContainsKey("LocalAssemblyDirectories".ToLowerInvariant()))
          {
            string localAssemblyDirectories = commandLineDictionary["LocalAssemblyDirectories".ToLowerInvariant()];
            // The whole value becomes a single entry, and it is appended to any directories from
            // the config file instead of replacing them.
            AddLocalAssemblyDirectory(localAssemblyDirectories);
          }
          if (commandLineDictionary.ContainsKey("AssemblyResolveType".ToLowerInvariant()))
          {
            string assemblyResolveType = commandLineDictionary["AssemblyResolveType".ToLowerInvariant()];
            AssemblyResolveType = (AssemblyResolveType)Enum.Parse(typeof(AssemblyResolveType), assemblyResolveType);
          }
        }
        catch (Exception ex)
        {
          Log("Exception parsing commandline: " + ex.Message);
        }
      }
    }

    /// <summary>
    /// Scans for -Keyword tokens and pairs each one with the argument that follows it. Example:
    /// -AssemblyResolveType UserPrompt -IncludeCommon false gives assemblyresolvetype=UserPrompt
    /// and includecommon=false. A keyword with no value (last argument, or followed by another
    /// hyphen token) is left out, a repeated keyword keeps its last value, and values keep their
    /// case.
    /// </summary>
    protected static Dictionary<string, string> GetCommandLineArgMap(string[] args)
    {
      Dictionary<string, string> htDictionary = new Dictionary<string, string>();
      string sKeyword = null;
      string sValue = null;

      for (int i = 0; i < args.Length; i++)
      {
        string sTrimmedStr = args[i].Trim();

        // A token that starts with a brace, either bare or after a quote, is never read as a
        // keyword.
        if (sTrimmedStr.StartsWith("{")) continue;
        if (sTrimmedStr.StartsWith("\"") && sTrimmedStr.Length > 1 && sTrimmedStr[1] == '{') continue;

        if (sTrimmedStr.StartsWith("-"))
        {
          sKeyword = sTrimmedStr.TrimStart('-').ToLowerInvariant();
          sValue = null;

          sValue = GetValueFromNextArgument(args, i);
          if (!string.IsNullOrEmpty(sValue))
          {
              if (!htDictionary.ContainsKey(sKeyword))
              {
                  htDictionary.Add(sKeyword, sValue);
              }
              else
              {
                  htDictionary[sKeyword] = sValue;
              }
          }
        }
      }

      return htDictionary;
    }

    /// <summary>
    /// Unlike GetCommandLineArgMap, this matches the key case-sensitively after stripping leading
    /// hyphens. It converts the first occurrence that has a value using the type's TypeDescriptor
    /// converter, and returns default(T) when there is none. Example: key IncludeCommon with
    /// arguments -IncludeCommon true returns true for T = bool.
    /// </summary>
    protected static T GetKeywordValue<T>(string key, string[] args)
    {
      string sKeyword;

      for (int i = 0; i < args.Length; i++)
      {
        string sTrimmedStr = args[i].Trim();

        if (sTrimmedStr.StartsWith("{")) continue;
        if (sTrimmedStr.StartsWith("\"") && sTrimmedStr.Length > 1 && sTrimmedStr[1] == '{') continue;

        if (sTrimmedStr.StartsWith("-"))
        {
          sKeyword = sTrimmedStr.TrimStart('-');

          if (sKeyword == key)
          {
            string sValue = null;
            sValue = GetValueFromNextArgument(args, i);
            if (!string.IsNullOrEmpty(sValue))
              return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(sValue);
          }
        }
      }
      return default(T);
    }

    /// <summary>
    /// Returns the next argument untrimmed unless, once trimmed, it starts with a hyphen. So
    /// -Offset -5 yields null, and null is also returned at the end of the array.
    /// </summary>
    protected static string GetValueFromNextArgument(string[] args, int currentIndex)
    {
      string value = null;
      int iNextArgumentIndex = currentIndex + 1;

      if (iNextArgumentIndex < args.Length)
      {
        string sNextArg = args[iNextArgumentIndex];
        if (!sNextArg.Trim().StartsWith("-"))
        {
          value = sNextArg;
        }
      }

      return value;
    }

    /// <summary>
    /// Falls back to the executing assembly when there is no entry assembly, and a missing file is
    /// only logged. Any exception (bad JSON, a cast failure, an unknown enum name) is logged and
    /// ends the read: keys checked earlier stay applied, and keys checked later keep their previous
    /// values.
    /// </summary>
    protected void ReadConfigFile()
    {
      Assembly entryAssembly = Assembly.GetEntryAssembly();
      if (entryAssembly == null) entryAssembly = Assembly.GetExecutingAssembly();

      string appDirectory = Path.GetDirectoryName(entryAssembly.Location);
      string configFilename = Path.Combine(appDirectory, ConfigFilename);

      if (File.Exists(configFilename))
      {
        this.Log("Reading config file: " + configFilename);
        try
        {
          string configText = File.ReadAllText(configFilename);
          JavaScriptSerializer serializer = new JavaScriptSerializer();
          var jsonObject = (Dictionary<string, object>)serializer.DeserializeObject(configText);

          // A file without a Header, or with a Header but no Type, counts as a locator config. A
          // Type with any other value, compared case-insensitively, makes the whole file be
          // ignored.
          bool isLocatorConfigFile = true;
          if(jsonObject.ContainsKey("Header"))
          {
            var header = (Dictionary<string, object>)jsonObject["Header"];
            if(header.ContainsKey("Type"))
            {
              isLocatorConfigFile = ((string)header["Type"]).ToLowerInvariant() == "Keysight.BenchVue.Common.Locator.config".ToLowerInvariant();
            }
            if(header.ContainsKey("Version"))
            {
              Version version = new Version((string)header["Version"]);
            }
          }

          if (isLocatorConfigFile)
          {
            // determine objects by name
            if (jsonObject.ContainsKey("BenchVueVersion"))
            {
              BenchVueVersion = (string)jsonObject["BenchVueVersion"];
            }
            // Booleans are cast to string before ToBoolean, so they must be written as JSON
            // strings such as "true". A bare JSON true deserializes to a bool and fails the cast.
            if (jsonObject.ContainsKey("IncludeCommon"))
            {
              IncludeCommon = ToBoolean((string)jsonObject["IncludeCommon"]);
            }
            if (jsonObject.ContainsKey("IncludeInternal"))
            {
              IncludeInternal = ToBoolean((string)jsonObject["IncludeInternal"]);
            }
            if (jsonObject.ContainsKey("IncludePlatform"))
            {
              IncludePlatform = ToBoolean((string)jsonObject["IncludePlatform"]);
            }
            if (jsonObject.ContainsKey("RequiresBenchVueRunning"))
            {
              RequiresBenchVueRunning = ToBoolean((string)jsonObject["RequiresBenchVueRunning"]);
            }
            if (jsonObject.ContainsKey("RequiresBenchVueServiceRunning"))
            {
              RequiresBenchVueServiceRunning = ToBoolean((string)jsonObject["RequiresBenchVueServiceRunning"]);
            }
            if (jsonObject.ContainsKey("AllowFallbackResolveType"))
            {
              AllowFallbackResolveType = ToBoolean((string)jsonObject["AllowFallbackResolveType"]);
            }
            if (jsonObject.ContainsKey("BenchVueDirectory"))
            {
              BenchVueDirectory = (string)jsonObject["BenchVueDirectory"];
            }
            if (jsonObject.ContainsKey("ConfigFilename"))
            {
              ConfigFilename = (string)jsonObject["ConfigFilename"];
            }
            if (jsonObject.ContainsKey("IsLogEnabled"))
            {
              IsLogEnabled = ToBoolean((string)jsonObject["IsLogEnabled"]);
            }
            if (jsonObject.ContainsKey("BenchVueDirectoryEnvVar"))
            {
              BenchVueDirectoryEnvVar = (string)jsonObject["BenchVueDirectoryEnvVar"];
            }
            if (jsonObject.ContainsKey("AssemblyResolveType"))
            {
              string sAssemblyResolveType = (string)jsonObject["AssemblyResolveType"];
              AssemblyResolveType = (AssemblyResolveType)Enum.Parse(typeof(AssemblyResolveType), sAssemblyResolveType);
            }

            // Replaces the default order entirely. Each element must be a string naming an
            // AssemblyResolveType with exact casing.
            if (jsonObject.ContainsKey("AssemblyResolveFallbackOrder"))
            {
              object[] fallbackOrder = (object[])jsonObject["AssemblyResolveFallbackOrder"];
              List<AssemblyResolveType> fallbackOrderList = new List<AssemblyResolveType>();
              foreach ( string item in fallbackOrder)
              {
                AssemblyResolveType resolveType = (AssemblyResolveType)Enum.Parse(typeof(AssemblyResolveType), item);
                fallbackOrderList.Add(resolveType);
              }
              this.AssemblyResolveFallbackOrder = fallbackOrderList.ToArray();
            }

            // determine objects by array reference list.
            if (jsonObject.ContainsKey("LocalAssemblyDirectories"))
            {
              object[] localDirectoryArray = (object[])jsonObject["LocalAssemblyDirectories"];
              // Unlike the command line, the config list replaces any directories already present.
              ClearLocalAssemblyDirectories();

              foreach (string localDirectory in localDirectoryArray)
              {
                AddLocalAssemblyDirectory(localDirectory);
              }
            }
          }
        }
        catch (Exception e)
        {
          Log("Exception reading Locator config file: " + e.Message);
        }
      }
      else
      {
        Log("Config file not found: " + configFilename);
      }
    }

    /// <summary>
    /// Case-insensitive. Only true, t and 1 give true; every other string, including an empty one,
    /// gives false, and null throws.
    /// </summary>
    protected bool ToBoolean(string value)
    {
      switch (value.ToLower())
      {
        case "true":
          return true;
        case "t":
          return true;
        case "1":
          return true;
        case "0":
          return false;
        case "false":
          return false;
        case "f":
          return false;
        default:
          return false;
      }
    }

    /// <summary>
    /// Builds AssemblySearchPaths in priority order, which matters because ResolveAssembly returns
    /// the first hit. The order is: existing local directories, then each immediate subfolder of
    /// the entry assembly's folder, then the selected Common, Internal and Platform folders of the
    /// install root. The entry folder itself is not added. InitAssemblyResolverManager then indexes
    /// these paths.
    /// </summary>
    protected void InitializeAssemblyResolver()
    {
      IsInitialized = false;

      // Ensure the local assembly directories actually exist before adding them.
      List<string> validLocalAssemblyDirectories = new List<string>();
      foreach (string localDirectory in LocalAssemblyDirectories)
      {
        // A relative entry is joined to the entry exe folder; Path.Combine returns a rooted entry
        // unchanged.
        string fullPath = Path.Combine(EntryExeDirectory, localDirectory);
        if (Directory.Exists(fullPath))
        {
          validLocalAssemblyDirectories.Add(fullPath);
        }
      }

      List<string> assemblySearchPathList = new List<string>();

      // always resolve local directories before BenchVue folders.
      assemblySearchPathList.AddRange(validLocalAssemblyDirectories);

      Assembly myAssembly = Assembly.GetEntryAssembly();
      if (myAssembly == null) myAssembly = Assembly.GetExecutingAssembly();

      // Add all the top folders if they don't collide, that will help us 'fill in' anywhere else referenced missing assemblies.
      string[] allFolders = System.IO.Directory.GetDirectories(Path.GetDirectoryName(myAssembly.Location), "*.*", SearchOption.TopDirectoryOnly);

      foreach (string thisFolder in allFolders)
      {
        assemblySearchPathList.Add(thisFolder);
      }

      if (IncludeCommon)
        assemblySearchPathList.Add(Path.Combine(this.BenchVueDirectoryFullPath, "Common"));

      if (IncludeInternal)
        assemblySearchPathList.Add(Path.Combine(this.BenchVueDirectoryFullPath, "Internal"));

      if (IncludePlatform)
      {
        assemblySearchPathList.Add(Path.Combine(this.BenchVueDirectoryFullPath, "Platform"));

        // DoWalkAssemblyFolderRecursive matches these as case-insensitive path suffixes and skips
        // the whole subtree below a match.
        IgnoredFolders = new string[]
        {
          Path.Combine("Platform", "BenchVue"),
          Path.Combine("Platform", "Service"),
          Path.Combine("Platform", "Video")
        };
      }

      this.AssemblySearchPaths = assemblySearchPathList.ToArray();
      InitAssemblyResolverManager();

      this.IsInitialized = true;
    }

    public string EntryExeDirectory
    {
      get
      {
        // Throws NullReferenceException when GetEntryAssembly returns null.
        return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
      }
    }

    /// <summary>
    /// Checks the installed exe's version. If a required process is not running, it launches the
    /// shell exe (when the shell is required) or else the service exe, then polls for up to 30
    /// seconds. A process seen running and then gone counts as a failed start and kills this
    /// process; running out of time only ends the wait.
    /// </summary>
    protected void CheckBenchVueIsInstalledAndRunning()
    {
      bool isBenchVueRunning = false;
      bool isBenchVueServiceRunning = false;
      // The shell exe is chosen whenever RequiresBenchVueRunning is true, even if the service is
      // also required.
      string benchVueShellOrServiceExePath = GetBenchVueOrServiceExePath(this.BenchVueDirectoryFullPath, RequiresBenchVueRunning);

      // Get the version of the running installation (use the exe or folder path)
      if (File.Exists(benchVueShellOrServiceExePath))
      {
        // Errors from the version check are logged and ignored, but a version outside the allowed
        // range still kills the process inside CheckExeVersion.
        try
        {
          CheckExeVersion(benchVueShellOrServiceExePath);
        }
        catch (Exception)
        {
          Log("Error checking the exe version.");
        }
      }
      
      if (RequiresBenchVueRunning)
        isBenchVueRunning = BenchVueLocatorHelper.IsBenchVueShellProcessRunning();

      if (RequiresBenchVueServiceRunning)
        isBenchVueServiceRunning = BenchVueLocatorHelper.IsBenchVueServiceProcessRunning();

      bool benchVueExeFileExists = false;
      bool launchBenchVue = false;

      if ((RequiresBenchVueRunning && !isBenchVueRunning) || (RequiresBenchVueServiceRunning && !isBenchVueServiceRunning))
      {
        benchVueShellOrServiceExePath = GetBenchVueOrServiceExePath(this.BenchVueDirectoryFullPath, RequiresBenchVueRunning);
        if (File.Exists(benchVueShellOrServiceExePath))
        {
          benchVueExeFileExists = true;
          launchBenchVue = true;
        }

        if (!benchVueExeFileExists)
        {
          this.Log("BenchVue path does not exist: " + benchVueShellOrServiceExePath);
          MessageBox.Show(Resources.Strings.Strings.NotInstalled);
          // This kills the process, so the launch below runs only when the exe exists.
          ShutdownProcess();
        }

        if (launchBenchVue)
        {
          this.Log("Launching BenchVue: " + benchVueShellOrServiceExePath);
          // Dispose only releases this Process handle; the launched program keeps running.
          Process.Start(new ProcessStartInfo(benchVueShellOrServiceExePath) { WorkingDirectory = Path.GetDirectoryName(benchVueShellOrServiceExePath) })?.Dispose();

          TimeSpan maxTimeSpan = TimeSpan.FromSeconds(30);
          TimeSpan oneSecondSpan = TimeSpan.FromSeconds(1);
          TimeSpan totalTimeSpan = TimeSpan.FromSeconds(0);
          DateTime startTime = DateTime.Now;

          bool bServiceResult = false;
          bool bServiceSuccess = false;

          bool bShellResult = false;
          bool bShellSuccess = false;

          bool benchVueStartFailed = false;
          // totalTimeSpan is measured from startTime, so the 30 seconds include time spent in the
          // checks as well as the one-second sleeps.
          while (totalTimeSpan < maxTimeSpan)
          {
            try
            {

              if (RequiresBenchVueServiceRunning)
              {
                bServiceResult = BenchVueLocatorHelper.IsBenchVueServiceProcessRunning();
                if (bServiceSuccess && !bServiceResult)
                {
                  //result went from true to false
                  benchVueStartFailed = true;
                  break;
                }

                bServiceSuccess = bServiceResult;
              }

              if (RequiresBenchVueRunning)
              {
                bShellResult = BenchVueLocatorHelper.IsBenchVueShellProcessRunning();
                if (bShellSuccess && !bShellResult)
                {
                  //result went from true to false
                  benchVueStartFailed = true;
                  break;
                }

                bShellSuccess = bShellResult;
              }

              // If all the ones we require started, we're done
              if ((RequiresBenchVueRunning && bShellSuccess && RequiresBenchVueServiceRunning && bServiceSuccess)
                || (RequiresBenchVueRunning && bShellSuccess && !RequiresBenchVueServiceRunning)
                || (!RequiresBenchVueRunning && RequiresBenchVueServiceRunning && bServiceSuccess))
              {
                break;
              }
              
            }
            catch (Exception)
            {
              // Exceptions are expected as BenchVue starts up
            }

            totalTimeSpan = DateTime.Now - startTime;
            Thread.Sleep(oneSecondSpan);
          }

          if (benchVueStartFailed)
          {
            MessageBox.Show(Resources.Strings.Strings.UnableToStartBenchVue);
            ShutdownProcess();
          }
        }
      }
    }

    protected void CheckExeVersion(string exePath)
    {
      if (!string.IsNullOrEmpty(this.BenchVuePlatformVersion))
      {
        string minVersionString = null;
        string maxVersionString = null;
        
        if(this.BenchVuePlatformVersion.Contains("-"))
        {
          string[] versionStrings = this.BenchVuePlatformVersion.Split('-');
          if(versionStrings.Length == 2)
          {
            minVersionString = versionStrings[0];
            maxVersionString = versionStrings[1];
          }
          else
          {
            throw new Exception("Unexpected version string: " + this.BenchVuePlatformVersion);
          }
        }
        else
        {
            minVersionString = this.BenchVuePlatformVersion;
        }

        if (!File.Exists(exePath))
        {
          throw new Exception("File not found when checking version: " + exePath);
        }

        // Reads the exe's Win32 file version resource, not its .NET assembly version.
        Version myVersion = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(exePath).FileVersion);
        Version minVersion = null;
        Version maxVersion = null;
        if (!string.IsNullOrEmpty(minVersionString)) minVersion = new Version(minVersionString);
        if (!string.IsNullOrEmpty(maxVersionString)) maxVersion = new Version(maxVersionString);

        if (myVersion != null)
        {
          if (minVersion != null)
          {
            if (myVersion < minVersion)
            {
              string messageText = string.Format(Resources.Strings.Strings.BenchVueMinRequired, minVersionString);
              this.Log(messageText);
              MessageBox.Show(messageText, Resources.Strings.Strings.BenchVueMinRequiredCaption);

              ShutdownProcess();
            }
          }

          if(maxVersion != null)
          {
            if(myVersion > maxVersion)
            {
              string messageText = string.Format(Resources.Strings.Strings.BenchVueRequired);
              this.Log(messageText);
              MessageBox.Show(messageText, Resources.Strings.Strings.BenchVueRequiredCaption);
              ShutdownProcess();
            }
          }
        }
      }
    }

    /// <summary>
    /// Kill ends the process at once without running shutdown code, so nothing after the call in
    /// the caller executes.
    /// </summary>
    protected void ShutdownProcess()
    {
      Process.GetCurrentProcess().Kill();
    }

    /// <summary>
    /// Both exes sit two folders below the install root, which is why callers step up with ..\..\
    /// from an exe's folder.
    /// </summary>
    protected string GetBenchVueOrServiceExePath(string benchVueInstallDir, bool shell)
    {
      string exePath = null;

      if (shell == true)
        exePath = Path.Combine(benchVueInstallDir, @"Platform\BenchVue\Keysight BenchVue.exe");
      else
        exePath = Path.Combine(benchVueInstallDir, @"Platform\Service\Keysight BenchVue Service.exe");

      return exePath;
    }

    /// <summary>
    /// A running service process is used first; the resolve-type loop runs only when the service is
    /// not running or an exception occurs. If the service is running but its inferred folder is
    /// missing, doManual stays false and BenchVueDirectoryFullPath stays unset.
    /// </summary>
    protected void DetermineBenchVueInstallDir()
    {
      bool doManual = false;
      try
      {
        // step 1: Check to see if the service is running, and use its path.
        if (!BenchVueLocatorHelper.IsBenchVueServiceProcessRunning())
        {
          Log("Unable to find Keysight BenchVue Service process running.  Will search for BenchVue directory.");
          doManual = true;
        }
        else
        {
          Log("Found Keysight BenchVue Service process running.  Using running service process BenchVue directory for assembly resolution. ");

          Process serviceProcess = BenchVueLocatorHelper.GetBenchVueServiceProcess();
          // Tries MainModule first and falls back to a WMI lookup by process id.
          string benchVueServiceFilename = GetProcessExecutablePath(serviceProcess);
          if(string.IsNullOrEmpty(benchVueServiceFilename))
          {
            this.Log("Error: Keysight BenchVue Service process filename is empty.");
          }
          Log("Keysight BenchVue Service process filename: " + benchVueServiceFilename);

          // The service exe lives in <root>\Platform\Service, so going two levels up reaches the
          // install root.
          string inferredBenchVueDirectory = Path.Combine(Path.GetDirectoryName(benchVueServiceFilename), @"..\..\");
          if (Directory.Exists(inferredBenchVueDirectory))
          {
            BenchVueDirectoryFullPath = inferredBenchVueDirectory;
          }
          else
          {
            Log("Unable to find BenchVue directory based on running BenchVue process: " + inferredBenchVueDirectory);
          }
        }
      }
      catch(Exception ex)
      {
        Log(ex.ToString());
        doManual = true;
      }

      if (doManual)
      {
        // One pass checks Auto, EnvironmentVariable, Directory and UserPrompt in that order. A
        // fallback to a type whose block comes later runs in the same pass; a fallback to an
        // earlier block waits for the next pass. The loop ends on success, on Cancel in the
        // UserPrompt, when a UserPrompt error clears IsResolveTypeValid, or after a single pass
        // when AllowFallbackResolveType is false.
        do
        {
          if (this.IsResolveTypeValid == false) break;
          // step 2: look for the service installation based on the current directory
          if (this.AssemblyResolveType == AssemblyResolveType.Auto)
          {
            try
            {
              Log("Trying AssemblyResolveType.Auto");
              // Starts at the working directory, not the exe folder, so the result depends on how
              // the process was launched.
              string lastFolder = System.Environment.CurrentDirectory;
              // Access errors during the folder walk surface as exceptions, which the catch below
              // treats as a failed attempt.
              string benchVueServiceFolder = SearchForBenchVueServiceFromPath(lastFolder);
              if (!string.IsNullOrEmpty(benchVueServiceFolder))
              {
                string inferredBenchVueDirectory = Path.Combine(benchVueServiceFolder, @"..\..\");
                if (Directory.Exists(inferredBenchVueDirectory))
                {
                  BenchVueDirectoryFullPath = inferredBenchVueDirectory;
                  break;
                }
                else
                {
                  Log("Unable to find BenchVue directory based on running BenchVue process: " + inferredBenchVueDirectory);
                }
              }
              else
              {
                FallbackOnAssemblyResolve();
              }
            }
            catch (Exception ex)
            {
              Log(ex.ToString());
              FallbackOnAssemblyResolve();
            }
          }

          // step 3: look for the env variable
          if (this.AssemblyResolveType == AssemblyResolveType.EnvironmentVariable)
          {
            try
            {
              Log("Trying AssemblyResolveType.EnvironmentVariable");
              // Only the machine-level variable is read; a process or user variable with the same
              // name is ignored.
              string envValue = System.Environment.GetEnvironmentVariable(BenchVueDirectoryEnvVar, EnvironmentVariableTarget.Machine);
              if (string.IsNullOrEmpty(envValue) || !Directory.Exists(envValue))
              {
                Log("EnvironmentVariable: Unable to find directory");
                FallbackOnAssemblyResolve();
              }
              else
              {
                BenchVueDirectoryFullPath = envValue;
                break;
              }
            }
            catch (Exception ex)
            {
              Log(ex.ToString());
              FallbackOnAssemblyResolve();
            }
          }

          // step 4: look for configuration variable
          if (this.AssemblyResolveType == AssemblyResolveType.Directory)
          {
            try
            {
              Log("Trying AssemblyResolveType.Directory");
              if (string.IsNullOrEmpty(BenchVueDirectory))
              {
                throw new Exception("BenchVueDirectory: BenchVueDirectory is not set.");
              }

              string benchVuePath;
              // Relative paths are taken from the entry exe folder, so the default ..\..\ names
              // the folder two levels above it.
              if (!Path.IsPathRooted(BenchVueDirectory))
              {
                benchVuePath = Path.Combine(this.EntryExeDirectory, BenchVueDirectory);
              }
              else
              {
                benchVuePath = BenchVueDirectory;
              }

              if (!System.IO.Directory.Exists(benchVuePath))
              {
                Log("Directory: Unable to find common directory. " + benchVuePath);
                FallbackOnAssemblyResolve();
              }
              else
              {
                BenchVueDirectoryFullPath = benchVuePath;
                break;
              }
            }
            catch (Exception ex)
            {
              Log(ex.ToString());
              FallbackOnAssemblyResolve();
            }
          }

          // step 5: configuration window
          if (this.AssemblyResolveType == AssemblyResolveType.UserPrompt)
          {
            try
            {
              Log("Trying AssemblyResolveType.UserPrompt");
              // Cancel in either dialog breaks out with no directory set, which makes OnStartup
              // fail. Choosing a folder that does not exist leaves the loop running when fallback
              // is allowed.
              if (MessageBox.Show(Resources.Strings.Strings.UnableToFindBenchVueLocatePrompt, Resources.Strings.Strings.UnableToFindBenchVueLocatePromptCaption, MessageBoxButton.OKCancel, MessageBoxImage.Exclamation, MessageBoxResult.OK) == MessageBoxResult.OK)
              {
                using (FolderBrowserDialog browser = new FolderBrowserDialog())
                {
                  if (browser.ShowDialog() == DialogResult.OK)
                  {
                    if (!string.IsNullOrEmpty(browser.SelectedPath))
                    {
                      if (System.IO.Directory.Exists(browser.SelectedPath))
                      {
                        BenchVueDirectoryFullPath = browser.SelectedPath;
                        break;
                      }
                    }
                  }
                  else
                  {
                    break;
                  }
                }
              }
              else
              {
                break;
              }
            }
            catch (Exception ex)
            {
                Log(ex.ToString());
                this.IsResolveTypeValid = false;
            }
          }
        }
        while (this.AllowFallbackResolveType == true);
      }
    }

    /// <summary>
    /// Returns the folder that holds the service exe, or null; the search begins at currentPath
    /// itself.
    /// </summary>
    protected string SearchForBenchVueServiceFromPath(string currentPath)
    {
      string result = SearchDownForBenchVueServiceFromPath(currentPath, currentPath, 0);

      if (result != null) return result;

      return null;
    }

    /// <summary>
    /// Searches the subtree of currentPath depth-first. It checks the folder, then recurses into
    /// its subfolders from last to first, and returns the first folder that holds the service exe.
    /// A missing directory throws.
    /// </summary>
    protected string SearchUpForBenchVueServiceFromPath(string currentPath, string lastPath, int foldersSearchedCount)
    {
      if (!Directory.Exists(currentPath))
      {
        throw new Exception("Directory not found " + currentPath);
      }

      if (IsBenchVueServiceInFolder(currentPath)) return currentPath;

      string[] subDirectories = Directory.GetDirectories(currentPath);
      for (int i = subDirectories.Length - 1; i >= 0; i--)
      {
        string subDirectory = subDirectories[i];
        if (string.IsNullOrEmpty(lastPath) || lastPath != subDirectory)
        {
          string result = SearchUpForBenchVueServiceFromPath(subDirectory, currentPath, foldersSearchedCount);
          if (result != null) return result;
        }
      }

      return null;
    }

    /// <summary>
    /// Searches currentPath and its subtree, then climbs to the parent and repeats, skipping the
    /// child it came from (lastPath) so no subtree is searched twice. Example: starting in C:\a\b,
    /// it searches C:\a\b and then C:\a without b. The climb ends when the parent is a drive root,
    /// so the root itself is never searched.
    /// </summary>
    protected string SearchDownForBenchVueServiceFromPath(string currentPath, string lastPath, int foldersSearchedCount)
    {
      if (!Directory.Exists(currentPath))
      {
        throw new Exception("Directory not found " + currentPath);
      }

      if (IsBenchVueServiceInFolder(currentPath)) return currentPath;

      string[] subDirectories = Directory.GetDirectories(currentPath);
      for (int i = subDirectories.Length - 1; i >= 0; i--)
      {
        string subDirectory = subDirectories[i];
        if (string.IsNullOrEmpty(lastPath) || lastPath != subDirectory)
        {
          string result = SearchUpForBenchVueServiceFromPath(subDirectory, currentPath, foldersSearchedCount);
          if (result != null) return result;
        }
      }

      // Only the direct subfolders of each level on the upward path are counted, not the folders
      // visited inside their subtrees.
      foldersSearchedCount += subDirectories.Length;

      if (foldersSearchedCount > this.MaximumSearchFolders)
      {
        return null;
      }

      DirectoryInfo parentDirectoryInfo = Directory.GetParent(currentPath);

      if (parentDirectoryInfo == null || parentDirectoryInfo.Root.FullName == parentDirectoryInfo.FullName)
      {
        // this is the root folder search is complete.
        return null;
      }

      string fullName = parentDirectoryInfo.FullName;
      return SearchDownForBenchVueServiceFromPath(fullName, currentPath, foldersSearchedCount);
    }

    /// <summary>
    /// The file name is compared exactly and case-sensitively.
    /// </summary>
    protected bool IsBenchVueServiceInFolder(string path)
    {
      string[] files = Directory.GetFiles(path);
      foreach (string file in files)
      {
        if (Path.GetFileName(file) == "Keysight BenchVue Service.exe") return true;
      }

      return false;
    }

    /// <summary>
    /// MainModule can throw, for example when access is denied or when this is a 32-bit process
    /// reading a 64-bit one. The fallback asks WMI for every process's path and picks the one with
    /// the same id. Returns an empty string when neither method finds it.
    /// </summary>
    protected string GetProcessExecutablePath(Process process)
    {
      try
      {
        return process.MainModule.FileName;
      }
      catch
      {
        string query = "SELECT ExecutablePath, ProcessID FROM Win32_Process";
        using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
        using (ManagementObjectCollection items = searcher.Get())
        {
          foreach (ManagementObject item in items)
          {
            // Each ManagementObject is disposed as it is visited, including the one whose path is
            // returned.
            using (item)
            {
              object id = item["ProcessID"];
              object path = item["ExecutablePath"];

              if (path != null && id.ToString() == process.Id.ToString())
              {
                return path.ToString();
              }
            }
          }
        }
      }

      return "";
    }

    protected bool IsInDesignMode
    {
      get
      {
        // The WPF designer sets this property's default to true, so reading the metadata default
        // on DependencyObject separates design time from a normal run.
        return (bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue;
      }
    }

    /// <summary>
    /// Adds a timestamp and formats the message with args. String.Format always runs, so message
    /// text containing braces must be escaped. Every error, including a formatting error, is
    /// swallowed so that logging never breaks startup.
    /// </summary>
    protected void Log(string message, params object[] args)
    {
      try
      {
        string header = String.Format("{0} {1}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString());

        string combinedMessage;
        combinedMessage = String.Format("{0} {1}", header, String.Format(message, args));

        if (this.IsLogEnabled)
          LightLog.Log(combinedMessage);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Each call adds another subscription; DettachAssemblyResolver removes one.
    /// </summary>
    public void AttachAssemblyResolver()
    {
      AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
    }

    public void DettachAssemblyResolver()
    {
      AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;
    }

    /// <summary>
    /// Called only after normal probing has failed. It returns null, letting the runtime report its
    /// own load failure, when in design mode, when the resolve type is invalid, before
    /// initialization, or when no entry matches.
    /// </summary>
    protected Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
    {
      if (IsInDesignMode) return null;

      if (!this.IsResolveTypeValid)
      {
        Log("No assembly resolver setup");
        return null;
      }

      string fullFilename = null;
      string name = args.Name;

      try
      {
        if (IsInitialized)
        {
          AssemblyInfo info = ResolveAssembly(name);
          if (info != null)
          {
            fullFilename = info.PathName;
          }

          if (!string.IsNullOrEmpty(fullFilename))
          {
            Log("\r\n     Resolving: " + name + "\r\n         Found: " + (info.AssemblyName != null ? info.AssemblyName.FullName : "(AssemblyName is null)") + "\r\n          File: " + fullFilename);
            // LoadFile loads exactly the matched file, by its full path.
            return Assembly.LoadFile(fullFilename);
          }

          // Don't warn on missing resources
          bool isResources = name.ToLowerInvariant().Contains(".resources");
          if (!isResources)
          {
            Log((isResources == false ? "***** " : "") + "Unable to resolve " + name);
          }
        }
      }
      catch (Exception ex)
      {
        Log(ex.Message);
      }

      return null;
    }

    /// <summary>
    /// Moves AssemblyResolveType to the entry after the current one in
    /// AssemblyResolveFallbackOrder. Example with the default order: Directory at index 1 becomes
    /// Auto at index 2. If the current type is last or not in the list, or fallback is disabled, it
    /// is left unchanged.
    /// </summary>
    protected void FallbackOnAssemblyResolve()
    {
      if (AllowFallbackResolveType && AssemblyResolveFallbackOrder != null)
      {
        // find the index of the resolver type that failed.
        int locatedFailedIndex = -1;
        for (int i = 0; i < AssemblyResolveFallbackOrder.Length; i++)
        {
          if (AssemblyResolveFallbackOrder[i] == AssemblyResolveType)
          {
            locatedFailedIndex = i + 1; // include the next fallback position (if in bounds)
            break;
          }
        }

        // bounds checking the index we found in the loop above.
        if (locatedFailedIndex >= 0 && locatedFailedIndex < AssemblyResolveFallbackOrder.Length)
        {
          AssemblyResolveType = AssemblyResolveFallbackOrder[locatedFailedIndex];
        }
      }
    }

    /// <summary>
    /// Existence is not checked here; InitializeAssemblyResolver filters out missing folders later.
    /// </summary>
    public void AddLocalAssemblyDirectory(string directory)
    {
      this.LocalAssemblyDirectories.Add(directory);
    }

    public void RemoveLocalAssemblyDirectory(string directory)
    {
      this.LocalAssemblyDirectories.Remove(directory);
    }

    public void ClearLocalAssemblyDirectories()
    {
      this.LocalAssemblyDirectories.Clear();
    }

    /// <summary>
    /// Lock object used only while creating the instance in Instance.
    /// </summary>
    private static object syncRoot = new object();
    
    public bool UnitTest;

    protected string CurrentAssemblyFullName { get; set; }

    protected PortableExecutableKinds CurrentAssemblyPortableExecutableKind { get; set; }

    protected ImageFileMachine CurrentAssemblyImageFileMachine { get; set; }

    protected bool MatchVersion { get; set; }

    protected bool MatchBenchVueVersion { get; set; }

    protected bool MatchCulture { get; set; }

    protected bool MatchPublicKey { get; set; }

    /// <summary>
    /// Rebuilt from scratch by WalkAssemblyFolders in search-path order, and that order decides
    /// which file wins when several share a name.
    /// </summary>
    protected List<AssemblyInfo> AssemblyInfos;

    protected string[] AssemblySearchPaths;

    /// <summary>
    /// Path suffixes compared case-insensitively against each folder the walk visits.
    /// </summary>
    protected string[] IgnoredFolders;

    private static volatile BenchVueLocator instance;

    /// <summary>
    /// Match policy used by ResolveAssembly. MatchVersion is off, so with these defaults a
    /// different assembly version with the same name is accepted.
    /// </summary>
    private void ConstructAssemblyResolverManager()
    {
      this.MatchBenchVueVersion = true;

      this.MatchVersion = false;
      this.MatchCulture = true;
      this.MatchPublicKey = true;
    }

    /// <summary>
    /// If no search paths were set, it falls back to the Common folder two levels above the entry
    /// exe. It records the entry assembly's full name and PE kind, which ResolveAssembly(string)
    /// passes on, and then indexes the folders.
    /// </summary>
    protected void InitAssemblyResolverManager()
    {
      if (AssemblySearchPaths == null)
      {
        string myAppDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        string pathBenchVueInstallRoot = Path.Combine(myAppDirectory, @"..\..\");
        AssemblySearchPaths = new string[] { Path.Combine(pathBenchVueInstallRoot, "Common") };
      }

      Assembly myAssembly = Assembly.GetEntryAssembly();

      this.CurrentAssemblyFullName = myAssembly.FullName;

      PortableExecutableKinds pEKind;
      ImageFileMachine imageFileMachine;

      myAssembly.ManifestModule.GetPEKind(out pEKind, out imageFileMachine);
      this.CurrentAssemblyPortableExecutableKind = pEKind;
      this.CurrentAssemblyImageFileMachine = imageFileMachine;

      WalkAssemblyFolders();
    }

    /// <summary>
    /// An error in one search path is logged, and the walk continues with the next path.
    /// </summary>
    protected void WalkAssemblyFolders()
    {
      AssemblyInfos = new List<AssemblyInfo>();

      foreach (string assemblySearchPath in AssemblySearchPaths)
      {
        try
        {
          DoWalkAssemblyFolderRecursive(assemblySearchPath);
        }
        catch (Exception ex)
        {
          Log(ex.ToString());
        }
      }
    }

    /// <summary>
    /// Depth-first: it lists this folder's .exe and .dll files (extension compared
    /// case-insensitively) before descending, so files in a folder come before those in its
    /// subfolders. AssemblyName is left null and is read later by ResolveAssembly, so the walk does
    /// not open every file.
    /// </summary>
    protected void DoWalkAssemblyFolderRecursive(string path)
    {
      bool doExclude = false;

      if (IgnoredFolders != null)
      {
        foreach (string ignoredFolder in IgnoredFolders)
        {
          if (path.ToLowerInvariant().EndsWith(ignoredFolder.ToLowerInvariant()))
          {
            doExclude = true;
            break;
          }
        }
      }

      if (Directory.Exists(path) && !doExclude)
      {
        string[] files = Directory.GetFiles(path);
        foreach (string file in files)
        {
          string ext = Path.GetExtension(file).ToLowerInvariant();
          if (ext == ".exe" || ext == ".dll")
          {
            AssemblyInfo info = new AssemblyInfo();
            info.NameWithExtension = Path.GetFileName(file);
            info.NameWithoutExtension = Path.GetFileNameWithoutExtension(file);
            info.Path = path;
            info.PathName = file;
            info.AssemblyName = null;
            try
            {
              // A failure leaves BenchVueVersion null, which ResolveAssembly treats as matching
              // any BenchVue version.
              info.BenchVueVersion = GetBenchVueVersion(path);
            }
            catch (Exception)
            {
            }

            AssemblyInfos.Add(info);
          }
        }

        string[] folders = Directory.GetDirectories(path);
        foreach (string folder in folders)
        {
          try
          {
            DoWalkAssemblyFolderRecursive(folder);
          }
          catch (Exception ex)
          {
            Log(ex.ToString());
          }
        }
      }
    }

    /// <summary>
    /// Returns the name of the folder directly below the first Common or Internal segment in the
    /// path. Example: for C:\BV\Common\2017\x the scan reaches C:\BV\Common and marks it; the next
    /// prefix, C:\BV\Common\2017, is a directory, so it returns 2017. Returns null when no such
    /// folder follows.
    /// </summary>
    protected string GetBenchVueVersion(string path)
    {
      string foundVersion = null;
      string[] folderSet = new string[] { "common", "internal" };

      foreach (string folder in folderSet)
      {
        // This substring test only decides whether to scan; the loop below needs a whole path
        // segment equal to the name.
        if (path.ToLowerInvariant().Contains(folder))
        {
          bool lastFolder = false;
          string subPath = "";

          for (int i = 0; i < path.Length; i++)
          {
            // Each step jumps to the next separator and takes the prefix before it. When no
            // separator is left, the whole path is used and the loop then ends.
            i = path.IndexOf(Path.DirectorySeparatorChar, i);
            if (i <= 0) i = path.Length;
            subPath = path.Substring(0, i);
            string[] folders = subPath.Split(Path.DirectorySeparatorChar);
            if (folders != null && lastFolder == true)
            {
              FileAttributes attrs = File.GetAttributes(subPath);

              if (attrs.HasFlag(FileAttributes.Directory))
              {
                foundVersion = folders.Last();
                break;
              }
              else
              {
                lastFolder = false;
              }
            }

            if (folders != null && folders.Last().ToLowerInvariant() == folder)
            {
              lastFolder = true;
            }
          }
        }

        if (foundVersion != null)
        {
          break;
        }
      }

      return foundVersion;
    }

    /// <summary>
    /// Convenience overload that supplies the entry-assembly details recorded by
    /// InitAssemblyResolverManager.
    /// </summary>
    protected AssemblyInfo ResolveAssembly(string assemblyFullName)
    {
      return ResolveAssembly(this.CurrentAssemblyFullName, this.CurrentAssemblyPortableExecutableKind, this.CurrentAssemblyImageFileMachine, assemblyFullName);
    }

    /// <summary>
    /// Important thing to understand about this method is that in order to get the correct PEKind and ImageFileMachine you must use the runtime object sent in 
    /// and call GetPEKind.  Do not try to parse the AssemblyName of the runtime entry assembly, it doesn't return those values.  The machine type does not have 
    /// an entry in the AssemblyName of the entry assembly object at all.  You need the object, and call GetPEKind
    /// </summary>
    /// <param name="currentAssemblyFullName"></param>
    /// <param name="currentAssemblyProcessorType"></param>
    /// <param name="currentAssemblyImageFileMachine"></param>
    /// <param name="assemblyFullName"></param>
    /// <returns></returns>
    protected AssemblyInfo ResolveAssembly(string currentAssemblyFullName, PortableExecutableKinds currentAssemblyProcessorType, ImageFileMachine currentAssemblyImageFileMachine, string assemblyFullName)
    {
      bool doMatchVersion = this.MatchVersion;
      bool doMatchCulture = this.MatchCulture;
      bool doMatchPublicKey = this.MatchPublicKey;

      AssemblyName assemblyName = new AssemblyName(assemblyFullName);

      if (assemblyName.Version == null) doMatchVersion = false;
      if (assemblyName.CultureInfo == null) doMatchCulture = false;
      if (assemblyName.GetPublicKey() == null) doMatchPublicKey = false;

      bool isMatch = false;
      foreach (AssemblyInfo assemblyInfo in AssemblyInfos)
      {
        if (string.Compare(assemblyName.Name, assemblyInfo.NameWithoutExtension, true) == 0)
        {
          // Read once from the file and cached on the entry. An exception here, for instance for a
          // file that is not a managed assembly, leaves this method, and the handler logs it and
          // returns null.
          if (assemblyInfo.AssemblyName == null)
            assemblyInfo.AssemblyName = AssemblyName.GetAssemblyName(assemblyInfo.PathName);

          AssemblyName thisAssemblyName = assemblyInfo.AssemblyName;

          // First check that this set is a BenchVue version, Common/Internal.
          bool isBenchVueVersionMatch = true;
          // Entries with no BenchVue version folder pass. Entries under Common\<version> or
          // Internal\<version> pass only when <version> equals BenchVueVersion, for example 2017.
          if (MatchBenchVueVersion)
          {
            if (!string.IsNullOrEmpty(assemblyInfo.BenchVueVersion))
            {
              isBenchVueVersionMatch = (this.BenchVueVersion == assemblyInfo.BenchVueVersion);
            }
          }

          if (isBenchVueVersionMatch)
          {
            // With the defaults MatchVersion is false, so this branch runs and adds the
            // processor-architecture filter. Only when all three checks are active does the branch
            // below run: it compares version, culture and public key exactly and applies no
            // architecture filter.
            if (!doMatchVersion || !doMatchCulture || !doMatchPublicKey)
            {
              isMatch = (!doMatchVersion || assemblyName.Version.Equals(thisAssemblyName.Version))
                && (!doMatchCulture || assemblyName.CultureInfo.Equals(thisAssemblyName.CultureInfo));

              if (doMatchPublicKey)
              {
                byte[] publicKey = assemblyName.GetPublicKey();
                isMatch = isMatch && publicKey.SequenceEqual(thisAssemblyName.GetPublicKey());
              }

              // Only process what the executing process can handle.
              isMatch = isMatch
                          && (
                             // 64 Bit process
                             (Environment.Is64BitProcess && (thisAssemblyName.ProcessorArchitecture == ProcessorArchitecture.Amd64 || thisAssemblyName.ProcessorArchitecture == ProcessorArchitecture.MSIL || thisAssemblyName.ProcessorArchitecture == ProcessorArchitecture.IA64))

                             // 32 Bit Process 
                             || (!Environment.Is64BitProcess && (thisAssemblyName.ProcessorArchitecture == ProcessorArchitecture.X86 || thisAssemblyName.ProcessorArchitecture == ProcessorArchitecture.MSIL))
                          );

            }
            else
            {
              isMatch = assemblyName.Version.Equals(thisAssemblyName.Version)
                && assemblyName.CultureInfo.Equals(thisAssemblyName.CultureInfo)
                && assemblyName.GetPublicKey().SequenceEqual(thisAssemblyName.GetPublicKey());
            }

            // The first entry that passes all checks is returned, so search-path order settles
            // ties.
            if (isMatch)
            {
              return assemblyInfo;
            }
          }
        }
      }
      return null;
    }
  }
}
