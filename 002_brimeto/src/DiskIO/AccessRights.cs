/*
 * Computes the current Windows user's effective file system rights on a file or directory from its
 * access control list, and answers read, write and read-write questions from that result.
 * GetAccessRights merges the allow rules that match the user or any of the user's groups. It then
 * strips every right named by a matching deny rule. CanRead, CanWrite and CanReadWrite each call
 * it once and test bits of the returned mask.
 */
using System;
using System.IO;
using System.Security.Permissions;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Runtime.CompilerServices;

namespace Brimeto.DiskIO
{
    public static class AccessRights
    {
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanWrite(string path)
        {
            FileSystemRights rights = GetAccessRights(path);
            // Write is a composite of several write bits, so any one of them being granted makes
            // this true, not only full write access.
            if ((rights & FileSystemRights.Write) > 0)
                return true;

            return false;
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanRead(string path)
        {
            FileSystemRights rights = GetAccessRights(path);
            if ((rights & FileSystemRights.Read) > 0)
                return true;

            return false;
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanReadWrite(string path)
        {
            FileSystemRights rights;

            rights = GetAccessRights(path);

            // check if both read & write rights available
            if ((rights & FileSystemRights.Write) > 0)
                if ((rights & FileSystemRights.Read) > 0)
                    return true;

            return false;
        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static FileSystemRights GetAccessRights(string path)
        {
            AuthorizationRuleCollection rules;
            WindowsIdentity currentUser;
            IdentityReferenceCollection irc;
            FileSystemRights fsRights;
            FileSystemAccessRule rule;
            int i, j;

            currentUser = WindowsIdentity.GetCurrent();

            // A path that is not an existing file is read as a directory; explicit and inherited
            // rules are both included, with identities as security identifiers so they compare
            // against the user's SIDs.
            if (File.Exists(path))
                rules = File.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));
            else
                rules = Directory.GetAccessControl(path).GetAccessRules(true, true, typeof(SecurityIdentifier));

            // build key for all groups/users we need to check
            irc = currentUser.Groups;
            // Start with no rights; only matching allow rules add bits.
            fsRights = (FileSystemRights)0;

            // Add the allow rights granted to the user's groups
            for (i = 0; i < irc.Count; i++)
            {
                for (j = 0; j < rules.Count; j++)
                {
                    rule = (FileSystemAccessRule)rules[j];

                    if (irc[i].Equals(rule.IdentityReference))
                        if (rule.AccessControlType == AccessControlType.Allow)
                            fsRights |= rule.FileSystemRights;
                }
            }

            // Add the allow rights granted to the user
            for (j = 0; j < rules.Count; j++)
            {
                rule = (FileSystemAccessRule)rules[j];

                // Rules for the user's own SID are merged alongside the group rules, so either
                // source can grant a right.
                if (currentUser.User.Equals(rule.IdentityReference))
                    if (rule.AccessControlType == AccessControlType.Allow)
                        fsRights |= rule.FileSystemRights;
            }

            // Remove the deny rights set for the user's groups
            for (i = 0; i < irc.Count; i++)
            {
                // Denies are applied only after every allow has been merged, so a deny always wins
                // whatever the rule order: a group allowing ReadAndExecute plus a user deny of
                // Write still leaves the read bits but no write bits.
                for (j = 0; j < rules.Count; j++)
                {
                    rule = (FileSystemAccessRule)rules[j];

                    if (irc[i].Equals(rule.IdentityReference))
                        if (rule.AccessControlType == AccessControlType.Deny)
                            fsRights &= ~rule.FileSystemRights;
                }
            }

            // Remove the deny rights set for the user
            for (j = 0; j < rules.Count; j++)
            {
                rule = (FileSystemAccessRule)rules[j];

                if (currentUser.User.Equals(rule.IdentityReference))
                    if (rule.AccessControlType == AccessControlType.Deny)
                        fsRights &= ~rule.FileSystemRights;
            }

            return fsRights;
        }
    }
}
