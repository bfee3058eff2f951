namespace DORVERIX.ProjectCustomizationTool
{
  /// <summary>
  /// The project types that change what the tools do.
  /// </summary>
  public enum EProjectType
  {
    /// <summary>
    /// A test project, {3AC096D0-A1C2-E12C-1390-A8335801FDAB}.
    /// </summary>
    Test,

    /// <summary>
    /// A modeling project, {F088123C-0E9E-452A-89E6-6BA2F21D5CAC}.
    /// </summary>
    Modeling
  }
}
