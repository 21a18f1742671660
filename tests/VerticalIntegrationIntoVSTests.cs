/*
 * Runs the installer's Main against a Mono registry kept in a temporary folder and checks, from a
 * log the tool stubs write, which tool was started with which arguments. The static constructor
 * sets up the registry path and one stub copy per tool name once; each test instance clears
 * SOFTWARE and gives the stubs its own log file.
 */
using System;
using System.IO;
using System.Threading;
using FidalgoInstaller;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
  // Mono keeps LocalMachine in files under MONO_REGISTRY_PATH, read at the first registry access.
  public class VerticalIntegrationIntoVSTests
  {
    static readonly string Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
    /// <summary>
    /// The trailing slash lets Tools + name + ".exe" form a file path.
    /// </summary>
    static readonly string Tools = Path.Combine(Root, "tools") + "/";
    static readonly string[] Names = { "devenv", "rascal", "vbexpress", "vcsexpress", "vwdexpress" };

    static VerticalIntegrationIntoVSTests()
    {
      Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
      Directory.CreateDirectory(Tools);
      foreach (string name in Names)
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/ide-tool.sh"), Tools + name + ".exe");
    }

    readonly string log = Path.Combine(Root, Guid.NewGuid() + ".log");

    public VerticalIntegrationIntoVSTests()
    {
      // Passing false avoids an exception when SOFTWARE does not exist yet.
      Registry.LocalMachine.DeleteSubKeyTree("SOFTWARE", false);
      Environment.SetEnvironmentVariable("IDE_TOOL_LOG", log);
    }

    // The tools are started and not waited for: wait for the expected records, then a little more
    // for any that should not come.
    string[] Records(int expected)
    {
      // Polls at most 100 times 100 ms, about 10 seconds.
      for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < expected); i++)
        Thread.Sleep(100);
      Thread.Sleep(500);
      return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
    }

    [Fact]
    public void InstallStartsEachRegisteredTool()
    {
      Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VisualStudio\8.0").SetValue("InstallDir", Tools);
      Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VWDExpress\8.0").SetValue("InstallDir", Tools);

      VerticalIntegrationIntoVS.Main(new[] { "install" });

      string[] records = Records(2);
      // Sorting makes the check independent of the order the tools write their records.
      Array.Sort(records);
      Assert.Equal(new[] { "devenv.exe /installvstemplates", "vwdexpress.exe /installvstemplates" }, records);
    }

    [Fact]
    public void ModeMatchesInAnyCaseAndNativeKeyWithoutInstallDirFallsBack()
    {
      // Only the WOW6432Node key has InstallDir here.
      Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\VBExpress\8.0").SetValue("Other", Tools);
      Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VBExpress\8.0").SetValue("InstallDir", Tools);

      // Across both modes exactly one record is expected, carrying /installvstemplates.
      VerticalIntegrationIntoVS.Main(new[] { "repair" });
      VerticalIntegrationIntoVS.Main(new[] { "UnInstall" });

      Assert.Equal(new[] { "vbexpress.exe /installvstemplates" }, Records(1));
    }
  }
}
