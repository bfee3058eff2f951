namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using EnvDTE;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to set the code analysis rule set.
  /// </summary>
  public sealed class CodeAnalysisRuleSetter : ProjectUpdaterFromQualityFileBase
  {
    /// <summary>
    /// The name of the quality file.
    /// </summary>
    protected override string QualityFileName
    {
      get
      {
        return Resources.CodeAnalysisRulesetFileName;
      }
    }

    /// <summary>
    /// Copies the rule set file from the resources to the deposit folder.
    /// </summary>
    protected override void InternalCreateQualityFile()
    {
      // Copied only when missing from the deposit folder, so a locally edited rule set is kept.
      this.CopyFile(this.ResourceQualityFileFullPath, this.QualityFileFullPath);
    }

    /// <summary>
    /// Actions to execute to update the project.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Sets the 'CodeAnalysisRuleSet' project property.
      this.SetProjectProperty(Resources.CodeAnalysisRuleSetProjectProperty, this.RelativePathToQualityFile);
    }
  }
}
