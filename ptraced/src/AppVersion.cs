/*
 * Returns the entry assembly's version as major.minor.build, read from the assembly file on every
 * access.
 */
using System;
using System.Reflection;

namespace ptraced {

    public static class AppVersion {
        public static string Value => GetVersion();

        private static string GetVersion() {
            var name = AssemblyName.GetAssemblyName(Assembly.GetEntryAssembly().Location);
            var version = name.Version.ToString().Split('.');

            return $"{version[0]}.{version[1]}.{version[2]}";
        }
    }

}
