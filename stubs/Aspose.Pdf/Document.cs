// Stand-in for the Aspose.Pdf library (no PDF renderer can be had): the loaded
// HTML is saved as it is.
using System;
using System.IO;

namespace Aspose.Pdf
{
    public class LoadOptions
    {
    }

    public class PageInfo
    {
        public bool IsLandscape { get; set; }
    }

    // The HTML is kept as it is, so the base path is not needed.
    public class HtmlLoadOptions : LoadOptions
    {
        public HtmlLoadOptions(string basePath)
        {
        }

        public PageInfo PageInfo { get; } = new PageInfo();
    }

    public class Document
    {
        private readonly byte[] content;

        // Reads the stream from its position to the end; the stream stays open.
        public Document(Stream input, LoadOptions options)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                input.CopyTo(memory);
                content = memory.ToArray();
            }
        }

        public void Save(string outputFileName)
        {
            File.WriteAllBytes(outputFileName, content);
        }
    }

    // There is no licence to grant here.
    public class License
    {
        public void SetLicense(Stream licenseStream)
        {
            throw new InvalidOperationException("No licence can be set in this stand-in.");
        }
    }
}
