namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  /// <summary>
  /// A tool that updates the project through the IDE, once the project has been saved.
  /// </summary>
  public interface IEnvDteUpdate
  {
    /// <summary>
    /// Performs the configured actions to update the IDE project.
    /// </summary>
    void Update();
  }
}
