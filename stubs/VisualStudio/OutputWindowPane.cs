// Stand-in for the IDE's output pane (EnvDTE.OutputWindowPane): the IDE can't run here, so it
// prints to standard output. Members nothing calls throw NotSupportedException.
namespace VisualStudio
{
  using System;
  using EnvDTE;

  /// <summary>
  /// An output pane that prints to standard output.
  /// </summary>
  public sealed class OutputWindowPane : EnvDTE.OutputWindowPane
  {
    /// <summary>Not supported by the stand-in.</summary>
    public OutputWindowPanes Collection { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public DTE DTE { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public string Guid { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public string Name { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public TextDocument TextDocument { get { throw new NotSupportedException(); } }

    /// <summary>
    /// Prints a text.
    /// </summary>
    /// <param name="Text">The text.</param>
    public void OutputString(string Text)
    {
      Console.Write(Text);
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void Activate()
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void Clear()
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void ForceItemsToTaskList()
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void OutputTaskItemString(string Text, vsTaskPriority Priority, string SubCategory, vsTaskIcon Icon, string FileName, int Line, string Description, bool Force)
    {
      throw new NotSupportedException();
    }
  }
}
