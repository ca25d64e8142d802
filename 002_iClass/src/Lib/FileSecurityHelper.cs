using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace iClass.Lib
{
    public static class FileSecurityHelper
    {
        /// <summary>
        /// Gives Everyone full control of the folder, inherited by its files and subfolders, unless
        /// such a rule is already there. Changing the rules needs the administrator rights that the
        /// program's manifest asks for.
        /// </summary>
        public static void AddEveryoneAccessIfNotExists(string folder)
        {
            var everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
            const InheritanceFlags inherited = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
            var directory = new DirectoryInfo(folder);
            DirectorySecurity security = directory.GetAccessControl();
            bool exists = security.GetAccessRules(true, true, typeof(SecurityIdentifier))
                .OfType<FileSystemAccessRule>()
                .Any(rule => rule.IdentityReference == everyone
                    && rule.AccessControlType == AccessControlType.Allow
                    && (rule.FileSystemRights & FileSystemRights.FullControl) == FileSystemRights.FullControl
                    && (rule.InheritanceFlags & inherited) == inherited);
            if (!exists)
            {
                security.AddAccessRule(new FileSystemAccessRule(everyone, FileSystemRights.FullControl,
                    inherited, PropagationFlags.None, AccessControlType.Allow));
                directory.SetAccessControl(security);
            }
        }
    }
}
