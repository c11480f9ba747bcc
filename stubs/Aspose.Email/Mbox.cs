// Stand-in for the Aspose.Email library (paid, not served): mbox storage read with MimeKit's
// MimeParser in mbox mode and written as mboxrd.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.IO.Filters;

namespace Aspose.Email.Storage.Mbox
{
    /// <summary>
    /// This stub has no settings, so the reader cannot honour any. Aspose.Email's load options
    /// carry settings such as LeaveOpen, which decides whether disposing the reader closes the
    /// stream.
    /// </summary>
    public class MboxLoadOptions
    {
    }

    public class MboxrdStorageReader : IDisposable
    {
        readonly MimeParser parser;
        readonly MboxrdFilter unquoting = new MboxrdFilter(false);

        public MboxrdStorageReader(Stream stream, MboxLoadOptions options)
        {
            parser = new MimeParser(stream, MimeFormat.Mbox);
        }

        // The next message, or null at the end (or when the input holds no mbox "From " line).
        public MailMessage ReadNextMessage()
        {
            if (parser.IsEndOfStream) return null;
            MimeMessage message;
            try { message = parser.ParseMessage(); }
            catch (FormatException) { return null; }
            Unquote(message.Body);
            return new MailMessage(message);
        }

        // Removes the mboxrd quoting from the raw content of each part.
        void Unquote(MimeEntity entity)
        {
            foreach (var leaf in MimeTree.Leaves(entity, null))
            {
                var message = leaf.Key as MessagePart;
                var part = leaf.Key as MimePart;
                if (message != null && message.Message != null) Unquote(message.Message.Body);
                if (part == null || part.Content == null || part.ContentTransferEncoding == ContentEncoding.Base64) continue;
                var raw = new MemoryStream();
                part.Content.WriteTo(raw);
                byte[] data = raw.ToArray();
                int index, length;
                byte[] plain = unquoting.Flush(data, 0, data.Length, out index, out length);
                unquoting.Reset();
                if (length == data.Length) continue;
                var copy = new byte[length];
                Buffer.BlockCopy(plain, index, copy, 0, length);
                part.Content = new MimeContent(new MemoryStream(copy), part.Content.Encoding);
            }
        }

        /// <summary>
        /// Disposing does nothing here, so the stream given to the constructor is never closed by
        /// the reader. Aspose.Email can close it on disposal, depending on LeaveOpen in its load
        /// options.
        /// </summary>
        public void Dispose() { }
    }

    public class MboxrdStorageWriter : IDisposable
    {
        readonly FileStream file;
        readonly MboxrdFilter quoting = new MboxrdFilter(true);

        public MboxrdStorageWriter(string path, bool leaveOpen)
        {
            file = new FileStream(path, FileMode.Create, FileAccess.Write);
        }

        // Writes a "From " line and the message with its ^>*From lines quoted; returns the message id.
        public string WriteMessage(MailMessage message)
        {
            var mailbox = message.Mime.Sender ?? message.Mime.From.Mailboxes.FirstOrDefault();
            var date = message.Mime.Date == DateTimeOffset.MinValue ? DateTime.UtcNow : message.Mime.Date.UtcDateTime;
            string separator = string.Format(CultureInfo.InvariantCulture, "From {0} {1:ddd MMM} {2,2} {1:HH:mm:ss yyyy}\n",
                mailbox != null ? mailbox.Address : "MAILER-DAEMON", date, date.Day);
            byte[] head = Encoding.ASCII.GetBytes(separator);
            file.Write(head, 0, head.Length);

            var text = new MemoryStream();
            message.Mime.WriteTo(new FormatOptions { NewLineFormat = NewLineFormat.Unix }, text);
            byte[] data = text.ToArray();
            int index, length;
            byte[] quoted = quoting.Flush(data, 0, data.Length, out index, out length);
            file.Write(quoted, index, length);
            quoting.Reset();
            if (data.Length > 0 && data[data.Length - 1] != '\n') file.WriteByte((byte)'\n');
            file.WriteByte((byte)'\n');
            file.Flush();
            return message.Mime.MessageId ?? string.Empty;
        }

        public void Dispose() { file.Dispose(); }
    }

    // Quotes (writing) or unquotes (reading) the lines that match ^>*From as mboxrd does.
    internal class MboxrdFilter : MimeFilterBase
    {
        static readonly byte[] From = Encoding.ASCII.GetBytes("From ");
        readonly bool quote;
        bool lineStart = true;

        public MboxrdFilter(bool quote) { this.quote = quote; }

        protected override byte[] Filter(byte[] input, int startIndex, int length, out int outputIndex, out int outputLength, bool flush)
        {
            EnsureOutputSize(length * 2 + 1, false);
            byte[] output = OutputBuffer;
            int end = startIndex + length, i = startIndex, o = 0;
            while (i < end)
            {
                if (lineStart)
                {
                    int j = i, k = 0;
                    while (j < end && input[j] == '>') j++;
                    while (k < From.Length && j + k < end && input[j + k] == From[k]) k++;
                    if (k < From.Length && j + k == end && !flush)
                    {
                        SaveRemainingInput(input, i, end - i);
                        break;
                    }
                    if (k == From.Length)
                    {
                        if (quote) output[o++] = (byte)'>';
                        else if (j > i) i++;
                    }
                    lineStart = false;
                }
                byte b = input[i++];
                output[o++] = b;
                if (b == '\n') lineStart = true;
            }
            outputIndex = 0;
            outputLength = o;
            return output;
        }

        public override void Reset()
        {
            lineStart = true;
            base.Reset();
        }
    }
}
