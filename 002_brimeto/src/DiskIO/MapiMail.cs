/*
 * Sends email through the system MAPI library by building native message records in unmanaged
 * memory. The two single-recipient overloads put their arguments into arrays and pass them to the
 * array overload, which does all the work. That overload copies the recipient and attachment
 * records into contiguous HGlobal blocks and points the message at them. It then calls
 * MAPISendMail without a session, frees both blocks, and throws for any result code other than 0
 * or 1. The nested sequential-layout classes mirror the native records field by field, so the
 * order of their fields must not change.
 */
namespace Brimeto.DiskIO
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public static class MapiMail
    {
        [DllImport("MAPI32.DLL", EntryPoint = "MAPISendMail")]
        private static extern int MapiSendMail(IntPtr session, IntPtr uiParam, MapiMessage message, int flags, int reserved);
        [DllImport("MAPI32.DLL", EntryPoint = "MAPILogon", CharSet = CharSet.Ansi)]
        private static extern int MapiLogon(IntPtr uiParam, string profileName, string password, int flags, int reserved, ref IntPtr session);
        [DllImport("MAPI32.DLL", EntryPoint = "MAPILogoff")]
        private static extern int MapiLogoff(IntPtr session, IntPtr uiParam, int flags, int reserved);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendMail(string subject, string messageText, string recipient, IntPtr hwnd)
        {
            // Puts the one address in a one-element array and passes an empty attachment array, so
            // the array overload sets fileCount to zero.
            string[] recipients = new string[] { recipient };
            string[] attachments = new string[0];
            SendMail(subject, messageText, recipients, attachments, hwnd);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendMail(string subject, string messageText, string recipient, string attachment, IntPtr hwnd)
        {
            // Forwards like the overload above, but with exactly one attachment path; that path
            // also supplies the display name of the attached file.
            string[] recipients = new string[] { recipient };
            string[] attachments = new string[] { attachment };
            SendMail(subject, messageText, recipients, attachments, hwnd);
        }


        /// <summary>
        /// Sends an email message to multiple recipients and with multiple attachments.
        /// </summary>
        /// <param name="subject">The subject line of the email</param>
        /// <param name="messageText">The email message body</param>
        /// <param name="recipients">An array of strings containing the email addresses 
        /// of the recipients of the email.</param>
        /// <param name="attachments">An array of strings containing the path to the file
        /// being attached to the email.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SendMail(string subject, string messageText, string[] recipients, string[] attachments, IntPtr hwnd)
        {
            int result;
            MapiMessage message = new MapiMessage();
            message.subject = subject;
            message.noteText = messageText;

            // Recipient entries are built as managed objects first and then copied into one
            // unmanaged block, because the native side reads them as a contiguous array through
            // the recips pointer.
            MapiRecipDesc[] recipDescs = new MapiRecipDesc[recipients.Length];
            for (int i = 0; i < recipients.Length; i++)
            {
                MapiRecipDesc item = new MapiRecipDesc();
                item.recipClass = 1;
                item.name = recipients[i];
                recipDescs[i] = item;
            }
            message.recipCount = recipDescs.Length;
            int size = Marshal.SizeOf(typeof(MapiRecipDesc));
            // Entries are stored back to back in one block: with two recipients and an entry size
            // s, 2*s bytes are allocated, and p moves forward by s after each copy.
            message.recips = Marshal.AllocHGlobal((int) (size * recipDescs.Length));
            IntPtr p = message.recips;
            for (int i = 0; i < recipDescs.Length; i++)
            {
                // Passes false because the target memory is freshly allocated and holds no earlier
                // structure whose contents would need releasing.
                Marshal.StructureToPtr(recipDescs[i], p, false);
                p = (IntPtr) (((long) p) + Marshal.SizeOf(recipDescs[i]));
            }

            MapiFileDesc[] fileDescs = new MapiFileDesc[attachments.Length];
            for (int index = 0; index < attachments.Length; index++)
            {
                MapiFileDesc item = new MapiFileDesc();
                item.position = -1;
                // The display name is only the file part of the path, so C:\docs\report.txt gives
                // report.txt, while pathName keeps the full path.
                item.fileName = (string) Path.GetFileName(attachments[index]);
                item.pathName = attachments[index];
                fileDescs[index] = item;
            }
            message.fileCount = fileDescs.Length;
            size = Marshal.SizeOf(typeof(MapiFileDesc));
            message.files = Marshal.AllocHGlobal((int) (size * fileDescs.Length));
            p = message.files;
            for (int i = 0; i < fileDescs.Length; i++)
            {
                Marshal.StructureToPtr(fileDescs[i], p, false);
                p = (IntPtr) (((long) p) + Marshal.SizeOf(fileDescs[i]));
            }

            // No session handle is passed, and hwnd goes in as the parent window parameter.
            // Because MapiMessage is a class, it is marshaled as a pointer to its fields.
            result = MapiSendMail(IntPtr.Zero, hwnd, message, 9, 0);
            // Both blocks are released as soon as the call returns, before the result is checked,
            // so they are freed for success and failure codes alike.
            Marshal.FreeHGlobal(message.recips);
            Marshal.FreeHGlobal(message.files);
            // Result codes 0 and 1 both return normally; any other code becomes an
            // ApplicationException whose message includes the number.
            if (result != 0 && result != 1)
            {
                string str = "MAPI Mail failed with result code: {0}";
                str = string.Format(str, result);
                throw new ApplicationException(str);
            }
        }


        /// <summary>
        /// Under sequential layout, the field order and types match the native message record, so
        /// reordering or inserting fields would shift every offset the native code reads.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiMessage
        {
            public int reserved = 0;
            public string subject;
            public string noteText;
            public string messageType = null;
            public string dateReceived = null;
            public string conversationID = null;
            public int flags = 0;
            public IntPtr originator = IntPtr.Zero;
            public int recipCount = 0;
            public IntPtr recips = IntPtr.Zero;
            public int fileCount = 0;
            public IntPtr files = IntPtr.Zero;
        }

        /// <summary>
        /// Native attachment record: pathName and fileName are filled for each attachment, and the
        /// remaining fields keep their initial values.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiFileDesc
        {
            public int reserved = 0;
            public int flags = 0;
            public int position = 0;
            public string pathName = null;
            public string fileName = null;
            public IntPtr fileType = IntPtr.Zero;
        }

        /// <summary>
        /// Native recipient record: only recipClass and name are set, and address stays null.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MapiRecipDesc
        {
            public int reserved = 0;
            public int recipClass = 0;
            public string name;
            public string address = null;
            public int eIDSize = 0;
            public IntPtr entryID = IntPtr.Zero;
        }
    }
}
