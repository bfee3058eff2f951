namespace DORVERIX.ProjectCustomizationTool
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Base class of every tool.
  /// </summary>
  public abstract class ProjectToolBase
  {
    /// <summary>
    /// The GUID of each project type, as the ProjectTypeGuids property lists them.
    /// </summary>
    private static readonly IDictionary<EProjectType, Guid> ProjectTypeGuids = new Dictionary<EProjectType, Guid>
    {
      { EProjectType.Test, new Guid("3AC096D0-A1C2-E12C-1390-A8335801FDAB") },
      { EProjectType.Modeling, new Guid("F088123C-0E9E-452A-89E6-6BA2F21D5CAC") },
    };

    #region Properties

    /// <summary>
    /// Gets the monitor that runs this tool.
    /// </summary>
    public IProjectMonitor Monitor { get; private set; }

    /// <summary>
    /// Gets the MSBuild project being updated.
    /// </summary>
    public Microsoft.Build.Evaluation.Project CurrentProject
    {
      get
      {
        return this.Monitor.CurrentProject;
      }
    }

    /// <summary>
    /// Gets the folder of the solution, the one above the project's folder.
    /// </summary>
    public DirectoryInfo SolutionRoot { get; private set; }

    /// <summary>
    /// Gets the types of the project, from its ProjectTypeGuids property.
    /// </summary>
    public IEnumerable<EProjectType> ProjectTypes
    {
      get
      {
        var guids = this.CurrentProject.GetPropertyValue(Resources.ProjectTypeGuidsProjectProperty);
        return ProjectTypeGuids.Where(pair => guids.IndexOf(pair.Value.ToString("B"), StringComparison.OrdinalIgnoreCase) >= 0).Select(pair => pair.Key).ToList();
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initializes this instance for the project of the monitor.
    /// </summary>
    /// <param name="monitor">The monitor that runs this tool.</param>
    public void Initialize(IProjectMonitor monitor)
    {
      if (monitor == null)
      {
        throw new ArgumentNullException("monitor");
      }

      this.Monitor = monitor;
      this.InternalInitialize();
    }

    /// <summary>
    /// Updates the project.
    /// </summary>
    public void Update()
    {
      this.BeforeUpdate();
      this.InternalUpdate();
    }

    /// <summary>
    /// Initializes this instance.
    /// </summary>
    protected virtual void InternalInitialize()
    {
      this.SolutionRoot = new FileInfo(this.CurrentProject.FullPath).Directory.Parent;
    }

    /// <summary>
    /// Actions to execute that happen just before the update.
    /// </summary>
    protected virtual void BeforeUpdate()
    {
    }

    /// <summary>
    /// Actions to execute to update the project.
    /// </summary>
    protected abstract void InternalUpdate();

    #endregion
  }
}
