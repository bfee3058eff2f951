namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System.Linq;
  using EnvDTE;
  using DORVERIX.ProjectCustomizationTool.Properties;
  using DORVERIX.ToolBox.IO;

  /// <summary>
  /// Class to customize the project build by enabling code analysis.
  /// </summary>
  public sealed class CodeAnalysisEnabler : ProjectUpdaterBase
  {
    /// <summary>
    /// Details of any actions this tool performs.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Sets the enable code analysis property.
      var performCodeAnalysis = !this.ProjectTypes.Contains(EProjectType.Test);
      this.SetProjectProperty(Resources.RunCodeAnalysisProjectProperty, performCodeAnalysis.ToString());
    }
  }
}
