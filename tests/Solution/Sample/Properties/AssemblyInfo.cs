using System.Reflection;

[assembly: AssemblyTitle("Sample")]
[assembly: AssemblyCompany("")]
