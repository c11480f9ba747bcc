// Stand-in for the Aspose.Email library (paid, not served): MAPI contacts read from and written to
// vCard text; the message form of a contact is a MimeKit message carrying the card.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public class MapiContact : IMapiMessageItem
    {
        /// <summary>
        /// The picture read from a PHOTO line is kept only in this private field. Aspose.Email's
        /// MapiContact exposes its photo through a public Photo property.
        /// </summary>
        byte[] photo;

        /// <summary>
        /// These property sets are read-only here and start empty. Aspose.Email lets callers assign
        /// whole sets, for example a new MapiContactNamePropertySet built from the name parts.
        /// </summary>
        public MapiContactNamePropertySet NameInfo { get; } = new MapiContactNamePropertySet();
        public MapiContactProfessionalPropertySet ProfessionalInfo { get; } = new MapiContactProfessionalPropertySet();
        public MapiContactElectronicAddressPropertySet ElectronicAddresses { get; } = new MapiContactElectronicAddressPropertySet();
        public MapiContactTelephonePropertySet Telephones { get; } = new MapiContactTelephonePropertySet();
        public MapiContactPhysicalAddressPropertySet PhysicalAddresses { get; } = new MapiContactPhysicalAddressPropertySet();
        public MapiContactPersonalInfoPropertySet PersonalInfo { get; } = new MapiContactPersonalInfoPropertySet();

        // Input that is not a vCard gives a contact with empty fields.
        public static MapiContact FromVCard(string path, Encoding encoding)
        {
            return FromVCardText(File.ReadAllText(path, encoding));
        }

        // Both formats are written as vCard text (MailMessage.Load and MapiMessage.Load read it back).
        public void Save(string path, ContactSaveFormat format)
        {
            // The format argument is ignored. In Aspose.Email, ContactSaveFormat.Msg writes an
            // Outlook MSG file rather than vCard text.
            File.WriteAllText(path, ToVCard(), new UTF8Encoding(false));
        }

        internal static MapiContact FromVCardText(string text)
        {
            var contact = new MapiContact();
            var emails = new List<string>();
            foreach (var line in Unfold(text))
            {
                int colon = line.IndexOf(':');
                if (colon < 0) continue;
                string[] head = line.Substring(0, colon).Split(';');
                string name = head[0].Substring(head[0].IndexOf('.') + 1).ToUpperInvariant();
                var types = new HashSet<string>(head.Skip(1).SelectMany(p => p.Substring(p.IndexOf('=') + 1).Split(',')).Select(t => t.Trim('"').ToUpperInvariant()));
                string value = Decode(line.Substring(colon + 1), head);
                string[] parts = SplitValue(value);
                string Part(int i) => i < parts.Length && parts[i].Length > 0 ? parts[i] : null;

                var n = contact.NameInfo;
                var t = contact.Telephones;
                switch (name)
                {
                    case "FN": n.DisplayName = Unescape(value); break;
                    case "N":
                        n.Surname = Part(0); n.GivenName = Part(1); n.MiddleName = Part(2);
                        n.DisplayNamePrefix = Part(3); n.Generation = Part(4);
                        break;
                    case "NICKNAME": n.Nickname = Unescape(value); break;
                    case "ORG": contact.ProfessionalInfo.CompanyName = Part(0); contact.ProfessionalInfo.DepartmentName = Part(1); break;
                    case "TITLE": contact.ProfessionalInfo.Title = Unescape(value); break;
                    case "EMAIL":
                        if (types.Contains("PREF")) emails.Insert(0, value.Trim()); else emails.Add(value.Trim());
                        break;
                    case "TEL":
                        string number = value.Trim();
                        if (types.Contains("FAX"))
                        {
                            var fax = new MapiContactElectronicAddress { FaxNumber = number };
                            if (types.Contains("HOME")) contact.ElectronicAddresses.HomeFax = fax;
                            else contact.ElectronicAddresses.BusinessFax = fax;
                        }
                        else if (types.Contains("CELL")) t.MobileTelephoneNumber = number;
                        else if (types.Contains("PAGER")) t.PagerTelephoneNumber = number;
                        else if (types.Contains("WORK"))
                        {
                            if (t.BusinessTelephoneNumber == null) t.BusinessTelephoneNumber = number; else t.Business2TelephoneNumber = number;
                        }
                        else if (types.Contains("HOME"))
                        {
                            if (t.HomeTelephoneNumber == null) t.HomeTelephoneNumber = number; else t.Home2TelephoneNumber = number;
                        }
                        else t.OtherTelephoneNumber = number;
                        break;
                    case "ADR":
                        var address = types.Contains("HOME") ? contact.PhysicalAddresses.HomeAddress : contact.PhysicalAddresses.WorkAddress;
                        address.Street = string.Join("\r\n", new[] { Part(1), Part(2) }.Where(s => s != null));
                        address.City = Part(3); address.StateOrProvince = Part(4); address.PostalCode = Part(5); address.Country = Part(6);
                        var cityLine = string.Join(" ", new[] { address.City, address.StateOrProvince, address.PostalCode }.Where(s => s != null));
                        address.Address = string.Join("\r\n", new[] { address.Street, cityLine, address.Country }.Where(s => !string.IsNullOrEmpty(s)));
                        break;
                    case "URL": contact.PersonalInfo.BusinessHomePage = value.Trim(); break;
                    case "NOTE": contact.PersonalInfo.Notes = Unescape(value); break;
                    case "GENDER":
                    case "X-GENDER":
                        string g = value.Trim().ToUpperInvariant();
                        contact.PersonalInfo.Gender = g.StartsWith("F") ? MapiContactGender.Female : g.StartsWith("M") ? MapiContactGender.Male : MapiContactGender.Unspecified;
                        break;
                    case "PHOTO":
                        if (types.Contains("B") || types.Contains("BASE64"))
                            try { contact.photo = Convert.FromBase64String(value.Trim()); } catch (FormatException) { }
                        break;
                }
            }
            var e = contact.ElectronicAddresses;
            if (emails.Count > 0) e.Email1 = new MapiContactElectronicAddress { EmailAddress = emails[0] };
            if (emails.Count > 1) e.Email2 = new MapiContactElectronicAddress { EmailAddress = emails[1] };
            if (emails.Count > 2) e.Email3 = new MapiContactElectronicAddress { EmailAddress = emails[2] };
            e.DefaultEmailAddress = e.Email1;
            return contact;
        }

        // vCard 3.0 text of the contact.
        internal string ToVCard()
        {
            var card = new StringBuilder("BEGIN:VCARD\r\nVERSION:3.0\r\n");
            void Add(string name, params string[] values)
            {
                if (values.All(string.IsNullOrEmpty)) return;
                card.Append(name + ":" + string.Join(";", values.Select(Escape)) + "\r\n");
            }
            var n = NameInfo;
            Add("N", n.Surname, n.GivenName, n.MiddleName, n.DisplayNamePrefix, n.Generation);
            card.Append("FN:" + Escape(n.DisplayName) + "\r\n");
            Add("NICKNAME", n.Nickname);
            Add("ORG", ProfessionalInfo.CompanyName, ProfessionalInfo.DepartmentName);
            Add("TITLE", ProfessionalInfo.Title);
            var e = ElectronicAddresses;
            foreach (var email in new[] { e.Email1, e.Email2, e.Email3 })
                if (email != null) Add("EMAIL;TYPE=INTERNET", email.EmailAddress);
            var t = Telephones;
            Add("TEL;TYPE=WORK,VOICE", t.BusinessTelephoneNumber);
            Add("TEL;TYPE=WORK,VOICE", t.Business2TelephoneNumber);
            Add("TEL;TYPE=HOME,VOICE", t.HomeTelephoneNumber);
            Add("TEL;TYPE=HOME,VOICE", t.Home2TelephoneNumber);
            Add("TEL;TYPE=CELL,VOICE", t.MobileTelephoneNumber);
            Add("TEL;TYPE=PAGER", t.PagerTelephoneNumber);
            Add("TEL;TYPE=VOICE", t.OtherTelephoneNumber);
            if (e.BusinessFax != null) Add("TEL;TYPE=WORK,FAX", e.BusinessFax.FaxNumber);
            if (e.HomeFax != null) Add("TEL;TYPE=HOME,FAX", e.HomeFax.FaxNumber);
            foreach (var pair in new[] { Tuple.Create("WORK", PhysicalAddresses.WorkAddress), Tuple.Create("HOME", PhysicalAddresses.HomeAddress) })
            {
                var a = pair.Item2;
                Add("ADR;TYPE=" + pair.Item1, "", "", a.Street, a.City, a.StateOrProvince, a.PostalCode, a.Country);
            }
            Add("URL;TYPE=WORK", PersonalInfo.BusinessHomePage);
            Add("NOTE", PersonalInfo.Notes);
            if (photo != null) card.Append("PHOTO;ENCODING=b;TYPE=JPEG:" + Convert.ToBase64String(photo) + "\r\n");
            card.Append("END:VCARD\r\n");
            return card.ToString();
        }

        // The message form: the card as a text/vcard body, the photo as an attachment.
        internal MailMessage ToMailMessage()
        {
            var message = new MimeMessage { Subject = NameInfo.DisplayName ?? string.Empty };
            var card = new TextPart("vcard");
            card.SetText(Encoding.UTF8, ToVCard());
            if (photo == null)
                message.Body = card;
            else
                message.Body = new Multipart("mixed") { card, new MimePart("image", "jpeg")
                {
                    Content = new MimeContent(new MemoryStream(photo)),
                    ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
                    ContentTransferEncoding = ContentEncoding.Base64,
                    FileName = "ContactPicture.jpg"
                } };
            return new MailMessage(message);
        }

        static IEnumerable<string> Unfold(string text)
        {
            var lines = new List<string>();
            foreach (string raw in (text ?? "").Replace("\r\n", "\n").Split('\n'))
            {
                int last = lines.Count - 1;
                if (last >= 0 && raw.Length > 0 && (raw[0] == ' ' || raw[0] == '\t')) lines[last] += raw.Substring(1);
                else if (last >= 0 && lines[last].EndsWith("=") && lines[last].ToUpperInvariant().Contains("QUOTED-PRINTABLE")) lines[last] = lines[last].Substring(0, lines[last].Length - 1) + raw;
                else lines.Add(raw);
            }
            return lines;
        }

        // Decodes a quoted-printable value (vCard 2.1) in its CHARSET.
        static string Decode(string value, string[] head)
        {
            if (!head.Any(p => p.ToUpperInvariant().Contains("QUOTED-PRINTABLE"))) return value;
            string charset = head.Where(p => p.StartsWith("CHARSET=", StringComparison.OrdinalIgnoreCase)).Select(p => p.Substring(8)).FirstOrDefault();
            var bytes = new List<byte>();
            for (int i = 0; i < value.Length; i++)
            {
                int code;
                if (value[i] == '=' && i + 2 < value.Length && int.TryParse(value.Substring(i + 1, 2), System.Globalization.NumberStyles.HexNumber, null, out code))
                {
                    bytes.Add((byte)code);
                    i += 2;
                }
                else bytes.Add((byte)value[i]);
            }
            Encoding encoding;
            try { encoding = Encoding.GetEncoding(charset ?? "utf-8"); } catch (ArgumentException) { encoding = Encoding.UTF8; }
            return encoding.GetString(bytes.ToArray());
        }

        // Splits a structured value on unescaped ';'.
        static string[] SplitValue(string value)
        {
            var parts = new List<string>();
            var current = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length) { current.Append(value[i]).Append(value[++i]); continue; }
                if (value[i] == ';') { parts.Add(Unescape(current.ToString())); current.Clear(); continue; }
                current.Append(value[i]);
            }
            parts.Add(Unescape(current.ToString()));
            return parts.ToArray();
        }

        static string Unescape(string value)
        {
            var text = new StringBuilder();
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    char c = value[++i];
                    text.Append(c == 'n' || c == 'N' ? "\r\n" : c.ToString());
                }
                else text.Append(value[i]);
            }
            return text.ToString().Trim();
        }

        static string Escape(string value)
        {
            return (value ?? "").Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n");
        }
    }

    /// <summary>
    /// Setters in this stub are internal, so only vCard parsing fills these values. The
    /// Aspose.Email property sets can also be filled by callers, through public setters and a
    /// constructor taking the name parts.
    /// </summary>
    public class MapiContactNamePropertySet
    {
        public string GivenName { get; internal set; }
        public string MiddleName { get; internal set; }
        public string Surname { get; internal set; }
        public string Nickname { get; internal set; }
        public string DisplayName { get; internal set; }
        public string DisplayNamePrefix { get; internal set; }
        public string Generation { get; internal set; }
    }

    public class MapiContactProfessionalPropertySet
    {
        public string Title { get; internal set; }
        public string CompanyName { get; internal set; }
        public string DepartmentName { get; internal set; }
    }

    // Each address is null when the card has none.
    public class MapiContactElectronicAddressPropertySet
    {
        public MapiContactElectronicAddress Email1 { get; internal set; }
        public MapiContactElectronicAddress Email2 { get; internal set; }
        public MapiContactElectronicAddress Email3 { get; internal set; }
        public MapiContactElectronicAddress DefaultEmailAddress { get; internal set; }
        public MapiContactElectronicAddress BusinessFax { get; internal set; }
        public MapiContactElectronicAddress HomeFax { get; internal set; }
    }

    public class MapiContactElectronicAddress
    {
        public string EmailAddress { get; internal set; }
        public string FaxNumber { get; internal set; }
    }

    public class MapiContactTelephonePropertySet
    {
        public string BusinessTelephoneNumber { get; internal set; }
        public string Business2TelephoneNumber { get; internal set; }
        public string HomeTelephoneNumber { get; internal set; }
        public string Home2TelephoneNumber { get; internal set; }
        public string MobileTelephoneNumber { get; internal set; }
        public string OtherTelephoneNumber { get; internal set; }
        public string PagerTelephoneNumber { get; internal set; }
    }

    public class MapiContactPhysicalAddressPropertySet
    {
        public MapiContactPhysicalAddress WorkAddress { get; } = new MapiContactPhysicalAddress();
        public MapiContactPhysicalAddress HomeAddress { get; } = new MapiContactPhysicalAddress();
    }

    public class MapiContactPhysicalAddress
    {
        public string Address { get; internal set; }
        public string Street { get; internal set; }
        public string City { get; internal set; }
        public string StateOrProvince { get; internal set; }
        public string PostalCode { get; internal set; }
        public string Country { get; internal set; }
    }

    public enum MapiContactGender { Unspecified, Female, Male }

    public class MapiContactPersonalInfoPropertySet
    {
        public string Notes { get; internal set; }
        public string BusinessHomePage { get; internal set; }
        public MapiContactGender Gender { get; internal set; }
    }
}
