namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  using System.IO;
  using DORVERIX.ProjectCustomizationTool.Properties;
  using NuGet;

  /// <summary>
  /// Installs NuGet packages into the packages folder of the solution.
  /// </summary>
  public sealed class NuGetHelper
  {
    /// <summary>
    /// Initializes static members of the <see cref="NuGetHelper"/> class.
    /// </summary>
    static NuGetHelper()
    {
      Current = new NuGetHelper();
    }

    /// <summary>
    /// Prevents a default instance of the <see cref="NuGetHelper"/> class from being created.
    /// </summary>
    private NuGetHelper()
    {
    }

    /// <summary>
    /// Gets the one instance.
    /// </summary>
    public static NuGetHelper Current { get; private set; }

    /// <summary>
    /// Gets the packages folder of the last install, where dependencies are looked up.
    /// </summary>
    public IPackageRepository LocalRepository { get; private set; }

    /// <summary>
    /// Installs a package and its dependencies from the sources of the NuGet.Config files found from the solution folder up.
    /// </summary>
    /// <param name="packageId">The id of the package.</param>
    /// <param name="project">The project the package is for.</param>
    /// <param name="logger">The logger.</param>
    /// <returns>The installed package.</returns>
    public IPackage InstallPackage(string packageId, Microsoft.Build.Evaluation.Project project, ILogger logger)
    {
      var solutionFolder = Directory.GetParent(project.DirectoryPath).FullName;
      var settings = Settings.LoadDefaultSettings(new PhysicalFileSystem(solutionFolder), null, null);
      var repository = new PackageSourceProvider(settings).CreateAggregateRepository(PackageRepositoryFactory.Default, true);
      var packagesPath = PackagesPath(project);
      var manager = new PackageManager(repository, packagesPath);

      logger.WriteLine(string.Format("Installing NuGet package '{0}' into {1}", packageId, packagesPath));
      manager.InstallPackage(packageId);
      this.LocalRepository = manager.LocalRepository;
      var result = manager.LocalRepository.FindPackage(packageId);
      logger.WriteLine(string.Format("Installed NuGet package '{0}' {1}", result.Id, result.Version));
      return result;
    }

    /// <summary>
    /// Gets the packages folder of the solution of a project.
    /// </summary>
    /// <param name="project">The project.</param>
    /// <returns>The full path of the packages folder.</returns>
    internal static string PackagesPath(Microsoft.Build.Evaluation.Project project)
    {
      return Path.Combine(Directory.GetParent(project.DirectoryPath).FullName, Resources.PackagesFolderName);
    }
  }
}
