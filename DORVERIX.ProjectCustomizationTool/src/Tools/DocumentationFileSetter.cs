/*
 * Fills in the documentation output of the Release configuration by editing the project file
 * directly. The MSBuild-side InternalUpdate does nothing; the work sits in the explicit
 * IFlatFileUpdate.Update. ProjectMonitor only runs that method on Dispose, after it has saved the
 * evaluated project. For test projects the DocumentationFile element is removed; for all others it
 * is created if absent and pointed at the root namespace's XML file under the configuration's
 * OutputPath.
 */
namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Xml.Linq;
  using EnvDTE;
  using Microsoft.Build.Construction;
  using Microsoft.Build.Evaluation;
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to declare the documentation configuration.
  /// </summary>
  public sealed class DocumentationFileSetter : ProjectUpdaterBase, IFlatFileUpdate
  {
    /// <summary>
    /// Actions to execute to update the project.
    /// </summary>
    protected override void InternalUpdate()
    {
    }

    /// <summary>
    /// Performs the configured actions to update the target file.
    /// </summary>
    void IFlatFileUpdate.Update()
    {
      using (var monitor = new FlatProjectFileUpdateMonitor(this, this.Monitor.Logger))
      {
        var releaseConfiguration = monitor.GetConditionnedProperty(Resources.ReleaseConfigurationName);
        // Elements are matched on local name only, so the MSBuild XML namespace does not affect
        // the lookup; only the first match is used.
        var documentationFile = releaseConfiguration.Elements().Where(element => string.Equals(element.Name.LocalName, Resources.DocumentationFileProjectProperty)).FirstOrDefault();

        // Test projects get their documentation output removed instead of declared.
        if (this.ProjectTypes.Contains(EProjectType.Test))
        {
          if (documentationFile != null)
          {
            this.Monitor.Logger.WriteLine(string.Format("Removing documentation in configuration '{0}'", Resources.ReleaseConfigurationName));
            documentationFile.Remove();
          }
        }
        else
        {          
          this.Monitor.Logger.WriteLine(string.Format("Declaring documentation in configuration '{0}'", Resources.ReleaseConfigurationName));

          if (documentationFile == null)
          {
            // Giving the new element its parent's namespace keeps it in the MSBuild namespace
            // rather than in no namespace.
            documentationFile = new XElement(releaseConfiguration.Name.Namespace + Resources.DocumentationFileProjectProperty);
            releaseConfiguration.Add(documentationFile);
          }

          // OutputPath is read from this same configuration group, not from the evaluated project.
          var outputPath = releaseConfiguration.Elements().Where(element => string.Equals(element.Name.LocalName, Resources.OutputPathProjectProperty)).FirstOrDefault();
          var rootNamespace = this.CurrentProject.GetPropertyValue(Resources.RootNamespaceProjectProperty);
          // The name follows the root namespace, e.g. OutputPath "bin\Release\" and root namespace
          // "DORVERIX.Core" give "bin\Release\DORVERIX.Core.xml".
          documentationFile.Value = Path.Combine(outputPath.Value, rootNamespace + ".xml");
        }
      }
    }
  }
}
