namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System.Linq;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to set the CLSCompliant attribute in the AssemblyInfo.cs file.
  /// </summary>
  public sealed class CLSCompliantSetter : SingleLineFileUpdaterBase
  {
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
    /// Gets the search pattern.
    /// </summary>
    protected override string SearchPattern
    {
      get
      {
        return Resources.CLSCompliantAssemblyInfoMarkSearchPattern;
      }
    }

    /// <summary>
    /// Gets the replace line with.
    /// </summary>
    protected override string ReplaceLineWith
    {
      get
      {
        return Resources.CLSCompliantAssemblyInfoMark;
      }
    }

    /// <summary>
    /// Gets the comment to add before replace pattern.
    /// </summary>
    protected override string CommentToAddBeforeReplacePattern
    {
      get
      {
        return Resources.CLSCompliantAssemblyInfoMarkComment;
      }
    }

    /// <summary>
    /// Gets the boolean value defining if the line is allowed to be updated or not.
    /// </summary>
    protected override bool IsAllowedUpdatingLine
    {
      get
      {
        // False means an existing CLSCompliant line is left as it is and the line is only added
        // when missing.
        return false;
      }
    }
    
    /// <summary>
    /// Actions to execute to update the project.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Modeling projects are skipped, so their assembly info is never touched.
      if (!this.ProjectTypes.Contains(EProjectType.Modeling))
      {
        base.InternalUpdate();
      }
    }
  }
}
