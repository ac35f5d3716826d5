using System;
using System.IO;

namespace ptraced.Tests
{
    // Writes the tests' trace files into a temporary folder of their own.
    public static class TraceFiles
    {
        public static string Write(string name, params string[] lines)
        {
            var folder = Path.Combine(Path.GetTempPath(), "ptraced-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
