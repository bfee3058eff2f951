namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  using System;
  using EnvDTE;

  /// <summary>
  /// Logger that writes to a pane of the IDE's output window.
  /// </summary>
  public sealed class OutputWindowPaneLogger : ILogger
  {
    /// <summary>
    /// The pane written to.
    /// </summary>
    private readonly OutputWindowPane pane;

    /// <summary>
    /// Initializes a new instance of the <see cref="OutputWindowPaneLogger"/> class.
    /// </summary>
    /// <param name="pane">The pane to write to.</param>
    public OutputWindowPaneLogger(OutputWindowPane pane)
    {
      if (pane == null)
      {
        throw new ArgumentNullException("pane");
      }

      this.pane = pane;
    }

    /// <summary>
    /// Writes a line.
    /// </summary>
    /// <param name="message">The message to write.</param>
    public void WriteLine(string message)
    {
      this.pane.OutputString(message + Environment.NewLine);
    }
  }
}
