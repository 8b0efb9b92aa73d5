/*
 * Locates a BenchVue installation through the local machine registry and inspects running
 * processes for its shell and service executables. Every registry lookup starts from
 * GetBenchRegistryKey, goes down to the ConnectivityService subkey and reads its InstallLocation
 * or AssemblyName value. GetBenchVueServiceDirectoryPath turns InstallLocation into a folder, and
 * the other path properties build relative paths from that folder. The process checks list all
 * processes, turn each name into a file name ending in .exe, and compare it case-insensitively
 * with an expected executable name. Errors are swallowed, so callers get false, an empty string or
 * null instead of an exception, and each call reads the registry or process list afresh with no
 * shared state.
 */
namespace Keysight.BenchVue.Common.Locator
{
    using System;
    using System.IO;
    using System.Diagnostics;
    using Microsoft.Win32;
    using System.Threading;

    /// <summary>
    /// Holds only constants and static members, so it is used without creating an instance.
    /// </summary>
    internal class BenchVueLocatorHelper
    {
        /// <summary>
        /// Registry subkey paths and value names below HKEY_LOCAL_MACHINE; the ConnectivityService
        /// subkey under SOFTWARE\Keysight\BenchVue holds the InstallLocation and AssemblyName
        /// values read by the properties below.
        /// </summary>
        public const string KeysightSoftwareRegistryPath        = @"SOFTWARE\Keysight";
        public const string BenchViewRegistryNode               = @"BenchVue";
        public const string BenchApplicationPluginsRegistryNode = @"ApplicationPlugins";
        public const string BenchConnectivityServiceRegistryNode = @"ConnectivityService";
        public const string InstallLocationRegistryValue        = @"InstallLocation";
        public const string CurrentVersionRegistryValue         = @"CurrentVersion";
        public const string AssemblyNameRegistryValue           = @"AssemblyName";

        /// <summary>
        /// Executable names compared with normalised process names, and relative paths from the
        /// installation root; GetBenchVueExecutablePath uses the shell path.
        /// </summary>
        public const string BenchVueLauncherExecutableName      = "Keysight BenchVue Launcher.exe";
        public const string BenchVueShellExeName                = "Keysight BenchVue.exe";
        public const string BenchVueShellRelativePathFromRoot   = "Platform\\BenchVue\\Keysight BenchVue.exe";
        public const string BenchVueServiceExeName              = "Keysight BenchVue Service.exe";
        public const string BenchVueServiceRelativePathFromRoot = "Platform\\Service\\Keysight BenchVue Service.exe";


        /// <summary>
        /// Returns a Registry Key object for Keysight BenchVue, or NULL
        /// </summary>
        private static RegistryKey GetBenchRegistryKey
        {
            get
            {
                // Stays null if the Keysight key or the BenchVue subkey is missing, or if opening
                // either one throws, for example when access is denied.
                RegistryKey registryKey = null;
                try
                {
                    // Both keys are opened read-only. The intermediate Keysight key is closed
                    // here, and the BenchVue key is returned open for the caller to close.
                    RegistryKey keysightRegistryKey = Registry.LocalMachine.OpenSubKey(KeysightSoftwareRegistryPath, false);
                    if (keysightRegistryKey != null)
                    {
                        registryKey = keysightRegistryKey.OpenSubKey(BenchViewRegistryNode, false);
                        keysightRegistryKey.Dispose();
                    }
                }
                catch
                {
                }

                return registryKey;
            }
        }

        /// <summary>
        /// Checks to see if BenchVue is installed
        /// </summary>
        public static bool IsBenchVueInstalled
        {
            get
            {
                bool isInstalled = false;
                try
                {
                    // The BenchVue key is disposed as soon as the ConnectivityService subkey is
                    // opened, since only that subkey is read afterwards.
                    RegistryKey registryKey = GetBenchRegistryKey;
                    if (registryKey == null)
                    {
                        return isInstalled;
                    }
                    RegistryKey benchConnectivityServiceRegistryKey = registryKey.OpenSubKey(BenchConnectivityServiceRegistryNode);
                    registryKey.Dispose();
                    if (benchConnectivityServiceRegistryKey == null)
                    {
                        return isInstalled;
                    }
                    // The empty-string default makes a missing value reach the IsNullOrEmpty check
                    // below instead of failing on ToString.
                    string installPath = benchConnectivityServiceRegistryKey.GetValue(InstallLocationRegistryValue, "").ToString();
                    benchConnectivityServiceRegistryKey.Dispose();
                    if (string.IsNullOrEmpty(installPath))
                    {
                        return isInstalled;
                    }

                    // InstallLocation is tested with File.Exists, so the installation counts only
                    // when the value names an existing file; a value naming a folder gives false.
                    if (!File.Exists(installPath))
                    {
                        return isInstalled;
                    }

                    // Everything looks good
                    isInstalled = true;
                }
                catch
                {
                }

                // Reached on success, or after a swallowed exception such as a registry access
                // error, which leaves the result false.
                return isInstalled;
            }
        }

        /// <summary>
        /// Checks to see if BenchVueService is Running
        /// </summary>
        public static bool IsBenchVueServiceRunningFromRegistry
        {
            get
            {
                bool isRunning = false;
                try
                {
                    // Follows the same key path as IsBenchVueInstalled but reads AssemblyName; the
                    // result is true only if the registry names an executable and a process with
                    // that name is running.
                    RegistryKey registryKey = GetBenchRegistryKey;
                    if (registryKey == null)
                    {
                        return isRunning;
                    }
                    RegistryKey benchConnectivityServiceRegistryKey = registryKey.OpenSubKey(BenchConnectivityServiceRegistryNode);
                    registryKey.Dispose();
                    if (benchConnectivityServiceRegistryKey == null)
                    {
                        return isRunning;
                    }
                    // AssemblyName holds the expected service executable file name, which is
                    // compared below with each normalised process name.
                    string serviceExeName = benchConnectivityServiceRegistryKey.GetValue(AssemblyNameRegistryValue, "").ToString();
                    benchConnectivityServiceRegistryKey.Dispose();
                    if (string.IsNullOrEmpty(serviceExeName))
                    {
                        return isRunning;
                    }

                    // Lists the processes on the local machine; the loop stops at the first match.
                    foreach (Process process in Process.GetProcesses())
                    {
                        string processName = process.ProcessName;
                        // A name such as "Keysight BenchVue Service.vshost" becomes "Keysight
                        // BenchVue Service", so it matches the plain executable.
                        if (processName.Contains(".vshost"))
                        {
                            processName = processName.Replace(".vshost", "");
                        }
                        // The test looks for "Console" but the removal needs a leading space, so
                        // "Keysight BenchVue Service Console" becomes "Keysight BenchVue Service",
                        // while "Console" without a space before it stays in the name.
                        if (processName.Contains("Console"))
                        {
                            processName = processName.Replace(" Console", "");
                        }

                        // ProcessName normally has no extension, so ".exe" is appended to put it
                        // in the same form as the registry value; e.g. "Keysight BenchVue Service"
                        // becomes "Keysight BenchVue Service.exe".
                        if (!processName.Contains(".exe"))
                        {
                            processName += ".exe";
                        }

                        // Case-insensitive, so "KEYSIGHT BENCHVUE SERVICE.exe" matches "Keysight
                        // BenchVue Service.exe".
                        if (String.Compare(processName, serviceExeName, true) == 0)
                        {
                            isRunning = true;
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The message is traced and the result stays false, because a match would
                    // already have left the loop.
                    Trace.WriteLine(ex.Message);
                }

                return isRunning;
            }
        }

        /// <summary>
        /// Launches the BenchVue Shell and Service
        /// </summary>
        public static bool LaunchBenchVue()
        {
            bool isLaunched = false;
            try
            {
                // The path comes from GetBenchVueExecutablePath, which points at the shell
                // executable; an empty path means the registry lookup failed, and nothing is
                // started.
                string launcherPath = GetBenchVueExecutablePath;
                if (string.IsNullOrEmpty(launcherPath))
                {
                    return isLaunched;
                }

                // Start may return null, so the null-conditional guards the Dispose; disposing
                // releases only the handle and leaves the started program running.
                Process.Start(launcherPath)?.Dispose();

                // Wait for the service to start, but don't wait forever
                Thread.Sleep(20000);
                // The calling thread is blocked for a fixed 20 seconds, then the service is
                // checked once; a service that comes up later still gives false, and the launch is
                // not repeated.
                isLaunched = IsBenchVueServiceRunningFromRegistry;
            }
            catch
            {
            }

            // A missing path, a failed Start or a swallowed exception all give false.
            return isLaunched;
        }

        /// <summary>
        /// Obtains the path to BenchVue Service.  It looks in the registry to try to determine the full path to BenchVueService, or it returns an empty string
        /// </summary>
        public static string GetBenchVueServiceDirectoryPath
        {
            get
            {
                // Every failure returns this empty string, never null.
                string servicePath = "";
                try
                {
                    RegistryKey registryKey = GetBenchRegistryKey;
                    if (registryKey == null)
                    {
                        return servicePath;
                    }

                    RegistryKey benchConnectivityServiceRegistryKey = registryKey.OpenSubKey(BenchConnectivityServiceRegistryNode);
                    registryKey.Dispose();
                    if (benchConnectivityServiceRegistryKey == null)
                    {
                        return servicePath;
                    }

                    string installPath = benchConnectivityServiceRegistryKey.GetValue(InstallLocationRegistryValue, "").ToString();
                    benchConnectivityServiceRegistryKey.Dispose();
                    if (string.IsNullOrEmpty(installPath))
                    {
                        return servicePath;
                    }
                    if (!File.Exists(installPath))
                    {
                        return servicePath;
                    }

                    // InstallLocation names an existing file, so its parent directory is returned;
                    // e.g. "C:\X\Platform\Service\Keysight BenchVue Service.exe" gives
                    // "C:\X\Platform\Service".
                    DirectoryInfo info = Directory.GetParent(installPath);
                    // GetParent returns null for a root path, which leaves the result empty.
                    if (info != null)
                    {
                        servicePath = info.FullName;
                    }
                }
                catch
                {
                }

                return servicePath;
            }
        }

        /// <summary>
        /// Full path of the shell executable, built from the service folder; empty when that folder
        /// cannot be found.
        /// </summary>
        public static string GetBenchVueExecutablePath
        {
            get
            {
                string path = "";
                try
                {
                    path = GetBenchVueServiceDirectoryPath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        // The service folder is two levels below the root. The result keeps the
                        // ".." segments unresolved, because Path.Combine does not normalise them.
                        // For example, "C:\X\Platform\Service" gives
                        // "C:\X\Platform\Service\..\..\Platform\BenchVue\Keysight BenchVue.exe".
                        path = Path.Combine(path, @"..\..\" + BenchVueShellRelativePathFromRoot);
                    }
                }
                catch
                {
                    
                }

                return path;
            }
        }



        /// <summary>
        /// Sibling Tools folder of the service folder, with ".." kept unresolved, e.g.
        /// "C:\X\Platform\Service\..\Tools"; empty when the service folder cannot be found.
        /// </summary>
        public static string GetBenchVueToolDirectoryPath
        {
            get
            {
                string path = "";
                try
                {
                    path = GetBenchVueServiceDirectoryPath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(path, @"..\Tools");
                    }
                }
                catch
                {
                    
                }

                return path;
            }
        }

        /// <summary>
        /// Sibling Applications folder of the service folder, e.g.
        /// "C:\X\Platform\Service\..\Applications"; empty on failure.
        /// </summary>
        public static string GetBenchVueApplicationDirectoryPath
        {
            get
            {
                string path = "";
                try
                {
                    path = GetBenchVueServiceDirectoryPath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(path, @"..\Applications");
                    }
                }
                catch
                {

                }

                return path;
            }
        }

        /// <summary>
        /// Sibling Common folder of the service folder, e.g. "C:\X\Platform\Service\..\Common";
        /// empty on failure.
        /// </summary>
        public static string GetBenchVueCommonDirectoryPath
        {
            get
            {
                string path = "";
                try
                {
                    path = GetBenchVueServiceDirectoryPath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(path, @"..\Common");
                    }
                }
                catch
                {

                }

                return path;
            }
        }

        /// <summary>
        /// Parent of the service folder, kept in unresolved form with a trailing separator, e.g.
        /// "C:\X\Platform\Service\..\"; empty on failure.
        /// </summary>
        public static string GetBenchVueDirectoryPath
        {
            get
            {
                string path = "";
                try
                {
                    path = GetBenchVueServiceDirectoryPath;
                    if (!string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(path, @"..\");
                    }
                }
                catch
                {

                }

                return path;
            }
        }


        #region Process Helpers

        /// <summary>
        /// Determines if the BenchVue application is running
        /// </summary>
        /// <returns>True if it's running, otherwise false</returns>
        public static bool IsBenchVueShellProcessRunning()
        {
            bool isRunning = false;
            try
            {
                // Normalises names the same way as IsBenchVueServiceRunningFromRegistry but does
                // not remove " Console", and compares with the fixed shell executable name instead
                // of a registry value.
                foreach (Process process in Process.GetProcesses())
                {
                    string processName = process.ProcessName;
                    if (processName.Contains(".vshost"))
                    {
                        processName = processName.Replace(".vshost", "");
                    }

                    if (!processName.Contains(".exe"))
                    {
                        processName += ".exe";
                    }

                    if (String.Compare(processName, BenchVueShellExeName, true) == 0)
                    {
                        isRunning = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            return isRunning;
        }

        /// <summary>
        /// Obtains a reference to the BenchVue Shell process is running.  If not, this will return null
        /// </summary>
        /// <returns>Process object</returns>
        public static Process GetBenchVueShellProcess()
        {
            try
            {
                // Same search as IsBenchVueShellProcessRunning, but returns the first matching
                // Process itself, which the caller then owns; null when nothing matches or an
                // exception is traced.
                foreach (Process process in Process.GetProcesses())
                {
                    string processName = process.ProcessName;
                    if (processName.Contains(".vshost"))
                    {
                        processName = processName.Replace(".vshost", "");
                    }

                    if (!processName.Contains(".exe"))
                    {
                        processName += ".exe";
                    }

                    if (String.Compare(processName, BenchVueShellExeName, true) == 0)
                    {
                        return process;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            return null;
        }

        /// <summary>
        /// Determines if the BenchVue Service application is running
        /// </summary>
        /// <returns>True if it's running, otherwise false</returns>
        public static bool IsBenchVueServiceProcessRunning()
        {
            bool isRunning = false;
            try
            {
                // Compares with the fixed service executable name, so unlike
                // IsBenchVueServiceRunningFromRegistry it needs no registry value, and a process
                // whose name ends in " Console" does not match.
                foreach (Process process in Process.GetProcesses())
                {
                    string processName = process.ProcessName;
                    if (processName.Contains(".vshost"))
                    {
                        processName = processName.Replace(".vshost", "");
                    }

                    if (!processName.Contains(".exe"))
                    {
                        processName += ".exe";
                    }

                    if (String.Compare(processName, BenchVueServiceExeName, true) == 0)
                    {
                        isRunning = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            return isRunning;
        }

        /// <summary>
        /// Obtains a reference to the BenchVue Service process is running.  If not, this will return null
        /// </summary>
        /// <returns>Process object</returns>
        public static Process GetBenchVueServiceProcess()
        {
            try
            {
                // Same search as IsBenchVueServiceProcessRunning, but hands back the first
                // matching Process; null when nothing matches or an exception is traced.
                foreach (Process process in Process.GetProcesses())
                {
                    string processName = process.ProcessName;
                    if (processName.Contains(".vshost"))
                    {
                        processName = processName.Replace(".vshost", "");
                    }

                    if (!processName.Contains(".exe"))
                    {
                        processName += ".exe";
                    }

                    if (String.Compare(processName, BenchVueServiceExeName, true) == 0)
                    {
                        return process;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }

            return null;
        }

        #endregion Process Helpers
    }
}
