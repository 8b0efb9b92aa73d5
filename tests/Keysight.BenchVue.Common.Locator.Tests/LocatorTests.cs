/*
 * Exercises BenchVueLocator through a subclass that exposes its protected config reading,
 * command-line parsing and assembly resolution. Each helper call makes its own GUID-named temp
 * folder, so config files, copied assemblies and logs from different tests never share a path. The
 * config tests write JSON, read it, and check the public properties. The command-line tests then
 * parse arguments over a config that has already been read. The resolution tests copy the assembly
 * that defines FactAttribute into a nested folder and index it through StartupForUnitTest. They
 * then resolve full names with MatchVersion off and on.
 */
using System;
using System.IO;
using Xunit;

namespace Keysight.BenchVue.Common.Locator.Tests
{
    public class LocatorTests
    {
        // A host subclasses the locator to reach its protected members.
        class HostLocator : BenchVueLocator
        {
            /// <summary>
            /// Each "new" member hides the protected base member and forwards to it, so the tests
            /// can call it from outside.
            /// </summary>
            public new void ReadConfigFile() { base.ReadConfigFile(); }
            public new void ParseCommandLineArguments(string[] args) { base.ParseCommandLineArguments(args); }
            public new AssemblyInfo ResolveAssembly(string fullName) { return base.ResolveAssembly(fullName); }
            /// <summary>
            /// These write-only setters reach the protected AssemblySearchPaths and MatchVersion.
            /// </summary>
            public string[] SearchPaths { set { AssemblySearchPaths = value; } }
            public bool MatchEveryRule { set { MatchVersion = value; } }
        }

        static string TempFolder()
        {
            // The "N" format writes the GUID as 32 hex digits without dashes, which keeps the
            // folder name short and unique.
            string folder = Path.Combine(Path.GetTempPath(), "locator-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        static HostLocator WithConfig(string json)
        {
            var locator = new HostLocator();
            // ConfigFilename is set before ReadConfigFile so the read uses this path. With json
            // null no file is written, so the read sees a missing file.
            locator.ConfigFilename = Path.Combine(TempFolder(), "locator.config.json");
            if (json != null)
            {
                File.WriteAllText(locator.ConfigFilename, json);
            }
            locator.ReadConfigFile();
            return locator;
        }

        [Fact]
        public void ConfigFileSetsEveryKey()
        {
            // The boolean keys use f, T, 1, false, 0 and no. The asserts below show "f", "false",
            // "0" and "no" read as false, and "T" and "1" read as true. The ConfigFilename key
            // replaces the path the file was read from.
            var locator = WithConfig(@"{""Header"":{""Type"":""keysight.benchvue.common.locator.CONFIG"",""Version"":""1.0""},
                ""BenchVueVersion"":""2020"",""IncludeCommon"":""f"",""IncludeInternal"":""T"",""IncludePlatform"":""1"",
                ""RequiresBenchVueRunning"":""false"",""RequiresBenchVueServiceRunning"":""0"",""AllowFallbackResolveType"":""no"",
                ""BenchVueDirectory"":""/opt/platform"",""BenchVueDirectoryEnvVar"":""PLATFORM_DIR"",""IsLogEnabled"":""false"",
                ""AssemblyResolveType"":""Directory"",""AssemblyResolveFallbackOrder"":[""Directory"",""Auto""],
                ""LocalAssemblyDirectories"":[""lib"",""plugins""],""ConfigFilename"":""next.json""}");
            Assert.Equal("2020", locator.BenchVueVersion);
            Assert.False(locator.IncludeCommon);
            Assert.True(locator.IncludeInternal);
            Assert.True(locator.IncludePlatform);
            Assert.False(locator.RequiresBenchVueRunning);
            Assert.False(locator.RequiresBenchVueServiceRunning);
            Assert.False(locator.AllowFallbackResolveType);
            Assert.Equal("/opt/platform", locator.BenchVueDirectory);
            Assert.Equal("PLATFORM_DIR", locator.BenchVueDirectoryEnvVar);
            Assert.Equal(AssemblyResolveType.Directory, locator.AssemblyResolveType);
            Assert.Equal(new[] { AssemblyResolveType.Directory, AssemblyResolveType.Auto }, locator.AssemblyResolveFallbackOrder);
            Assert.Equal(new[] { "lib", "plugins" }, locator.LocalAssemblyDirectories);
            Assert.Equal("next.json", locator.ConfigFilename);
        }

        [Fact]
        public void ConfigOfAnotherTypeOrMissingLeavesTheDefaults()
        {
            // A header of another type and a missing file both leave the defaults: version 2017,
            // RequiresBenchVueRunning true and resolve type EnvironmentVariable.
            foreach (var locator in new[] { WithConfig(@"{""Header"":{""Type"":""Other.config""},""BenchVueVersion"":""2020""}"), WithConfig(null) })
            {
                Assert.Equal("2017", locator.BenchVueVersion);
                Assert.True(locator.RequiresBenchVueRunning);
                Assert.Equal(AssemblyResolveType.EnvironmentVariable, locator.AssemblyResolveType);
            }
            // A value that is not a JSON string stops the reading at that key.
            var stopped = WithConfig(@"{""BenchVueVersion"":""2020"",""IncludeCommon"":false,""BenchVueDirectory"":""/x""}");
            Assert.Equal("2020", stopped.BenchVueVersion);
            // BenchVueDirectory keeps its default because reading stopped at IncludeCommon, while
            // BenchVueVersion, which comes before it, was applied.
            Assert.Equal(@"..\..\", stopped.BenchVueDirectory);
        }

        [Fact]
        public void CommandLineOverridesTheConfig()
        {
            var locator = WithConfig(@"{""BenchVueVersion"":""2020"",""LocalAssemblyDirectories"":[""lib""]}");
            // Arguments come in two forms, Locator-prefixed Key=Value and -Key followed by its
            // value. The braced JSON argument is passed over without stopping the parse.
            // "-LocatorLogEnabled" is followed by another key instead of a value, and IsLogEnabled
            // ends up false.
            locator.ParseCommandLineArguments(new[] { "LocatorAssemblyResolveType=Directory", "LocatorBenchVueDirectory=/opt/a",
                "{\"json\":1}", "-BenchVueVersion", "2021", "-IncludeCommon", "false", "-RequiresBenchVueRunning", "0",
                "-LocatorLogEnabled", "-LocalAssemblyDirectories", "plugins" });
            Assert.Equal(AssemblyResolveType.Directory, locator.AssemblyResolveType);
            Assert.Equal("/opt/a", locator.BenchVueDirectory);
            Assert.Equal("2021", locator.BenchVueVersion);
            Assert.False(locator.IncludeCommon);
            Assert.False(locator.RequiresBenchVueRunning);
            Assert.False(locator.IsLogEnabled);
            // Command-line directories are appended to those from the config, so "lib" is followed
            // by "plugins".
            Assert.Equal(new[] { "lib", "plugins" }, locator.LocalAssemblyDirectories);

            // An unknown resolve type is refused; the keys before it still apply.
            locator.ParseCommandLineArguments(new[] { "-BenchVueDirectory", "/opt/b", "-AssemblyResolveType", "Anywhere" });
            Assert.Equal("/opt/b", locator.BenchVueDirectory);
            // The resolve type keeps Directory from the previous call.
            Assert.Equal(AssemblyResolveType.Directory, locator.AssemblyResolveType);
        }

        [Fact]
        public void LocalAssemblyDirectoriesAddRemoveClear()
        {
            var locator = new HostLocator();
            locator.AddLocalAssemblyDirectory("a");
            locator.AddLocalAssemblyDirectory("b");
            // Remove drops the entry by its value, leaving only "b". Clear then empties the list.
            locator.RemoveLocalAssemblyDirectory("a");
            Assert.Equal(new[] { "b" }, locator.LocalAssemblyDirectories);
            locator.ClearLocalAssemblyDirectories();
            Assert.Empty(locator.LocalAssemblyDirectories);
        }

        // Indexes a folder that holds a copy of the (signed) xunit.core assembly in a subfolder.
        static HostLocator IndexedLocator(out string copyPath)
        {
            string folder = TempFolder();
            string nested = Directory.CreateDirectory(Path.Combine(folder, "deeper")).FullName;
            var assembly = typeof(FactAttribute).Assembly;
            // The copy keeps the file name of the loaded assembly, so the index sees the same
            // assembly identity at a new path.
            copyPath = Path.Combine(nested, Path.GetFileName(assembly.Location));
            File.Copy(assembly.Location, copyPath);

            var locator = new HostLocator();
            // This config file is never created, so startup runs with the default settings.
            locator.ConfigFilename = Path.Combine(folder, "none.json");
            // Only the temp folder is searched, and the copy sits one level below it in "deeper".
            locator.SearchPaths = new[] { folder };
            try
            {
                locator.StartupForUnitTest();
            }
            finally
            {
                // DettachAssemblyResolver runs in finally, so the resolver attached by startup is
                // removed even if StartupForUnitTest throws.
                locator.DettachAssemblyResolver();
            }
            return locator;
        }

        [Fact]
        public void AssembliesAreIndexedAndResolvedByFullName()
        {
            string copyPath;
            var locator = IndexedLocator(out copyPath);
            Assert.True(locator.IsInitialized);
            // The resolved path is the copy in the subfolder, which shows that nested folders are
            // indexed. A name that was never indexed resolves to null.
            Assert.Equal(copyPath, locator.ResolveAssembly(typeof(FactAttribute).Assembly.FullName).PathName);
            Assert.Null(locator.ResolveAssembly("Not.There, Version=1.0.0.0, Culture=neutral, PublicKeyToken=null"));
        }

        [Fact]
        public void WithEveryRuleOnOnlyTheSameVersionCultureAndKeyResolve()
        {
            string copyPath;
            var locator = IndexedLocator(out copyPath);
            // With MatchVersion on, the name, version, culture and public key must all match.
            locator.MatchEveryRule = true;
            var name = typeof(FactAttribute).Assembly.GetName();
            // BitConverter.ToString writes the bytes as "AB-CD-…". Removing the dashes gives the
            // plain hex form used after "PublicKey=".
            string key = BitConverter.ToString(name.GetPublicKey()).Replace("-", "");
            Assert.Equal(copyPath, locator.ResolveAssembly(name.Name + ", Version=" + name.Version + ", Culture=neutral, PublicKey=" + key).PathName);
            // Only the version differs from the indexed assembly, and that alone makes the lookup
            // return null.
            Assert.Null(locator.ResolveAssembly(name.Name + ", Version=1.2.3.4, Culture=neutral, PublicKey=" + key));
        }

        [Fact]
        public void ACommandLineWithBracesIsLoggedAsGiven()
        {
            // LightLog.Filename is static, so the log is pointed at this test's temp folder before
            // logging is switched on.
            LightLog.Filename = Path.Combine(TempFolder(), "locator.log");
            var locator = new HostLocator { IsLogEnabled = true };
            locator.ParseCommandLineArguments(new[] { "{\"json\":1}", "-BenchVueVersion", "2021" });
            // The expected text is the header followed by each argument with one leading space,
            // which gives the two spaces after the colon. The JSON argument appears unchanged.
            Assert.Contains("Parsing commandline arguments:  {\"json\":1} -BenchVueVersion 2021", File.ReadAllText(LightLog.Filename));
        }
    }
}
