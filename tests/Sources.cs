// Test mail sources: mbox files written into a fresh folder.
using System;
using System.IO;

namespace MBOXConverterWizard.Tests
{
    /// <summary>
    /// Builds throwaway mail sources on disk.
    /// </summary>
    static class Sources
    {
        public static string NewFolder()
        {
            // The N format gives 32 hex digits without dashes, so every call gets a new folder
            // under the temp path.
            string folder = Path.Combine(Path.GetTempPath(), "mbw-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // Two mbox files (one of three messages, one with an attachment) and a third in a
        // subfolder.
        public static string MailFolder()
        {
            string folder = NewFolder();
            // The second body has non-ASCII characters, declared as 8bit UTF-8; File.WriteAllText
            // writes UTF-8 by default, so the bytes match that header.
            File.WriteAllText(Path.Combine(folder, "a.mbox"), Message("one", "Hello") + Message("two", "Grüße aus Köln") + Message("three", "Last"));
            // A multipart message split by boundary b1, whose second part is a named text
            // attachment.
            File.WriteAllText(Path.Combine(folder, "b.mbox"),
                "From sender@example.com Mon Jan  1 10:00:00 2024\n" +
                "From: sender@example.com\nTo: rcpt@example.com\nSubject: with attachment\nMIME-Version: 1.0\n" +
                "Content-Type: multipart/mixed; boundary=\"b1\"\n\n--b1\nContent-Type: text/plain\n\nSee attached.\n" +
                "--b1\nContent-Type: text/plain; name=\"note.txt\"\nContent-Disposition: attachment; filename=\"note.txt\"\n\nattached text\n--b1--\n\n");
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            File.WriteAllText(Path.Combine(folder, "sub", "c.mbox"), Message("four", "In the subfolder"));
            return folder;
        }

        /// <summary>
        /// Each message opens with an mbox From separator line and ends with a blank line, so
        /// concatenated messages split apart again.
        /// </summary>
        static string Message(string subject, string body) =>
            "From sender@example.com Mon Jan  1 10:00:00 2024\n" +
            "From: sender@example.com\nTo: rcpt@example.com\nSubject: " + subject + "\nMIME-Version: 1.0\n" +
            "Content-Type: text/plain; charset=utf-8\nContent-Transfer-Encoding: 8bit\n\n" + body + "\n\n";
    }
}
