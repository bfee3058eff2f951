namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using EnvDTE;
  using Microsoft.Build.Evaluation;

  /// <summary>
  /// Class to update a project.
  /// </summary>
  public sealed class ProjectMonitor : IDisposable, IProjectMonitor
  {
    #region Fields

    /// <summary>
    /// The flat file updates.
    /// </summary>
    private IList<IFlatFileUpdate> FlatFileUpdates;

    /// <summary>
    /// The EnvDTE project reference updates.
    /// </summary>
    private IList<IEnvDteUpdate> EnvDteUpdates;

    /// <summary>
    /// bool defining if the intance has been disposed or not.
    /// </summary>
    private bool isDisposed = false;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the current project.
    /// </summary>
    public Microsoft.Build.Evaluation.Project CurrentProject { get; private set; }

    /// <summary>
    /// The instance of the logger.
    /// </summary>
    public ILogger Logger { get; private set; }

    /// <summary>
    /// The instance of the EnvDTE Project being updated.
    /// </summary>
    public EnvDTE.Project Source { get; private set; }

    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectMonitor"/> class.
    /// </summary>
    /// <param name="source">The EnvDTE project.</param>
    /// <param name="logger">The instance of the Logger to use.</param>
    public ProjectMonitor(EnvDTE.Project source, ILogger logger)
    {
      if (source == null)
      {
        throw new ArgumentNullException("source");
      }

      if (logger == null)
      {
        throw new ArgumentNullException("logger");
      }

      this.Source = source;
      this.Logger = logger;

      this.FlatFileUpdates = new List<IFlatFileUpdate>();
      this.EnvDteUpdates = new List<IEnvDteUpdate>();
      // The project is loaded from disk here, so changes made in the IDE but not yet saved are not
      // seen.
      this.CurrentProject = new Microsoft.Build.Evaluation.Project(this.Source.FullName);

      // Checks out the project if needed.
      SourceControlHelper.CheckOut(this.CurrentProject.FullPath, this.Logger);
    }

    #region IDisposable Members

    /// <summary>
    /// Release resources in synchronous way.
    /// </summary>
    public void Dispose()
    {
      // Disposing is what commits the work: save, IDE updates, then raw file edits, in that order.
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Clean up all resources being used.
    /// </summary>
    /// <param name="disposing">bool value defining if the call has been triggered from 'Dispose' method or not.</param>
    private void Dispose(bool disposing)
    {
      if (!this.isDisposed)
      {
        if (disposing)
        {
          // Save the changes to the project.
          this.CurrentProject.Save();

          // The IDE project is saved only when an IDE tool ran, to avoid a needless save and
          // reload.
          if (this.EnvDteUpdates.Count() > 0)
          {
            foreach (var update in this.EnvDteUpdates)
            {
              update.Update();
            }
            this.Source.Save();
          }

          // Run flat file updates.
          foreach (var update in this.FlatFileUpdates)
          {
            update.Update();
          }

          // Unloaded so that the project, edited on disk, can be loaded again.
          ProjectCollection.GlobalProjectCollection.UnloadProject(this.CurrentProject);
        }

        // Set even when disposing is false, so a second Dispose does nothing.
        this.isDisposed = true;
      }
    }

    #endregion

    /// <summary>
    /// Updates this instance with a tool of the specified instance type.
    /// </summary>
    /// <typeparam name="T">The type of the tool to use.</typeparam>
    /// <returns>
    /// An instance of a class that implements the ProjectUpdaterBase class;
    /// <c>null</c> if conversion to T has failed.
    /// </returns>    
    public T Update<T>() where T : ProjectToolBase, new()
    {
      // Any failure in creating, initializing or updating is logged and swallowed, so one tool
      // cannot stop the others.
      T result = null;

      try
      {
        result = new T();

        var envDteUpdate = result as IEnvDteUpdate;
        if (envDteUpdate != null)
        {
          // Registered before Update runs, so a tool that then fails still has its deferred
          // updates run at dispose.
          this.EnvDteUpdates.Add(envDteUpdate);
        }

        // Checks if the result implements the IFlatFileUpdate interface.
        var flatFileUpdate = result as IFlatFileUpdate;
        if (flatFileUpdate != null)
        {
          this.FlatFileUpdates.Add(flatFileUpdate);
        }

        // Intializes the result of the update.
        result.Initialize(this);
        result.Update();
      }
      catch (Exception ex)
      {
        this.Logger.WriteLine(ex.ToString());
      }

      return result;
    }
  }
}
