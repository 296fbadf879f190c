using System;
using System.IO;
using AbSettings;
using Xunit;

// The tests share the program's static state (G, Language.Instance, the working directory).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RegistryCleaner.Tests
{
    /// <summary>
    /// A temporary folder holding the test's local application data and, two levels down, its working directory.
    /// </summary>
    public sealed class TestFolder : IDisposable
    {
        private readonly string _previousDirectory = Directory.GetCurrentDirectory();
        private readonly string _previousDataHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");

        public TestFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            WorkingDirectory = Path.Combine(Root, "bin", "Debug");
            Directory.CreateDirectory(WorkingDirectory);
            Directory.SetCurrentDirectory(WorkingDirectory);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Root, "data"));
            G.S.AppName = "RegistryCleaner";
            G.S.ApplicationTitle = "RegistryCleaner";
            G.S.ApiUrl = null;
        }

        public string Root { get; private set; }

        public string WorkingDirectory { get; private set; }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_previousDirectory);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _previousDataHome);
            Directory.Delete(Root, true);
        }
    }
}
