// Stand-in for the Windows AppLocale tool (AppLoc.exe), which no registry serves: it starts the
// program named first with the arguments that follow, leaving out the /Lxxxx locale switch that
// would make the real tool run it under that locale.
using System.Diagnostics;
using System.Text;

namespace AppLoc
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 1)
                return 1;
            StringBuilder arguments = new StringBuilder();
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i].Length == 6 && args[i].StartsWith("/L"))
                    continue;
                arguments.AppendFormat("\"{0}\" ", args[i]);
            }
            ProcessStartInfo psi = new ProcessStartInfo(args[0], arguments.ToString().Trim());
            psi.UseShellExecute = false;
            Process.Start(psi);
            return 0;
        }
    }
}
