namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using DORVERIX.ProjectCustomizationTool.Properties;
  using DORVERIX.ToolBox.IO;

  /// <summary>
  /// Class to sign the source project.
  /// </summary>
  public sealed class AssemblySigner : ProjectUpdaterFromQualityFileBase
  {
    #region Constants

    /// <summary>
    /// The extension used by Key files.
    /// </summary>
    private const string KeyFileExtension = ".snk";

    /// <summary>
    /// The item type of the Assembly Originator Key file in the project.
    /// </summary>
    private const string AssemblyOriginatorKeyFileItemType = "None";

    #endregion

    #region Properties

    /// <summary>
    /// Path to the sn.exe program.
    /// </summary>
    private static string PathToSnExe
    {
      get
      {
        // sn.exe is expected beside the tool's resources, not taken from an installed SDK.
        return PathHelper.BuildFullPathToResource("sn.exe");
      }
    }

    /// <summary>
    /// Name of the solution.
    /// </summary>
    private string SolutionName
    {
      get
      {
        // gets the first .SLN in the directory
        var firstSlnFile = this.SolutionRoot.GetFiles("*.sln").FirstOrDefault();
        if (firstSlnFile == null)
          return null;
        else
          return Path.GetFileNameWithoutExtension(firstSlnFile.Name);
      }
    }

    /// <summary>
    /// The name of the snk file.
    /// </summary>
    protected override string QualityFileName
    {
      get
      {
        // With no .sln in the root the name is null and the key file becomes just ".snk".
        return this.SolutionName + KeyFileExtension;
      }
    }

    #endregion


    #region Methods

    /// <summary>
    /// Creates the snk file in the deposit folder.
    /// </summary>
    protected override void InternalCreateQualityFile()
    {
      // The path is quoted so a solution folder with spaces stays one argument.
      string arguments = string.Format("-k \"{0}\"", this.QualityFileFullPath);

      this.Monitor.Logger.WriteLine(string.Format("Generating strong named file {0}", this.QualityFileFullPath));

      // Waits for sn.exe, so the key file exists when it is added to source control and referenced.
      using (var process = Process.Start(PathToSnExe, arguments))
      {
        process.WaitForExit();
      }
    }

    /// <summary>
    /// Actions to execute to update the project.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Sets the 'SignAssembly' project property.
      this.SetProjectProperty(Resources.SignAssemblyProjectProperty, true.ToString());

      // Sets the 'AssemblyOriginatorKeyFile' project property.
      this.SetProjectProperty(Resources.AssemblyOriginatorKeyFileProjectProperty, this.RelativePathToQualityFile);
    }

    #endregion
  }
}
