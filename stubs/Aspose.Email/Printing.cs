// Stand-in for the Aspose.Email library (paid, not served): no renderer can be had, so printing
// writes the message header lines and body as a readable HTML file.
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Email.Printing
{
    public enum PrintFormat { Html = 0 }

    public enum MessageFormattingFlags { None = 0 }

    public class MailPrinter
    {
        public MessageFormattingFlags FormattingFlags { get; set; }

        /// <summary>
        /// The format argument and FormattingFlags are ignored here, and the output is always this
        /// HTML page. Aspose.Email renders the message in the requested print format.
        /// </summary>
        public void Print(MailMessage message, string path, PrintFormat format)
        {
            var page = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(message.Subject) + "</title></head><body><table>");
            void Row(string name, object value)
            {
                if (value != null && value.ToString().Length > 0)
                    page.Append("<tr><td><b>" + name + "</b></td><td>" + WebUtility.HtmlEncode(value.ToString()) + "</td></tr>");
            }
            Row("From:", message.From);
            if (message.Date != System.DateTime.MinValue) Row("Sent:", message.Date);
            Row("To:", message.To);
            Row("Cc:", message.CC);
            Row("Subject:", message.Subject);
            page.Append("</table><hr>");
            string body = message.BodyAsHtml();
            var inner = Regex.Match(body, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            page.Append(inner.Success ? inner.Groups[1].Value : body);
            page.Append("</body></html>");
            File.WriteAllText(path, page.ToString(), new UTF8Encoding(false));
        }
    }
}
