// EdgeCheckStatus is written once, in Veltetec.oTool (oTool/Flags.cs). The program's files in
// namespace Veltetec name it without that namespace (15 files, several without
// "using Veltetec.oTool;"), MainForm.G3DefaultParams.cs with it; this alias lets both name the one type.
global using EdgeCheckStatus = Veltetec.oTool.EdgeCheckStatus;
