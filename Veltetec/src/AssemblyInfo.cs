using System.Reflection;
using System.Runtime.InteropServices;

// 产品名决定设置文件 (setting\app\<Product>.ini)、标题和图标; 标题与产品名相同
[assembly: AssemblyTitle("GXCapture")]
[assembly: AssemblyDescription("Camera capture and image document program")]
[assembly: AssemblyCompany("Veltetec")]
[assembly: AssemblyProduct("GXCapture")]
[assembly: AssemblyCopyright("Copyright © Veltetec")]
[assembly: AssemblyTrademark("Veltetec")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("8.1.0.0")]
[assembly: AssemblyFileVersion("8.1.0.0")]
