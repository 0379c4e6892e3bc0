using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("VeltetecoComponent")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Veltetec.Tests")]
