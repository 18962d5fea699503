using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("CancelBid")]
[assembly: AssemblyDescription("ヤフオク! 許可できない入札の取り消し")]
[assembly: AssemblyCompany("CancelBid Developers")]
[assembly: AssemblyProduct("CancelBid")]
[assembly: AssemblyCopyright("Copyright by CancelBid Developers")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.1.6.0")]
[assembly: AssemblyFileVersion("1.1.6.0")]
