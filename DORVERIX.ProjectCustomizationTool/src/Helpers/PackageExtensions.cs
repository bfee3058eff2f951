namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using NuGet;

  /// <summary>
  /// Extension methods for the installed NuGet packages.
  /// </summary>
  public static class PackageExtensions
  {
    /// <summary>
    /// Gets the package and all its dependencies, from the packages folder.
    /// </summary>
    /// <param name="package">The installed package.</param>
    /// <returns>The package, then its dependencies.</returns>
    public static IEnumerable<IPackage> GetAllPackages(this IPackage package)
    {
      var result = new List<IPackage> { package };
      for (var index = 0; index < result.Count; index++)
      {
        foreach (var dependency in result[index].DependencySets.SelectMany(set => set.Dependencies))
        {
          var found = NuGetHelper.Current.LocalRepository.ResolveDependency(dependency, true, true);
          if (found != null && !result.Any(item => item.Id == found.Id))
          {
            result.Add(found);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Gets the install folder of a package.
    /// </summary>
    /// <param name="package">The installed package.</param>
    /// <param name="project">The project whose solution holds the packages folder.</param>
    /// <returns>The full path of the install folder.</returns>
    public static string FullPath(this IPackage package, Microsoft.Build.Evaluation.Project project)
    {
      return new DefaultPackagePathResolver(NuGetHelper.PackagesPath(project)).GetInstallPath(package);
    }

    /// <summary>
    /// Gets the file name of an assembly without its extension.
    /// </summary>
    /// <param name="assembly">The assembly of a package.</param>
    /// <returns>The short name.</returns>
    public static string ShortName(this IPackageAssemblyReference assembly)
    {
      return Path.GetFileNameWithoutExtension(assembly.Name);
    }

    /// <summary>
    /// Gets the full path of an assembly in the install folder of its package.
    /// </summary>
    /// <param name="assembly">The assembly of the package.</param>
    /// <param name="project">The project whose solution holds the packages folder.</param>
    /// <param name="package">The installed package.</param>
    /// <returns>The full path of the assembly.</returns>
    public static string GetFullPath(this IPackageAssemblyReference assembly, Microsoft.Build.Evaluation.Project project, IPackage package)
    {
      return Path.Combine(package.FullPath(project), assembly.Path);
    }
  }
}
