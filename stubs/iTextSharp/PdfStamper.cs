// Stand-in for the iTextSharp library (no PDF renderer can be had): the document
// is passed through as read, and embedded files are written into a folder beside the output.
using System.Collections.Generic;
using System.IO;

namespace iTextSharp.text.pdf
{
    public class PdfReader
    {
        internal byte[] Content { get; private set; }

        public PdfReader(string filename)
        {
            Content = File.ReadAllBytes(filename);
        }

        public void Close()
        {
            Content = null;
        }
    }

    public class PdfWriter
    {
        internal readonly List<PdfFileSpecification> Attachments = new List<PdfFileSpecification>();

        public void AddFileAttachment(string description, PdfFileSpecification fs)
        {
            Attachments.Add(fs);
        }
    }

    public class PdfFileSpecification
    {
        internal string Name { get; private set; }
        internal byte[] Content { get; private set; }

        // The file is read now when no bytes are given.
        public static PdfFileSpecification FileEmbedded(PdfWriter writer, string filePath, string fileDisplay, byte[] fileStore)
        {
            string display = Path.DirectorySeparatorChar == '/' ? fileDisplay.Replace('\\', '/') : fileDisplay;
            return new PdfFileSpecification
            {
                Name = Path.GetFileName(display),
                Content = fileStore ?? File.ReadAllBytes(filePath)
            };
        }
    }

    // Close writes the reader's content to the stream and closes it. When the stream
    // is a file, the embedded files go to "<output file name>.attachments" beside it.
    public class PdfStamper
    {
        private readonly PdfReader reader;
        private readonly Stream output;

        public PdfWriter Writer { get; } = new PdfWriter();

        public PdfStamper(PdfReader reader, Stream os)
        {
            this.reader = reader;
            output = os;
        }

        public void Close()
        {
            output.Write(reader.Content, 0, reader.Content.Length);
            FileStream file = output as FileStream;
            if (file != null && Writer.Attachments.Count > 0)
            {
                string folder = file.Name + ".attachments";
                Directory.CreateDirectory(folder);
                foreach (PdfFileSpecification fs in Writer.Attachments)
                    File.WriteAllBytes(Path.Combine(folder, fs.Name), fs.Content);
            }
            output.Close();
        }
    }
}
