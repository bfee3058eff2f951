// Stand-in for the IDE's project (EnvDTE.Project): the IDE can't run here, so it stands for a
// project file on disk. Members nothing calls throw NotSupportedException.
namespace VisualStudio
{
  using System;
  using System.IO;
  using EnvDTE;

  /// <summary>
  /// A project over a project file on disk.
  /// </summary>
  public sealed class Project : EnvDTE.Project
  {
    /// <summary>
    /// Initializes static members of the <see cref="Project"/> class: points MSBuild at Mono's
    /// toolset, xbuild.exe beside mscorlib.dll, when it is unset, as the IDE gives the add-in its MSBuild.
    /// </summary>
    static Project()
    {
      if (Environment.GetEnvironmentVariable("MSBUILD_EXE_PATH") == null)
      {
        Environment.SetEnvironmentVariable("MSBUILD_EXE_PATH", Path.Combine(Path.GetDirectoryName(typeof(object).Assembly.Location), "xbuild.exe"));
      }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Project"/> class.
    /// </summary>
    /// <param name="fileName">The path of the project file.</param>
    public Project(string fileName)
    {
      this.FullName = Path.GetFullPath(fileName);
      this.ConfigurationManager = new ConfigurationManager();
    }

    /// <summary>
    /// Gets the full path of the project file.
    /// </summary>
    public string FullName { get; private set; }

    /// <summary>
    /// Gets the configuration manager.
    /// </summary>
    public EnvDTE.ConfigurationManager ConfigurationManager { get; private set; }

    /// <summary>Not supported by the stand-in.</summary>
    public CodeModel CodeModel { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public Projects Collection { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public DTE DTE { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public string ExtenderCATID { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public object ExtenderNames { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public string FileName { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public Globals Globals { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public bool IsDirty { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public string Kind { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public string Name { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public object Object { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public ProjectItem ParentProjectItem { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public ProjectItems ProjectItems { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public Properties Properties { get { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public bool Saved { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

    /// <summary>Not supported by the stand-in.</summary>
    public string UniqueName { get { throw new NotSupportedException(); } }

    /// <summary>
    /// Saves the project: nothing to do, the file is on disk.
    /// </summary>
    /// <param name="FileName">The file name; unused.</param>
    public void Save(string FileName = "")
    {
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void SaveAs(string NewFileName)
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public void Delete()
    {
      throw new NotSupportedException();
    }

    /// <summary>Not supported by the stand-in.</summary>
    public object get_Extender(string ExtenderName)
    {
      throw new NotSupportedException();
    }
  }
}
