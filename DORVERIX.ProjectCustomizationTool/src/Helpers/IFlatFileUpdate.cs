namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  /// <summary>
  /// A tool that edits the project file itself, once the project has been saved.
  /// </summary>
  public interface IFlatFileUpdate
  {
    /// <summary>
    /// Performs the configured actions to update the project file.
    /// </summary>
    void Update();
  }
}
