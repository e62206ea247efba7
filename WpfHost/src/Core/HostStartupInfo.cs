namespace WpfHost.Core
{
    /// <summary>
    /// What a hosting process is started with: its executable, the class it runs and that class's
    /// parameters; AssemblyName is the executable's name without extension.
    /// </summary>
    public class HostStartupInfo
    {
        public string FullAssemblyPath { get; set; }
        public string AssemblyName { get; set; }
        public string MainClass { get; set; }
        public string Parameters { get; set; }
    }
}
