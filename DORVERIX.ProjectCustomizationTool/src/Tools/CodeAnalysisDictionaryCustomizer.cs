namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using Microsoft.Build.Evaluation;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to set the code analysis dictionary.
  /// </summary>
  public sealed class CodeAnalysisDictionaryCustomizer : ProjectUpdaterFromQualityFileBase
  {
    /// <summary>
    /// Gets the custom dictionary file name.
    /// </summary>
    protected override string QualityFileName
    {
      get
      {
        return Resources.CustomDictionaryFileName;
      }
    }
    
    /// <summary>
    /// Copies the custom dictionary file from the resources to the deposit folder.
    /// </summary>
    protected override void InternalCreateQualityFile()
    {
      // Shared with the rule set tool: the file is copied once from the tool resources and reused
      // by later projects.
      this.CopyFile(this.ResourceQualityFileFullPath, this.QualityFileFullPath);
    }

    /// <summary>
    /// Internals the update.
    /// Sets the code analysis dictionary and adds it to the project as a linked item.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Sets the 'CodeAnalysisDictionary' project property.
      this.SetProjectProperty(Resources.CodeAnalysisDictionaryProjectProperty, this.RelativePathToQualityFile);

      // The dictionary is linked rather than copied so every project reads the one shared file;
      // any existing item of this type stops the link from being added.
      this.AddItemAsLink(Resources.CodeAnalysisDictionaryProjectItem, this.RelativePathToQualityFile);
    }
  }
}
