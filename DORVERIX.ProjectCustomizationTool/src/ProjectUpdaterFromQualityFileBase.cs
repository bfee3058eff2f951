namespace DORVERIX.ProjectCustomizationTool
{
  using System.IO;
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ProjectCustomizationTool.Properties;
  using DORVERIX.ToolBox.IO;

  /// <summary>
  /// Base class to update project from an external file.
  /// </summary>
  public abstract class ProjectUpdaterFromQualityFileBase : ProjectUpdaterBase
  {
    /// <summary>
    /// The name of the quality file.
    /// </summary>
    protected abstract string QualityFileName
    {
      get;
    }

    /// <summary>
    /// The full path to the quality file.
    /// </summary>
    public string QualityFileFullPath
    {
      get
      {
        // The deposit folder sits under the solution root, so every project in the solution shares
        // one copy of each quality file.
        return Path.Combine(this.DepositFullPath, this.QualityFileName);
      }
    }

    /// <summary>
    /// The relative path from the project to the quality file.
    /// </summary>
    protected string RelativePathToQualityFile
    {
      get
      {
        // The solution root is the folder above the project's folder, so one ".." reaches the
        // deposit folder.
        return Path.Combine("..", Path.Combine(DepositFolderName, this.QualityFileName));
      }
    }

    /// <summary>
    /// The full path to quality file in the resources.
    /// </summary>
    protected string ResourceQualityFileFullPath
    {
      get
      {
        return PathHelper.BuildFullPathToResource(this.QualityFileName);
      }
    }

    /// <summary>
    /// The name of the folder that contains the quality folder and its files.
    /// </summary>
    protected static string DepositFolderName
    {
      get
      {
        return Resources.DepositFolderName;
      }
    }

    /// <summary>
    /// The full path to the folder that contains the quality folder and its files.
    /// </summary> 
    protected string DepositFullPath
    {
      get;
      private set;
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    protected override void InternalInitialize()
    {
      // The base initialization runs first because SolutionRoot, used just below, is set up there.
      base.InternalInitialize();

      // Computes the deposit full path.
      this.DepositFullPath = Path.Combine(this.SolutionRoot.FullName, DepositFolderName);
    }

    /// <summary>
    /// Actions to execute that happen just before the update.
    /// </summary>
    protected override sealed void BeforeUpdate()
    {
      // Sealed so every derived tool gets the file creation step before its InternalUpdate runs.
      base.BeforeUpdate();

      // Check if the quality file doesn't exist.
      if (!File.Exists(this.QualityFileFullPath))
      {
        // Check if the deposit folder doesn't exist.
        if (!Directory.Exists(this.DepositFullPath))
        {
          // Creates the deposit folder.
          this.Monitor.Logger.WriteLine(string.Format("Creating folder {0}", this.DepositFullPath));
          // CreateDirectory also creates any missing parent folders.
          Directory.CreateDirectory(this.DepositFullPath);
        }

        // Creates the quality file in it.
        this.InternalCreateQualityFile();
        // The new file is added to source control only when it was created in this run.
        SourceControlHelper.Add(this.QualityFileFullPath, this.Monitor.Logger);
      }
    }

    /// <summary>
    /// Creates the quality file in the deposit folder.
    /// </summary>
    protected abstract void InternalCreateQualityFile();

    /// <summary>
    /// Copies a file from the source to the target.
    /// </summary>
    /// <param name="source">The source file.</param>
    /// <param name="target">The target file.</param>
    protected void CopyFile(string source, string target)
    {
      this.Monitor.Logger.WriteLine(string.Format("Copying '{0}' to '{1}'", source, target));
      // File.Copy without overwrite throws if the target already exists; BeforeUpdate only calls
      // this when the target is absent.
      File.Copy(source, target);
    }
  }
}
