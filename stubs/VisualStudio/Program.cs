// Stand-in for the IDE (the IDE can't run here): it does the host's part and no more, calling the
// add-in for each project file named on the command line, with its output pane.
namespace VisualStudio
{
  using DORVERIX.ProjectCustomizationTool;

  /// <summary>
  /// The stand-in IDE's program.
  /// </summary>
  public static class Program
  {
    /// <summary>
    /// Customizes each project file named on the command line.
    /// </summary>
    /// <param name="args">The paths of the project files.</param>
    public static void Main(string[] args)
    {
      var pane = new OutputWindowPane();
      foreach (var path in args)
      {
        ProjectCustomizer.Customize(new Project(path), pane);
      }
    }
  }
}
