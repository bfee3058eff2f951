namespace DORVERIX.ProjectCustomizationTool
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using Microsoft.Build.Evaluation;
  using NuGet;
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ToolBox.IO;

  /// <summary>
  /// Base class to update project.
  /// </summary>
  public abstract class ProjectUpdaterBase : ProjectToolBase
  {
    /// <summary>
    /// Sets the project property.
    /// </summary>
    /// <param name="name">The name of the property.</param>
    /// <param name="unevaluatedValue">The unevaluated value of the property.</param>
    /// <returns>The added item; <c>null</c> if the default value has not changed.</returns>
    protected ProjectProperty SetProjectProperty(string name, string unevaluatedValue)
    {
      // Stays null when the evaluated value already equals the requested one, so callers cannot
      // tell "unchanged" from a failed set; the comparison is exact and case-sensitive, so "true"
      // against "True" counts as a change.
      ProjectProperty result = null;

      // Gets the current value.
      var value = this.CurrentProject.GetPropertyValue(name);
      // Check if the value has changed.
      if (value != unevaluatedValue)
      {
        // Updates the value.
        this.Monitor.Logger.WriteLine(string.Format("Setting project property '{0}' to '{1}'.", name, unevaluatedValue));
        // SetProperty writes the unevaluated value into the project XML; the change is only
        // persisted when the monitor saves the project on dispose.
        result = this.CurrentProject.SetProperty(name, unevaluatedValue);
      }

      return result;
    }

    /// <summary>
    /// Adds the item if not already added.
    /// </summary>
    /// <param name="itemType">The type of the item to add.</param>
    /// <param name="unevaluatedInclude">The unevaluated string containing the include.</param>
    /// <returns>The added item; <c>null</c> if item already exists.</returns>
    protected IList<ProjectItem> AddItemAsLink(string itemType, string unevaluatedInclude)
    {
      IList<ProjectItem> result = null;

      // Check if the item already exists.
      var items = this.CurrentProject.GetItems(itemType).Where(x => string.Equals(x.UnevaluatedInclude, unevaluatedInclude));
      if (items == null
        || items.Count() <= 0)
      {
        this.Monitor.Logger.WriteLine(string.Format("Adding linked item '{0}'", unevaluatedInclude));
        // AddItem may return several items when the include expands to more than one, so the link
        // metadata is set on each.
        result = this.CurrentProject.AddItem(itemType, unevaluatedInclude);

        // Sets the link metadata.
        var fileName = Path.GetFileName(unevaluatedInclude);
        foreach (var item in result)
        {
          // The link shows the file at the project root under its bare file name, e.g.
          // "..\Deposit\Custom.xml" appears as "Custom.xml".
          item.SetMetadataValue(ProjectCustomizationTool.Properties.Resources.LinkProjectMetadata, fileName);
        }
      }

      return result;
    }

    /// <summary>
    /// Adds the item if not already added.
    /// </summary>
    /// <param name="package">The package.</param>
    /// <param name="assembly">The item.</param>
    /// <returns>The added item; <c>null</c> if item already exists.</returns>
    protected IList<ProjectItem> AddReference(IPackage package, IPackageAssemblyReference assembly)
    {
      if (package == null)
      {
        throw new ArgumentNullException("package");
      }

      if (assembly == null)
      {
        throw new ArgumentNullException("item");
      }

      IList<ProjectItem> result = null;

      // Check if the item already exists.
      var shortName = assembly.ShortName();
      // Only a reference whose include text matches the short name exactly, with ordinal case,
      // counts as already present.
      var items = this.CurrentProject.GetItems(ProjectCustomizationTool.Properties.Resources.ReferenceProjectItemType).Where(x => string.Equals(x.UnevaluatedInclude, shortName));
      if (items == null
        || items.Count() <= 0)
      {
        this.Monitor.Logger.WriteLine(string.Format("Adding reference to '{0}'", shortName));
        // The reference include is the assembly short name; the HintPath below points the build at
        // the package copy.
        result = this.CurrentProject.AddItem(ProjectCustomizationTool.Properties.Resources.ReferenceProjectItemType, shortName);

        // Sets the HintPath metadata.
        var value = PathHelper.BuildRelative(Directory.GetParent(this.CurrentProject.FullPath).FullName, assembly.GetFullPath(this.CurrentProject, package));
        foreach (var item in result)
        {
          item.SetMetadataValue(ProjectCustomizationTool.Properties.Resources.HintPathProjectReferenceMetadata, value);
        }
      }

      return result;
    }
  }
}
