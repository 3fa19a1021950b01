using System.IO;

namespace AppStartup
{
    static class Constants
    {
        public const string SplittingString = "|";
        public static readonly string Temp = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
    }
}
