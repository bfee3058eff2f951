namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to customize the namespaces of the project.
  /// </summary>
  public sealed class NameSpacer : ProjectUpdaterBase
  {
    /// <summary>
    /// Prefix for the root namespace and assmebly name property.
    /// </summary>
    private const string Prefix = "DORVERIX.";

    /// <summary>
    /// Actions to execute to update the project.
    /// </summary>
    protected override void InternalUpdate()
    {
      // Gets the current value of the root namespace.
      var rootNamespace = this.CurrentProject.GetPropertyValue(Resources.RootNamespaceProjectProperty);
      // Appends the prefix if needed.
      if (!rootNamespace.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
        this.SetProjectProperty(Resources.RootNamespaceProjectProperty, Prefix + rootNamespace);

      // Gets the current value of the assembly name.
      var assemblyName = this.CurrentProject.GetPropertyValue(Resources.AssemblyNameProjectProperty);
      // Appends the prefix if needed.
      if (!assemblyName.StartsWith(Prefix, StringComparison.OrdinalIgnoreCase))
        this.SetProjectProperty(Resources.AssemblyNameProjectProperty, Prefix + assemblyName);
    }
  }
}
