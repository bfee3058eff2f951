/*
 * Sets up a debug-without-code-analysis build configuration in two steps. The IDE step adds the
 * configuration to the solution. The flat-file step edits that configuration's property group in
 * the project file, setting both the StyleCop and the code analysis flags to False.
 * ProjectMonitor.Dispose runs the IDE update before the flat-file one, saving the EnvDTE project
 * in between.
 */
namespace DORVERIX.ProjectCustomizationTool.Tools
{
  using System.Linq;
  using System.Xml.Linq;
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Class to set the no-code analysis build configuration.
  /// </summary>
  public sealed class NoCodeAnalysisConfigurationRegister : ProjectUpdaterBase, IFlatFileUpdate, IEnvDteUpdate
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
        var newConfig = monitor.GetConditionnedProperty(Resources.DebugWithoutCodeAnalysisConfigurationName);

        this.Monitor.Logger.WriteLine(string.Format("Declaring style cop and code analysis disabled for '{0}'", Resources.DebugWithoutCodeAnalysisConfigurationName));
        // If the element is missing it is created in the parent's namespace, and an existing one
        // is overwritten, so running this twice leaves one element with the same value.
        var styleCopEnabled = newConfig.Elements().Where(element => string.Equals(element.Name.LocalName, Resources.StyleCopEnabledProjectProperty)).FirstOrDefault();
        if (styleCopEnabled == null)
        {
          styleCopEnabled = new XElement(newConfig.Name.Namespace + Resources.StyleCopEnabledProjectProperty);
          newConfig.Add(styleCopEnabled);
        }
        // The boolean is written as "False".
        styleCopEnabled.Value = false.ToString();

        var codeanalysisEnabled = newConfig.Elements().Where(element => string.Equals(element.Name.LocalName, Resources.RunCodeAnalysisProjectProperty)).FirstOrDefault();
        if (codeanalysisEnabled == null)
        {
          codeanalysisEnabled = new XElement(newConfig.Name.Namespace + Resources.RunCodeAnalysisProjectProperty);
          newConfig.Add(codeanalysisEnabled);
        }
        codeanalysisEnabled.Value = false.ToString();
      }
    }

    /// <summary>
    /// Adds the configuration to the solution through the IDE.
    /// </summary>
    void IEnvDteUpdate.Update()
    {
      this.Monitor.Logger.WriteLine(string.Format("Trying add configuration '{0}' to solution.", Resources.DebugWithoutCodeAnalysisConfigurationName));
      // The new configuration is copied from the Debug configuration; the final true asks the IDE
      // to propagate the row to the solution configurations.
      this.Monitor.Source.ConfigurationManager.AddConfigurationRow(Resources.DebugWithoutCodeAnalysisConfigurationName, Resources.DebugConfigurationName, true);
    }
  }
}
