namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  /// <summary>
  /// What the tools read of the monitor that updates a project.
  /// </summary>
  public interface IProjectMonitor
  {
    /// <summary>
    /// Gets the current project.
    /// </summary>
    Microsoft.Build.Evaluation.Project CurrentProject { get; }

    /// <summary>
    /// The instance of the logger.
    /// </summary>
    ILogger Logger { get; }

    /// <summary>
    /// The instance of the EnvDTE Project being updated.
    /// </summary>
    EnvDTE.Project Source { get; }
  }
}
