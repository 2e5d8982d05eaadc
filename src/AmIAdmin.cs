/*
 * Reports whether the current Windows user's token is in the built-in Administrators role, and
 * disposes the identity once the check is done.
 */
using System.Security.Principal;

namespace Fallout4ConfigTool
{
    public static class AmIAdmin
    {
        public static bool check()
        {
            using (var identity = WindowsIdentity.GetCurrent())
            {
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
            }
        }
    }
}
