using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("WELDAZA")]
[assembly: AssemblyProduct("WELDAZA")]
// Read by ObvolorSettings.ReleaseMode (DEMO forces the "Sample" watermark on every PDF).
[assembly: AssemblyConfiguration("Release")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
