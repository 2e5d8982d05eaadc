using System.IO;

namespace Fallout4ConfigTool
{
    public static class log
    {
        private readonly static bool debug =
#if DEBUG
            true;
#else
            false;
#endif

        public static void Write(string text)
        {
            if (!debug)
                return;
            using (var writer = new StreamWriter("debug.log", append: true))
                writer.WriteLine(text);
        }
    }

}
