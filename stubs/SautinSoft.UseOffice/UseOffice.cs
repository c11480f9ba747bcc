// Stand-in for the SautinSoft UseOffice library (no office renderer can be had):
// a conversion from HTML keeps the HTML as it is under the target name.
using System;
using System.IO;

namespace SautinSoft
{
    public class UseOffice
    {
        public enum eDirection
        {
            HTML_to_RTF = 19,
            HTML_to_DOC = 21,
            HTML_to_DOCX = 24
        }

        // Kept as given; not checked.
        public string Serial { get; set; }

        // 0: the stand-in converter is available.
        public int InitWord()
        {
            return 0;
        }

        public int CloseWord()
        {
            return 0;
        }

        // 0 on success, 1 on failure.
        public int ConvertFile(string inputFilePath, string outputFilePath, eDirection direction)
        {
            if (!Enum.IsDefined(typeof(eDirection), direction))
                return 1;
            try
            {
                File.Copy(inputFilePath, outputFilePath, true);
                return 0;
            }
            catch { return 1; }
        }
    }
}
