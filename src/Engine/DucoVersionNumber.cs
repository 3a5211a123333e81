using System;
using System.Runtime.InteropServices;

namespace Duco
{
    /// <summary>A version of the program: major, minor and build numbers.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct DucoVersionNumber
    {
        public int major;
        public int minor;
        public int build;

        /// <summary>The version of the program that is running, as its build stamps it.</summary>
        public static DucoVersionNumber Current()
        {
            Version version = typeof(DucoVersionNumber).Assembly.GetName().Version;
            return new DucoVersionNumber { major = version.Major, minor = version.Minor, build = Math.Max(version.Build, 0) };
        }

        /// <summary>Reads "major.minor[.build]"; false for anything else.</summary>
        public static bool TryParse(string text, out DucoVersionNumber version)
        {
            Version parsed;
            bool valid = Version.TryParse(text.Trim(), out parsed);
            version = valid ? new DucoVersionNumber { major = parsed.Major, minor = parsed.Minor, build = Math.Max(parsed.Build, 0) } : new DucoVersionNumber();
            return valid;
        }

        public bool NewerThan(DucoVersionNumber other) => major != other.major ? major > other.major : minor != other.minor ? minor > other.minor : build > other.build;

        public override string ToString() => major + "." + minor + "." + build;
    }
}
