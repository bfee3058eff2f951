namespace DORVERIX.ProjectCustomizationTool.Helpers
{
  using System;
  using System.Linq;
  using System.Xml.Linq;
  using DORVERIX.ProjectCustomizationTool.Properties;

  /// <summary>
  /// Edits the project file as XML, and saves it on dispose.
  /// </summary>
  public sealed class FlatProjectFileUpdateMonitor : IDisposable
  {
    /// <summary>
    /// The path of the project file.
    /// </summary>
    private readonly string path;

    /// <summary>
    /// The logger.
    /// </summary>
    private readonly ILogger logger;

    /// <summary>
    /// The project file.
    /// </summary>
    private readonly XDocument document;

    /// <summary>
    /// Initializes a new instance of the <see cref="FlatProjectFileUpdateMonitor"/> class.
    /// </summary>
    /// <param name="tool">The tool whose project file is edited.</param>
    /// <param name="logger">The logger.</param>
    public FlatProjectFileUpdateMonitor(ProjectToolBase tool, ILogger logger)
    {
      if (tool == null)
      {
        throw new ArgumentNullException("tool");
      }

      if (logger == null)
      {
        throw new ArgumentNullException("logger");
      }

      this.path = tool.CurrentProject.FullPath;
      this.logger = logger;
      this.document = XDocument.Load(this.path);
    }

    /// <summary>
    /// Gets the property group of a configuration, added after the last property group when there is none.
    /// </summary>
    /// <param name="configuration">The name of the configuration.</param>
    /// <returns>The property group whose condition selects the configuration.</returns>
    public XElement GetConditionnedProperty(string configuration)
    {
      var condition = string.Format(Resources.ConfigurationCondition, configuration);
      var groups = this.document.Root.Elements().Where(element => element.Name.LocalName == Resources.PropertyGroupProjectElement).ToList();
      var result = groups.FirstOrDefault(group => RemoveWhiteSpaces((string)group.Attribute("Condition")) == RemoveWhiteSpaces(condition));
      if (result == null)
      {
        this.logger.WriteLine(string.Format("Adding property group for configuration '{0}'", configuration));
        result = new XElement(this.document.Root.Name.Namespace + Resources.PropertyGroupProjectElement, new XAttribute("Condition", condition));
        groups.Last().AddAfterSelf(result);
      }

      return result;
    }

    /// <summary>
    /// Saves the project file.
    /// </summary>
    public void Dispose()
    {
      this.logger.WriteLine(string.Format("Saving {0}", this.path));
      this.document.Save(this.path);
    }

    /// <summary>
    /// Removes the white spaces of a text.
    /// </summary>
    /// <param name="text">The text; may be <c>null</c>.</param>
    /// <returns>The text without white spaces.</returns>
    private static string RemoveWhiteSpaces(string text)
    {
      return string.Concat((text ?? string.Empty).Where(character => !char.IsWhiteSpace(character)));
    }
  }
}
