using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace FidalgoInstaller
{
  public class VerticalIntegrationIntoVS
  {
    public static void Main(string[] args)
    {
      if (args.Length == 0)
      {
        Console.Error.WriteLine("Usage: FidalgoInstaller install|uninstall");
        Environment.ExitCode = 1;
        return;
      }
      VerticalIntegrationIntoVS installer = new VerticalIntegrationIntoVS(args[0]);
      // The mode is matched without regard to case, so "install" and "INSTALL" both work; any
      // other value does nothing.
      if (args[0].ToUpperInvariant() == "INSTALL") 
        installer.OnAfterInstall();
      if (args[0].ToUpperInvariant() == "UNINSTALL")
        installer.OnAfterUninstall();

    }

    public VerticalIntegrationIntoVS(string parameter)
    {
    }

    protected void OnAfterInstall()
    {
      // A tool that fails to start is reported and the pass goes on; any other exception ends it.
      try
      {
        // Each lookup returns an empty string when the tool is not installed, and the refresh step
        // then skips it.
        string loc = FindDevEnv();
        RunDevEnvSetup(loc);
        loc = FindRascal();
        RunDevEnvSetup(loc);
        loc = FindVBExpress();
        RunDevEnvSetup(loc);
        loc = FindVCSExpress();
        RunDevEnvSetup(loc);
        loc = FindVWDExpress();
        RunDevEnvSetup(loc);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Same refresh as after install: rebuilding the template cache drops the removed templates.
    /// </summary>
    protected void OnAfterUninstall()
    {
      try
      {
        string loc = FindDevEnv();
        RunDevEnvSetup(loc);
        loc = FindRascal();
        RunDevEnvSetup(loc);
        loc = FindVBExpress();
        RunDevEnvSetup(loc);
        loc = FindVCSExpress();
        RunDevEnvSetup(loc);
        loc = FindVWDExpress();
        RunDevEnvSetup(loc);
      }
      catch (Exception)
      {
      }
    }

    #region Configuration Settings

    // DevEnv /setup doesn't work w/ 64bit OS (Vista), need go in registry and find 32 bit
    private string FindDevEnv()
    {
      RegistryKey LM = Registry.LocalMachine;
      RegistryKey objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\Microsoft\VisualStudio\8.0");
      string ExePath = string.Empty;

      // When the native key or its InstallDir value is missing, look under the 32-bit registry
      // view of a 64-bit Windows instead.
      if (objVisualStudioKey == null || objVisualStudioKey.GetValue("InstallDir") == null)
        objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VisualStudio\8.0");

      if (objVisualStudioKey != null && objVisualStudioKey.GetValue("InstallDir") != null)
        ExePath = objVisualStudioKey.GetValue("InstallDir") + @"devenv.exe";

      return ExePath;
    }

    // Rascal /setup doesn't work w/ 64bit OS (Vista), need go in registry and find 32 bit
    private string FindRascal()
    {
      // Same lookup as FindDevEnv, for the Rascal key and rascal.exe.
      RegistryKey LM = Registry.LocalMachine;
      RegistryKey objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\Microsoft\Rascal\8.0");
      string ExePath = string.Empty;

      if (objVisualStudioKey == null || objVisualStudioKey.GetValue("InstallDir") == null)
        objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Rascal\8.0");

      if (objVisualStudioKey != null && objVisualStudioKey.GetValue("InstallDir") != null)
        ExePath = objVisualStudioKey.GetValue("InstallDir") + @"rascal.exe";

      return ExePath;
    }

    // VBExpress /setup doesn't work w/ 64bit OS (Vista), need go in registry and find 32 bit
    private string FindVBExpress()
    {
      RegistryKey LM = Registry.LocalMachine;
      RegistryKey objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\Microsoft\VBExpress\8.0");
      string ExePath = string.Empty;

      if (objVisualStudioKey == null || objVisualStudioKey.GetValue("InstallDir") == null)
        objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VBExpress\8.0");

      if (objVisualStudioKey != null && objVisualStudioKey.GetValue("InstallDir") != null)
        ExePath = objVisualStudioKey.GetValue("InstallDir") + @"vbexpress.exe";

      return ExePath;
    }

    // VCExpress /setup doesn't work w/ 64bit OS (Vista), need go in registry and find 32 bit
    private string FindVCSExpress()
    {
      RegistryKey LM = Registry.LocalMachine;
      RegistryKey objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\Microsoft\VCSExpress\8.0");
      string ExePath = string.Empty;

      if (objVisualStudioKey == null || objVisualStudioKey.GetValue("InstallDir") == null)
        objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VCSExpress\8.0");

      if (objVisualStudioKey != null && objVisualStudioKey.GetValue("InstallDir") != null)
        ExePath = objVisualStudioKey.GetValue("InstallDir") + @"vcsexpress.exe";

      return ExePath;
    }

    // VWD /setup doesn't work w/ 64bit OS (Vista), need go in registry and find 32 bit
    private string FindVWDExpress()
    {
      RegistryKey LM = Registry.LocalMachine;
      RegistryKey objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\Microsoft\VWDExpress\8.0");
      string ExePath = string.Empty;

      if (objVisualStudioKey == null || objVisualStudioKey.GetValue("InstallDir") == null)
        objVisualStudioKey = LM.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VWDExpress\8.0");

      if (objVisualStudioKey != null && objVisualStudioKey.GetValue("InstallDir") != null)
        ExePath = objVisualStudioKey.GetValue("InstallDir") + @"vwdexpress.exe";

      return ExePath;
    }

    private void RunDevEnvSetup(string devEnvLocation)
    {
      // if Dev Environment is found, then it has access to the given location, else it doesn't 
      if ((devEnvLocation != null) && (devEnvLocation != string.Empty))
      {
        // The /installvstemplates switch makes the tool rebuild its installed project templates.
        ProcessStartInfo processStartInfo = new ProcessStartInfo(devEnvLocation, "/installvstemplates");

        processStartInfo.CreateNoWindow = true;
        // UseShellExecute must be false for CreateNoWindow to take effect.
        processStartInfo.UseShellExecute = false;
        // The tool is started and not waited for, so several refreshes may run at once.
        try
        {
          Process.Start(processStartInfo);
        }
        catch (Exception e)
        {
          Console.Error.WriteLine(devEnvLocation + ": " + e.Message);
          Environment.ExitCode = 1;
        }
      }
    }
    #endregion
  }
}
