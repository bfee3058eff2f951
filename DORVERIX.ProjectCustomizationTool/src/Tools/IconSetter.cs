namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System.Net;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to set the application icon of the project.
  /// </summary>
  public sealed class IconSetter : ProjectUpdaterFromQualityFileBase
  {
    /// <summary>
    /// Gets the file name.
    /// </summary>
    protected override string QualityFileName
    {
      get
      {
        return Resources.IconFileName;
      }
    }

    /// <summary>
    /// Retrieves the icon file into the deposit folder.
    /// </summary>
    protected override void InternalCreateQualityFile()
    {
      // Downloaded only when the icon is not already in the deposit folder, so the download runs
      // once per solution.
      using (var client = new WebClient())
      {
        this.Monitor.Logger.WriteLine(string.Format("Retrieving icon file from {0} to {1}", Resources.IconSourcePath, this.QualityFileFullPath));
        // DownloadFile throws on any network or HTTP failure; the monitor logs it and the icon
        // property is not set.
        client.DownloadFile(Resources.IconSourcePath, this.QualityFileFullPath);
      }
    }

    /// <summary>
    /// Performs the configured actions to update the target file.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Set only after the file exists, since BeforeUpdate runs first.
      this.SetProjectProperty(Resources.ApplicationIconProjectProperty, this.RelativePathToQualityFile);
    }
  }
}
