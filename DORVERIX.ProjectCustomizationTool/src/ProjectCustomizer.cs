namespace DORVERIX.ProjectCustomizationTool
{
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ProjectCustomizationTool.Tools;

  /// <summary>
  /// What the IDE calls when the user asks to customize a project.
  /// </summary>
  public static class ProjectCustomizer
  {
    /// <summary>
    /// Runs every tool on a project, then saves it.
    /// </summary>
    /// <param name="project">The IDE project.</param>
    /// <param name="pane">The output pane the tools write to.</param>
    public static void Customize(EnvDTE.Project project, EnvDTE.OutputWindowPane pane)
    {
      using (var monitor = new ProjectMonitor(project, new OutputWindowPaneLogger(pane)))
      {
        monitor.Update<NameSpacer>();
        monitor.Update<CompanySetter>();
        monitor.Update<CLSCompliantSetter>();
        monitor.Update<AssemblySigner>();
        monitor.Update<IconSetter>();
        monitor.Update<CodeAnalysisEnabler>();
        monitor.Update<CodeAnalysisRuleSetter>();
        monitor.Update<CodeAnalysisDictionaryCustomizer>();
        monitor.Update<DocumentationFileSetter>();
        monitor.Update<NoCodeAnalysisConfigurationRegister>();
        monitor.Update<EntLibLogging>();
      }
    }
  }
}
