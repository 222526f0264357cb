using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Timebox Manager")]
[assembly: AssemblyDescription("Plans and tracks DSDM timeboxes")]
[assembly: AssemblyCompany("Sample Vendor")]
[assembly: AssemblyProduct("Timebox Manager")]
[assembly: AssemblyCopyright("Copyright © Sample Vendor")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.49.0")]
[assembly: AssemblyFileVersion("1.0.49.0")]
[assembly: AssemblyInformationalVersion("1.0.49.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Timeboxer.Tests")]
