namespace DORVERIX.ProjectCustomizationTool
{
  using System.IO;
  using System.Linq;
  using System.Text.RegularExpressions;
  using DORVERIX.ProjectCustomizationTool.Helpers;

  /// <summary>
  /// Base class to set one line of a file of the project.
  /// </summary>
  public abstract class SingleLineFileUpdaterBase : ProjectToolBase
  {
    #region Properties

    /// <summary>
    /// Relative path to the existing file to update from the base folder.
    /// </summary>
    protected abstract string FileRelativePath { get; }

    /// <summary>
    /// Gets the search pattern.
    /// </summary>
    protected abstract string SearchPattern { get; }

    /// <summary>
    /// Gets the replace line with.
    /// </summary>
    protected abstract string ReplaceLineWith { get; }

    /// <summary>
    /// Gets the comment to add before replace pattern; <c>null</c> for none.
    /// </summary>
    protected virtual string CommentToAddBeforeReplacePattern
    {
      get
      {
        return null;
      }
    }

    /// <summary>
    /// Gets the boolean value defining if the line is allowed to be updated or not.
    /// </summary>
    protected virtual bool IsAllowedUpdatingLine
    {
      get
      {
        return true;
      }
    }

    #endregion

    /// <summary>
    /// Replaces the line that matches the search pattern, or adds it when there is none.
    /// </summary>
    protected override void InternalUpdate()
    {
      var path = Path.Combine(Path.GetDirectoryName(this.CurrentProject.FullPath), this.FileRelativePath);
      var lines = File.ReadAllLines(path).ToList();
      var index = lines.FindIndex(line => Regex.IsMatch(line, this.SearchPattern));
      if (index >= 0)
      {
        if (!this.IsAllowedUpdatingLine || lines[index] == this.ReplaceLineWith)
        {
          return;
        }

        this.Monitor.Logger.WriteLine(string.Format("Replacing '{0}' with '{1}' in {2}", lines[index], this.ReplaceLineWith, path));
        lines[index] = this.ReplaceLineWith;
      }
      else
      {
        this.Monitor.Logger.WriteLine(string.Format("Adding '{0}' to {1}", this.ReplaceLineWith, path));
        if (this.CommentToAddBeforeReplacePattern != null)
        {
          lines.Add(this.CommentToAddBeforeReplacePattern);
        }

        lines.Add(this.ReplaceLineWith);
      }

      SourceControlHelper.CheckOut(path, this.Monitor.Logger);
      File.WriteAllLines(path, lines);
    }
  }
}
