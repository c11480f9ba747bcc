// Stand-in for the Aspose.Email library (paid, not served): iCalendar appointments read and written
// as plain text lines; the request view is a MimeKit text/calendar part.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email.Calendar
{
    /// <summary>
    /// Reads an iCalendar file into the unfolded lines of its first VEVENT and its VTIMEZONE
    /// blocks; the Appointment reads attendees from those lines or gives a text/calendar part with
    /// method REQUEST. IcsEvent.Write rebuilds the calendar from the kept lines under fixed VERSION
    /// and PRODID lines, so lines outside those blocks, and any later VEVENT, do not come back.
    /// </summary>
    public enum AppointmentSaveFormat { Ics }

    public class Appointment
    {
        readonly IcsEvent ev;
        Appointment(IcsEvent ev) { this.ev = ev; }

        public static Appointment Load(string path)
        {
            return new Appointment(IcsEvent.Parse(File.ReadAllText(path)));
        }

        // The ATTENDEE lines of the event (CN parameter and mailto: address).
        public MailAddressCollection Attendees
        {
            get
            {
                var list = new List<MailboxAddress>();
                foreach (string line in ev.Lines.Where(l => IcsEvent.NameOf(l) == "ATTENDEE"))
                {
                    string value = IcsEvent.ValueOf(line);
                    if (value.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase)) value = value.Substring(7);
                    list.Add(new MailboxAddress(IcsEvent.Parameter(line, "CN"), value));
                }
                return new MailAddressCollection(list);
            }
        }

        // The event as a meeting request (text/calendar; method=REQUEST).
        public AlternateView RequestApointment()
        {
            var part = new TextPart("calendar");
            part.ContentType.Parameters["method"] = "REQUEST";
            part.SetText(Encoding.UTF8, ev.Write("REQUEST"));
            return new AlternateView(part);
        }
    }

    // The first VEVENT of an iCalendar text (unfolded lines) and its VTIMEZONE blocks.
    internal class IcsEvent
    {
        internal readonly List<string> Lines = new List<string>();
        readonly List<string> timezones = new List<string>();

        public static IcsEvent Parse(string text)
        {
            var ev = new IcsEvent();
            var lines = new List<string>();
            foreach (string raw in text.Replace("\r\n", "\n").Split('\n'))
            {
                if (raw.Length > 0 && (raw[0] == ' ' || raw[0] == '\t') && lines.Count > 0) lines[lines.Count - 1] += raw.Substring(1);
                else if (raw.Trim().Length > 0) lines.Add(raw.TrimEnd('\r'));
            }
            List<string> target = null;
            int depth = 0;
            bool seenEvent = false;
            foreach (string line in lines)
            {
                string upper = line.Trim().ToUpperInvariant();
                if (target == null)
                {
                    if (upper == "BEGIN:VTIMEZONE") { target = ev.timezones; target.Add(line); depth = 1; }
                    else if (upper == "BEGIN:VEVENT" && !seenEvent) { target = ev.Lines; seenEvent = true; depth = 1; }
                    continue;
                }
                if (upper.StartsWith("BEGIN:")) depth++;
                if (upper.StartsWith("END:")) depth--;
                if (depth == 0 && target == ev.Lines) { target = null; continue; }
                target.Add(line);
                if (depth == 0) target = null;
            }
            if (!seenEvent) throw new FormatException("No VEVENT in the calendar text.");
            return ev;
        }

        public static string NameOf(string line)
        {
            int end = line.IndexOfAny(new[] { ';', ':' });
            return (end < 0 ? line : line.Substring(0, end)).Trim().ToUpperInvariant();
        }

        // The text after the first ':' that is not inside a quoted parameter.
        public static string ValueOf(string line)
        {
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '"') quoted = !quoted;
                else if (line[i] == ':' && !quoted) return line.Substring(i + 1);
            }
            return string.Empty;
        }

        public static string Parameter(string line, string name)
        {
            string head = line.Substring(0, line.Length - ValueOf(line).Length);
            foreach (string p in head.TrimEnd(':').Split(';').Skip(1))
            {
                int eq = p.IndexOf('=');
                if (eq > 0 && p.Substring(0, eq).Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                    return p.Substring(eq + 1).Trim('"');
            }
            return null;
        }

        public string Get(string name)
        {
            string line = Lines.FirstOrDefault(l => NameOf(l) == name);
            return line == null ? null : ValueOf(line).Replace("\\n", "\n").Replace("\\N", "\n").Replace("\\,", ",").Replace("\\;", ";").Replace("\\\\", "\\");
        }

        public void Set(string name, string value)
        {
            string line = name + ":" + (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
            int index = Lines.FindIndex(l => NameOf(l) == name);
            if (index < 0) Lines.Add(line);
            else Lines[index] = line;
        }

        public string Write(string method)
        {
            var text = new StringBuilder("BEGIN:VCALENDAR\r\nVERSION:2.0\r\nPRODID:-//Stand-in//Calendar//EN\r\n");
            if (method != null) text.Append("METHOD:" + method + "\r\n");
            foreach (string line in timezones) text.Append(line + "\r\n");
            text.Append("BEGIN:VEVENT\r\n");
            foreach (string line in Lines) text.Append(line + "\r\n");
            text.Append("END:VEVENT\r\nEND:VCALENDAR\r\n");
            return text.ToString();
        }
    }
}
