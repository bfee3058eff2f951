namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System.Linq;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to set the Company Name in the AssemblyInfo.cs file.
  /// </summary>
  public sealed class CompanySetter : SingleLineFileUpdaterBase
  {
    /// <summary>
    /// Gets the search pattern.
    /// </summary>
    protected override string SearchPattern
    {
      get
      {
        return Resources.CompanyInfoMarkSearchPattern;
      }
    }

    /// <summary>
    /// Gets the replace line with.
    /// </summary>
    protected override string ReplaceLineWith
    {
      get
      {
        return Resources.CompanyInfoMark;
      }
    }

    /// <summary>
    /// Relative path to the existing file to update from the base folder.
    /// </summary>
    protected override string FileRelativePath
    {
      get
      {
        return Resources.AssemblyInfoRelativePath;
      }
    }

    /// <summary>
    /// Internals the update.
    /// </summary>
    protected override void InternalUpdate()
    {
      if (!this.ProjectTypes.Contains(EProjectType.Modeling))
      {
        base.InternalUpdate();
      }
    }
  }
}
