namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  using System;
  using System.Diagnostics;
  using System.IO;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Runs the source-control command line on the files the tools change or create.
  /// </summary>
  public static class SourceControlHelper
  {
    /// <summary>
    /// Checks a file out when it is read-only, as files under source control are until checked out.
    /// </summary>
    /// <param name="path">The path of the file.</param>
    /// <param name="logger">The logger.</param>
    public static void CheckOut(string path, ILogger logger)
    {
      if (File.Exists(path) && new FileInfo(path).IsReadOnly)
      {
        Run("checkout", path, logger);
      }
    }

    /// <summary>
    /// Adds a new file or folder to source control.
    /// </summary>
    /// <param name="path">The path of the file or folder.</param>
    /// <param name="logger">The logger.</param>
    public static void Add(string path, ILogger logger)
    {
      Run("add", path, logger);
    }

    /// <summary>
    /// Runs a source-control command on a path and logs what it prints; a failure is logged, not thrown.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="path">The path.</param>
    /// <param name="logger">The logger.</param>
    private static void Run(string command, string path, ILogger logger)
    {
      var arguments = string.Format("{0} \"{1}\"", command, path);
      logger.WriteLine(string.Format("{0} {1}", Resources.SourceControlCommand, arguments));
      try
      {
        var startInfo = new ProcessStartInfo(Resources.SourceControlCommand, arguments)
        {
          UseShellExecute = false,
          RedirectStandardOutput = true,
          RedirectStandardError = true,
        };
        using (var process = Process.Start(startInfo))
        {
          var error = process.StandardError.ReadToEndAsync();
          logger.WriteLine(process.StandardOutput.ReadToEnd() + error.Result);
          process.WaitForExit();
          if (process.ExitCode != 0)
          {
            logger.WriteLine(string.Format("{0} {1} failed with exit code {2}", Resources.SourceControlCommand, command, process.ExitCode));
          }
        }
      }
      catch (Exception ex)
      {
        logger.WriteLine(ex.Message);
      }
    }
  }
}
