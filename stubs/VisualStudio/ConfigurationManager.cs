// Stand-in for the IDE's configuration manager (EnvDTE.ConfigurationManager): the IDE can't run
// here, so it records and prints the configuration rows it is asked to add. Members nothing calls
// throw NotSupportedException.
namespace VisualStudio
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using EnvDTE;

  /// <summary>
  /// A configuration manager that records the rows added.
  /// </summary>
  public sealed class ConfigurationManager : EnvDTE.ConfigurationManager
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationManager"/> class.
    /// </summary>
    public ConfigurationManager()
    {
      this.AddedRows = new List<string>();
    }

    /// <summary>
    /// Gets the names of the configuration rows added.
    /// </summary>
    public IList<string> AddedRows { get; private set; }

    /// <summary>Not supported by the stand-in.</summary>
    public Configuration ActiveConfiguration { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public object ConfigurationRowNames { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public int Count { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public DTE DTE { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public object Parent { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public object PlatformNames { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public object SupportedPlatforms { get { throw new NotSupportedException(); } }

    /// <summary>
    /// Records and prints a configuration row to add.
    /// </summary>
    /// <param name="NewName">The name of the new configuration.</param>
    /// <param name="ExistingName">The configuration whose settings it copies.</param>
    /// <param name="Propagate">Whether the solution gets the configuration too.</param>
    /// <returns><c>null</c>: the stand-in has no configurations.</returns>
    public Configurations AddConfigurationRow(string NewName, string ExistingName, bool Propagate)
    {
      Console.WriteLine("Configuration '{0}' added from '{1}'.", NewName, ExistingName);
      this.AddedRows.Add(NewName);
      return null;
    }

    /// <summary>Not supported by the stand-in.</summary>
    public Configurations AddPlatform(string NewName, string ExistingName, bool Propagate)
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public Configurations ConfigurationRow(string Name)
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void DeleteConfigurationRow(string Name)
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void DeletePlatform(string Name)
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public IEnumerator GetEnumerator()
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public Configuration Item(object index, string Platform)
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public Configurations Platform(string Name)
    {
      throw new NotSupportedException();
    }
  }
}
