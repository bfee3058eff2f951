namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ProjectCustomizationTool.Properties;
  using DORVERIX.ToolBox.Linq;
  using NuGet;

  /// <summary>
  /// Class to add the Enterprise Library logging package and its references to the project.
  /// </summary>
  public sealed class EntLibLogging : ProjectUpdaterBase
  {
    /// <summary>
    /// Actions to execute to update the project.
    /// Ensures the presence of the essential nuget packages.
    /// Adds the reference that are not automatically added when using EntLib.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Installing brings the package and its dependencies into the solution packages folder.
      var package = NuGetHelper.Current.InstallPackage(Resources.EnterpriseLibraryLoggingNuGetPackageId, this.CurrentProject, this.Monitor.Logger);
      foreach (var item in package.GetAllPackages())
      {
        // Each package folder is added to source control so the references resolve on other
        // machines.
        SourceControlHelper.Add(item.FullPath(CurrentProject), this.Monitor.Logger);
        // References are added for every package in the graph, dependencies included; ones already
        // present are skipped.
        item.AssemblyReferences.ForEach(x => this.AddReference(item, x));
      }
    }
  }
}
