[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace DORVERIX.ProjectCustomizationTool.Tests
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Net;
  using DORVERIX.ProjectCustomizationTool.Helpers;
  using DORVERIX.ProjectCustomizationTool.Tools;
  using Microsoft.Build.Evaluation;
  using NuGet;
  using Xunit;

  /// <summary>
  /// Runs the tools as the program joins them, on a fresh copy of the test solution.
  /// </summary>
  public sealed class ToolTests : IDisposable
  {
    /// <summary>
    /// The icon served at the icon source path.
    /// </summary>
    private static readonly byte[] Icon = { 0, 0, 1, 0 };

    /// <summary>
    /// The copy of the test solution.
    /// </summary>
    private readonly string solution = Path.Combine(Path.GetTempPath(), "dorverix-" + Guid.NewGuid().ToString("N"));

    /// <summary>
    /// What the output pane printed.
    /// </summary>
    private readonly StringWriter output = new StringWriter();

    /// <summary>
    /// The standard output, restored on dispose.
    /// </summary>
    private readonly TextWriter console = Console.Out;

    /// <summary>
    /// Initializes a new instance of the <see cref="ToolTests"/> class.
    /// </summary>
    public ToolTests()
    {
      var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Solution");
      foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
      {
        var target = this.solution + file.Substring(source.Length);
        Directory.CreateDirectory(Path.GetDirectoryName(target));
        File.Copy(file, target);
      }

      Console.SetOut(this.output);
    }

    /// <summary>
    /// Gets the path of the project file.
    /// </summary>
    private string ProjectPath
    {
      get
      {
        return Path.Combine(this.solution, "Sample", "Sample.csproj");
      }
    }

    /// <summary>
    /// Gets the path of the AssemblyInfo.cs file.
    /// </summary>
    private string AssemblyInfoPath
    {
      get
      {
        return Path.Combine(this.solution, "Sample", "Properties", "AssemblyInfo.cs");
      }
    }

    /// <summary>
    /// Restores the standard output and removes the copy of the test solution.
    /// </summary>
    public void Dispose()
    {
      Console.SetOut(this.console);
      Directory.Delete(this.solution, true);
    }

    /// <summary>
    /// NameSpacer prefixes the root namespace and the assembly name.
    /// </summary>
    [Fact]
    public void NameSpacerPrefixesNamespace()
    {
      this.Run(monitor => monitor.Update<NameSpacer>());

      Assert.Equal("DORVERIX.Sample", this.Evaluate().GetPropertyValue("RootNamespace"));
      Assert.Equal("DORVERIX.Sample", this.Evaluate().GetPropertyValue("AssemblyName"));
    }

    /// <summary>
    /// CompanySetter replaces the company line.
    /// </summary>
    [Fact]
    public void CompanySetterReplacesCompany()
    {
      this.Run(monitor => monitor.Update<CompanySetter>());

      var lines = File.ReadAllLines(this.AssemblyInfoPath);
      Assert.Contains("[assembly: AssemblyCompany(\"DORVERIX\")]", lines);
      Assert.DoesNotContain("[assembly: AssemblyCompany(\"\")]", lines);
    }

    /// <summary>
    /// CLSCompliantSetter adds the comment and the attribute.
    /// </summary>
    [Fact]
    public void CLSCompliantSetterAddsAttribute()
    {
      this.Run(monitor => monitor.Update<CLSCompliantSetter>());

      var lines = File.ReadAllLines(this.AssemblyInfoPath);
      Assert.Equal("[assembly: System.CLSCompliant(true)]", lines.Last());
      Assert.StartsWith("//", lines[lines.Length - 2]);
    }

    /// <summary>
    /// AssemblySigner signs with a key pair that sn.exe has written into the deposit folder and that is added to source control.
    /// </summary>
    [Fact]
    public void AssemblySignerSigns()
    {
      this.Run(monitor => monitor.Update<AssemblySigner>());

      var project = this.Evaluate();
      Assert.Equal("True", project.GetPropertyValue("SignAssembly"));
      Assert.Equal(Path.Combine("..", "Deposit", "Sample.snk"), project.GetPropertyValue("AssemblyOriginatorKeyFile"));
      var keyFile = new FileInfo(Path.Combine(this.solution, "Deposit", "Sample.snk"));
      Assert.True(keyFile.Length > 0);
      Assert.Contains("add: " + keyFile.FullName, this.output.ToString());
    }

    /// <summary>
    /// IconSetter downloads the icon into the deposit folder and sets it.
    /// </summary>
    [Fact]
    public void IconSetterDownloadsIcon()
    {
      using (ServeIcon())
      {
        this.Run(monitor => monitor.Update<IconSetter>());
      }

      Assert.Equal(Path.Combine("..", "Deposit", "DORVERIX.ico"), this.Evaluate().GetPropertyValue("ApplicationIcon"));
      Assert.Equal(Icon, File.ReadAllBytes(Path.Combine(this.solution, "Deposit", "DORVERIX.ico")));
    }

    /// <summary>
    /// CodeAnalysisEnabler turns code analysis on.
    /// </summary>
    [Fact]
    public void CodeAnalysisEnablerEnables()
    {
      this.Run(monitor => monitor.Update<CodeAnalysisEnabler>());

      Assert.Equal("True", this.Evaluate().GetPropertyValue("RunCodeAnalysis"));
    }

    /// <summary>
    /// CodeAnalysisRuleSetter copies the rule set into the deposit folder and sets it.
    /// </summary>
    [Fact]
    public void CodeAnalysisRuleSetterSetsRuleSet()
    {
      this.Run(monitor => monitor.Update<CodeAnalysisRuleSetter>());

      Assert.Equal(Path.Combine("..", "Deposit", "DORVERIX.ruleset"), this.Evaluate().GetPropertyValue("CodeAnalysisRuleSet"));
      Assert.Contains("<RuleSet", File.ReadAllText(Path.Combine(this.solution, "Deposit", "DORVERIX.ruleset")));
    }

    /// <summary>
    /// CodeAnalysisDictionaryCustomizer copies the dictionary, sets it and links it.
    /// </summary>
    [Fact]
    public void CodeAnalysisDictionaryCustomizerLinksDictionary()
    {
      this.Run(monitor => monitor.Update<CodeAnalysisDictionaryCustomizer>());

      var project = this.Evaluate();
      var path = Path.Combine("..", "Deposit", "CustomDictionary.xml");
      Assert.Equal(path, project.GetPropertyValue("CodeAnalysisDictionary"));
      var item = project.GetItems("CodeAnalysisDictionary").Single();
      Assert.Equal(path, item.EvaluatedInclude);
      Assert.Equal("CustomDictionary.xml", item.GetMetadataValue("Link"));
      Assert.Contains("DORVERIX", File.ReadAllText(Path.Combine(this.solution, "Deposit", "CustomDictionary.xml")));
    }

    /// <summary>
    /// DocumentationFileSetter declares the documentation file of the release configuration.
    /// </summary>
    [Fact]
    public void DocumentationFileSetterDeclaresDocumentation()
    {
      this.Run(monitor => monitor.Update<DocumentationFileSetter>());

      Assert.Equal(@"bin\Release\Sample.xml", this.Evaluate("Release").GetPropertyValue("DocumentationFile"));
      Assert.Equal(string.Empty, this.Evaluate().GetPropertyValue("DocumentationFile"));
    }

    /// <summary>
    /// NoCodeAnalysisConfigurationRegister adds the configuration to the solution and its property group to the project.
    /// </summary>
    [Fact]
    public void NoCodeAnalysisConfigurationRegisterAddsConfiguration()
    {
      var project = this.Run(monitor => monitor.Update<NoCodeAnalysisConfigurationRegister>());

      Assert.Equal(new[] { "DebugWithoutCodeAnalysis" }, ((VisualStudio.ConfigurationManager)project.ConfigurationManager).AddedRows);
      var configuration = this.Evaluate("DebugWithoutCodeAnalysis");
      Assert.Equal("False", configuration.GetPropertyValue("RunCodeAnalysis"));
      Assert.Equal("False", configuration.GetPropertyValue("StyleCopEnabled"));
    }

    /// <summary>
    /// EntLibLogging installs the logging package and references it and its dependency.
    /// </summary>
    [Fact]
    public void EntLibLoggingReferencesPackages()
    {
      this.AddPackageSource();

      this.Run(monitor => monitor.Update<EntLibLogging>());

      this.AssertLoggingReferenced();
    }

    /// <summary>
    /// ProjectCustomizer runs every tool on the project.
    /// </summary>
    [Fact]
    public void ProjectCustomizerRunsEveryTool()
    {
      this.AddPackageSource();
      var project = new VisualStudio.Project(this.ProjectPath);
      using (ServeIcon())
      {
        ProjectCustomizer.Customize(project, new VisualStudio.OutputWindowPane());
      }

      var evaluated = this.Evaluate("Release");
      Assert.Equal("DORVERIX.Sample", evaluated.GetPropertyValue("RootNamespace"));
      var assemblyInfo = File.ReadAllText(this.AssemblyInfoPath);
      Assert.Contains("AssemblyCompany(\"DORVERIX\")", assemblyInfo);
      Assert.Contains("System.CLSCompliant(true)", assemblyInfo);
      Assert.Equal("True", evaluated.GetPropertyValue("SignAssembly"));
      Assert.NotEqual(string.Empty, evaluated.GetPropertyValue("ApplicationIcon"));
      Assert.Equal("True", evaluated.GetPropertyValue("RunCodeAnalysis"));
      Assert.NotEqual(string.Empty, evaluated.GetPropertyValue("CodeAnalysisRuleSet"));
      Assert.NotEqual(string.Empty, evaluated.GetPropertyValue("CodeAnalysisDictionary"));
      Assert.Equal(@"bin\Release\DORVERIX.Sample.xml", evaluated.GetPropertyValue("DocumentationFile"));
      Assert.Equal("False", this.Evaluate("DebugWithoutCodeAnalysis").GetPropertyValue("RunCodeAnalysis"));
      Assert.Single(((VisualStudio.ConfigurationManager)project.ConfigurationManager).AddedRows);
      this.AssertLoggingReferenced();
    }

    /// <summary>
    /// A test project gets no code analysis and no documentation file.
    /// </summary>
    [Fact]
    public void TestProjectGetsNoCodeAnalysisNorDocumentation()
    {
      this.SetProjectTypes("{3AC096D0-A1C2-E12C-1390-A8335801FDAB};{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}");
      var text = File.ReadAllText(this.ProjectPath).Replace(@"<OutputPath>bin\Release\</OutputPath>", @"<OutputPath>bin\Release\</OutputPath><DocumentationFile>x.xml</DocumentationFile>");
      File.WriteAllText(this.ProjectPath, text);

      this.Run(monitor =>
      {
        monitor.Update<CodeAnalysisEnabler>();
        monitor.Update<DocumentationFileSetter>();
      });

      var project = this.Evaluate("Release");
      Assert.Equal("False", project.GetPropertyValue("RunCodeAnalysis"));
      Assert.Equal(string.Empty, project.GetPropertyValue("DocumentationFile"));
    }

    /// <summary>
    /// The AssemblyInfo.cs file of a modeling project is left alone.
    /// </summary>
    [Fact]
    public void ModelingProjectAssemblyInfoIsLeftAlone()
    {
      this.SetProjectTypes("{f088123c-0e9e-452a-89e6-6ba2f21d5cac}");
      var before = File.ReadAllText(this.AssemblyInfoPath);

      this.Run(monitor =>
      {
        monitor.Update<CompanySetter>();
        monitor.Update<CLSCompliantSetter>();
      });

      Assert.Equal(before, File.ReadAllText(this.AssemblyInfoPath));
    }

    /// <summary>
    /// A tool that throws is logged, and the next tool still runs.
    /// </summary>
    [Fact]
    public void FailingToolIsLoggedAndNextRuns()
    {
      File.Delete(this.AssemblyInfoPath);

      this.Run(monitor =>
      {
        monitor.Update<CompanySetter>();
        monitor.Update<NameSpacer>();
      });

      Assert.Contains("FileNotFoundException", this.output.ToString());
      Assert.Equal("DORVERIX.Sample", this.Evaluate().GetPropertyValue("RootNamespace"));
    }

    /// <summary>
    /// Values already right, a CLSCompliant line already there and a quality file already in the deposit folder are left alone.
    /// </summary>
    [Fact]
    public void ValuesAlreadyRightAreLeftAlone()
    {
      File.AppendAllText(this.AssemblyInfoPath, "[assembly: CLSCompliant(false)]\n");
      Directory.CreateDirectory(Path.Combine(this.solution, "Deposit"));
      File.WriteAllText(Path.Combine(this.solution, "Deposit", "CustomDictionary.xml"), "<Dictionary />");
      Action<ProjectMonitor> tools = monitor =>
      {
        monitor.Update<NameSpacer>();
        monitor.Update<CompanySetter>();
        monitor.Update<CLSCompliantSetter>();
        monitor.Update<CodeAnalysisDictionaryCustomizer>();
      };
      this.Run(tools);
      var project = File.ReadAllText(this.ProjectPath);
      var assemblyInfo = File.ReadAllText(this.AssemblyInfoPath);
      this.output.GetStringBuilder().Clear();

      this.Run(tools);

      Assert.DoesNotContain("Setting", this.output.ToString());
      Assert.DoesNotContain("Adding", this.output.ToString());
      Assert.Equal(project, File.ReadAllText(this.ProjectPath));
      Assert.Equal(assemblyInfo, File.ReadAllText(this.AssemblyInfoPath));
      Assert.EndsWith("[assembly: CLSCompliant(false)]\n", assemblyInfo);
      Assert.Equal("<Dictionary />", File.ReadAllText(Path.Combine(this.solution, "Deposit", "CustomDictionary.xml")));
    }

    /// <summary>
    /// A read-only project file is checked out before it is saved.
    /// </summary>
    [Fact]
    public void ReadOnlyProjectIsCheckedOut()
    {
      File.SetAttributes(this.ProjectPath, FileAttributes.ReadOnly);

      this.Run(monitor => monitor.Update<NameSpacer>());

      Assert.False(new FileInfo(this.ProjectPath).IsReadOnly);
      Assert.Contains("checkout", this.output.ToString());
      Assert.Equal("DORVERIX.Sample", this.Evaluate().GetPropertyValue("RootNamespace"));
    }

    /// <summary>
    /// Serves the icon once at the icon source path.
    /// </summary>
    /// <returns>The listener, to stop.</returns>
    private static HttpListener ServeIcon()
    {
      var listener = new HttpListener();
      listener.Prefixes.Add("http://localhost:8088/");
      listener.Start();
      listener.BeginGetContext(
        result =>
        {
          var context = listener.EndGetContext(result);
          context.Response.OutputStream.Write(Icon, 0, Icon.Length);
          context.Response.Close();
        },
        null);
      return listener;
    }

    /// <summary>
    /// Builds a NuGet package into a folder.
    /// </summary>
    /// <param name="folder">The folder.</param>
    /// <param name="id">The id of the package.</param>
    /// <param name="dependency">The id of the package it depends on; <c>null</c> for none.</param>
    private static void BuildPackage(string folder, string id, string dependency)
    {
      var builder = new PackageBuilder { Id = id, Version = new SemanticVersion("1.0.0"), Description = id };
      builder.Authors.Add("DORVERIX");
      builder.Files.Add(new PhysicalPackageFile { SourcePath = typeof(ToolTests).Assembly.Location, TargetPath = Path.Combine("lib", "net45", id + ".dll") });
      if (dependency != null)
      {
        builder.DependencySets.Add(new PackageDependencySet(null, new[] { new PackageDependency(dependency) }));
      }

      using (var stream = File.Create(Path.Combine(folder, id + ".1.0.0.nupkg")))
      {
        builder.Save(stream);
      }
    }

    /// <summary>
    /// Runs tools on the project, as the program joins them.
    /// </summary>
    /// <param name="tools">What to run on the monitor.</param>
    /// <returns>The IDE project.</returns>
    private VisualStudio.Project Run(Action<ProjectMonitor> tools)
    {
      var project = new VisualStudio.Project(this.ProjectPath);
      using (var monitor = new ProjectMonitor(project, new OutputWindowPaneLogger(new VisualStudio.OutputWindowPane())))
      {
        tools(monitor);
      }

      return project;
    }

    /// <summary>
    /// Evaluates the saved project.
    /// </summary>
    /// <param name="configuration">The configuration.</param>
    /// <returns>The evaluated project.</returns>
    private Project Evaluate(string configuration = "Debug")
    {
      return new ProjectCollection(new Dictionary<string, string> { { "Configuration", configuration } }).LoadProject(this.ProjectPath);
    }

    /// <summary>
    /// Sets the ProjectTypeGuids property of the project file.
    /// </summary>
    /// <param name="guids">The project type GUIDs.</param>
    private void SetProjectTypes(string guids)
    {
      var text = File.ReadAllText(this.ProjectPath).Replace("<OutputType>", "<ProjectTypeGuids>" + guids + "</ProjectTypeGuids><OutputType>");
      File.WriteAllText(this.ProjectPath, text);
    }

    /// <summary>
    /// Serves EnterpriseLibrary.Logging, depending on EnterpriseLibrary.Common, from a folder that a NuGet.Config in the solution folder names.
    /// </summary>
    private void AddPackageSource()
    {
      var feed = Path.Combine(this.solution, "feed");
      Directory.CreateDirectory(feed);
      BuildPackage(feed, "EnterpriseLibrary.Common", null);
      BuildPackage(feed, "EnterpriseLibrary.Logging", "EnterpriseLibrary.Common");
      File.WriteAllText(Path.Combine(this.solution, "NuGet.Config"), "<configuration><packageSources><clear /><add key=\"feed\" value=\"" + feed + "\" /></packageSources></configuration>");
    }

    /// <summary>
    /// Asserts that the project references both logging assemblies in the packages folder.
    /// </summary>
    private void AssertLoggingReferenced()
    {
      var references = this.Evaluate().GetItems("Reference").ToDictionary(item => item.EvaluatedInclude);
      foreach (var id in new[] { "EnterpriseLibrary.Logging", "EnterpriseLibrary.Common" })
      {
        var hintPath = Path.Combine(this.solution, "Sample", references[id].GetMetadataValue("HintPath"));
        Assert.Equal(Path.Combine(this.solution, "packages", id + ".1.0.0", "lib", "net45", id + ".dll"), Path.GetFullPath(hintPath));
        Assert.True(File.Exists(hintPath));
      }
    }
  }
}
