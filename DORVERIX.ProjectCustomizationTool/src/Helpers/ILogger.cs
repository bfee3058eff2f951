namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  /// <summary>
  /// Writes the messages of the tools.
  /// </summary>
  public interface ILogger
  {
    /// <summary>
    /// Writes a line.
    /// </summary>
    /// <param name="message">The message to write.</param>
    void WriteLine(string message);
  }
}
