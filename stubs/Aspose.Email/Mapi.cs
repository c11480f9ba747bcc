// Stand-in for the Aspose.Email library (paid, not served): MAPI views of messages, calendars and
// recipients, built from the MimeKit message they come from.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Aspose.Email.Calendar;
using MimeKit;

namespace Aspose.Email.Mapi
{
    public interface IMapiMessageItem
    {
    }

    public enum BodyContentType { PlainText, Html }

    [Flags]
    public enum MapiMessageFlags { MSGFLAG_READ = 0x1 }

    public class MapiConversionOptions
    {
        MapiConversionOptions() { }
        public static MapiConversionOptions UnicodeFormat { get { return new MapiConversionOptions(); } }
    }

    public static class MapiPropertyTag
    {
        public const long PR_ATTACH_CONTENT_ID = 0x3712001E;
        public const long PR_ATTACH_CONTENT_ID_W = 0x3712001F;
    }

    public class MapiMessage : IMapiMessageItem
    {
        internal readonly MimeMessage Mime;
        readonly MapiAttachmentCollection attachments;
        MapiMessageFlags flags = MapiMessageFlags.MSGFLAG_READ;

        // Works on its own copy, so later changes to the MailMessage do not reach it.
        MapiMessage(MimeMessage mime)
        {
            Mime = mime;
            attachments = new MapiAttachmentCollection(this, MimeTree.Leaves(mime.Body, null)
                .Where(l => !MimeTree.IsBodyText(l.Key)).Select(l => new MapiAttachment(l.Key)));
        }

        public static MapiMessage FromMailMessage(MailMessage message) { return new MapiMessage(MimeTree.Clone(message.Mime)); }
        /// <summary>
        /// The options are ignored, and every conversion yields the same MIME copy.
        /// </summary>
        public static MapiMessage FromMailMessage(MailMessage message, MapiConversionOptions options) { return FromMailMessage(message); }
        public static MapiMessage Load(string path) { return new MapiMessage(MailMessage.Load(path).Mime); }

        public string Subject { get { return Mime.Subject ?? string.Empty; } }
        public string Body { get { return Mime.TextBody ?? MimeTree.HtmlText(Mime.HtmlBody); } }
        public string BodyHtml { get { return Mime.HtmlBody; } }
        public BodyContentType BodyType { get { return Mime.HtmlBody != null ? BodyContentType.Html : BodyContentType.PlainText; } }
        public DateTime DeliveryTime { get { return MimeTree.ToLocal(Mime.Date); } }
        public MapiAttachmentCollection Attachments { get { return attachments; } }
        public MapiMessageFlags Flags { get { return flags; } }

        public string SenderEmailAddress
        {
            get
            {
                var sender = Mime.Sender ?? Mime.From.Mailboxes.FirstOrDefault();
                return sender != null ? sender.Address : string.Empty;
            }
        }

        public string DisplayTo { get { return Display(Mime.To); } }
        public string DisplayCc { get { return Display(Mime.Cc); } }

        static string Display(InternetAddressList list)
        {
            return string.Join("; ", list.Mailboxes.Select(m => string.IsNullOrEmpty(m.Name) ? m.Address : m.Name));
        }

        /// <summary>
        /// The flags start as read whatever the source message was, and this setter only replaces
        /// the stored value. Aspose reads and keeps the read state as the message's MAPI flags
        /// property.
        /// </summary>
        public void SetMessageFlags(MapiMessageFlags value) { flags = value; }

        // A calendar or contact carried as the message body becomes that item; otherwise the message.
        public IMapiMessageItem ToMapiMessageItem()
        {
            foreach (var leaf in MimeTree.Leaves(Mime.Body, null))
            {
                if (!MimeTree.IsBodyText(leaf.Key)) continue;
                var part = (TextPart)leaf.Key;
                if (part.ContentType.IsMimeType("text", "calendar"))
                    return new MapiCalendar(IcsEvent.Parse(part.Text));
                if (part.ContentType.IsMimeType("text", "vcard") || part.ContentType.IsMimeType("text", "x-vcard") || part.ContentType.IsMimeType("text", "directory"))
                    return MapiContact.FromVCardText(part.Text);
            }
            return this;
        }
    }

    public class MapiAttachmentCollection : IEnumerable<MapiAttachment>
    {
        readonly MapiMessage owner;
        readonly List<MapiAttachment> items;

        internal MapiAttachmentCollection(MapiMessage owner, IEnumerable<MapiAttachment> items)
        {
            this.owner = owner;
            this.items = items.ToList();
        }

        public int Count { get { return items.Count; } }
        public MapiAttachment this[int index] { get { return items[index]; } }

        public void Clear()
        {
            foreach (var leaf in MimeTree.Leaves(owner.Mime.Body, null).ToList())
                if (leaf.Value != null && items.Any(a => a.Entity == leaf.Key))
                    leaf.Value.Remove(leaf.Key);
            items.Clear();
        }

        public IEnumerator<MapiAttachment> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class MapiAttachment
    {
        internal readonly MimeEntity Entity;
        readonly MapiPropertyCollection properties = new MapiPropertyCollection();

        internal MapiAttachment(MimeEntity entity)
        {
            Entity = entity;
            // Only the content ID is filled in, under the Unicode tag. Every other MAPI property
            // that an Aspose attachment exposes is absent here, so the indexer throws
            // KeyNotFoundException for it.
            if (entity.ContentId != null)
                properties.Items[MapiPropertyTag.PR_ATTACH_CONTENT_ID_W] = new MapiProperty(entity.ContentId);
        }

        public string LongFileName { get { return MimeTree.FileName(Entity); } }
        public string DisplayName { get { return LongFileName ?? MimeTree.DefaultName(Entity); } }
        public string FileName { get { return LongFileName; } }
        public string MimeTag { get { return Entity.ContentType.MimeType; } }
        public MapiPropertyCollection Properties { get { return properties; } }

        // The extension with its dot, or null when the name has none.
        public string Extension
        {
            get
            {
                string name = LongFileName;
                int dot = name == null ? -1 : name.LastIndexOf('.');
                return dot < 0 || dot == name.Length - 1 ? null : name.Substring(dot);
            }
        }

        public void Save(string path) { MimeTree.Save(Entity, path); }
    }

    public class MapiPropertyCollection
    {
        internal readonly Dictionary<long, MapiProperty> Items = new Dictionary<long, MapiProperty>();

        public bool ContainsKey(long tag) { return Items.ContainsKey(tag); }
        public MapiProperty this[long tag] { get { return Items[tag]; } }
    }

    public class MapiProperty
    {
        readonly string value;
        internal MapiProperty(string value) { this.value = value; }
        public string GetString() { return value; }
    }

    public enum MapiRecipientType { MAPI_TO = 1 }

    public class MapiRecipientCollection
    {
        internal readonly List<KeyValuePair<string, string>> Items = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The recipient type is ignored. Every recipient added here later becomes a required
        /// participant in the ATTENDEE lines of the event.
        /// </summary>
        public void Add(string emailAddress, string displayName, MapiRecipientType type)
        {
            Items.Add(new KeyValuePair<string, string>(emailAddress, displayName));
        }
    }

    public class MapiCalendarAttendees
    {
        public MapiRecipientCollection AppointmentRecipients { get; set; }
        public bool ResponseRequested { get; set; }
    }

    public class MapiCalendar : IMapiMessageItem
    {
        internal readonly IcsEvent Event;
        internal MapiCalendar(IcsEvent ev) { Event = ev; }

        public string Subject
        {
            get { return Event.Get("SUMMARY"); }
            set { Event.Set("SUMMARY", value); }
        }

        // Setting the attendees replaces the ATTENDEE lines of the event.
        public MapiCalendarAttendees Attendees
        {
            get { return attendees; }
            set
            {
                attendees = value;
                Event.Lines.RemoveAll(l => IcsEvent.NameOf(l) == "ATTENDEE");
                if (value == null || value.AppointmentRecipients == null) return;
                foreach (var recipient in value.AppointmentRecipients.Items)
                {
                    MailboxAddress mailbox;
                    string address = MailboxAddress.TryParse(recipient.Key, out mailbox) ? mailbox.Address : recipient.Key;
                    string name = mailbox != null && !string.IsNullOrEmpty(mailbox.Name) ? mailbox.Name : (recipient.Value != recipient.Key ? recipient.Value : null);
                    Event.Lines.Add("ATTENDEE" + (string.IsNullOrEmpty(name) ? "" : ";CN=\"" + name.Replace("\"", "'") + "\"")
                        + ";ROLE=REQ-PARTICIPANT;RSVP=" + (value.ResponseRequested ? "TRUE" : "FALSE") + ":mailto:" + address);
                }
            }
        }
        MapiCalendarAttendees attendees;

        /// <summary>
        /// The format argument is ignored, and the event is always written as iCalendar text.
        /// Aspose can also save an appointment in other formats, such as MSG.
        /// </summary>
        public void Save(string path, AppointmentSaveFormat format)
        {
            File.WriteAllText(path, Event.Write(null), new UTF8Encoding(false));
        }
    }

    public enum ContactSaveFormat { VCard, MsgUnicode }
}
