// Stand-in for the Aspose.Email library (paid, not served): mail messages, addresses and attachments
// handed to MimeKit; the Outlook .msg format is written by MsgKit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;
using MimeKit.Text;

namespace Aspose.Email
{
    public class MailMessage : IDisposable
    {
        internal readonly MimeMessage Mime;
        Encoding bodyEncoding = Encoding.UTF8;

        public MailMessage() { Mime = new MimeMessage(); }
        internal MailMessage(MimeMessage mime) { Mime = mime; }

        // Reads an EML file; an Outlook .msg is turned into MIME by MsgKit; a vCard (the form
        // MapiContact.Save writes for MsgUnicode) becomes a message that carries the card.
        public static MailMessage Load(string path)
        {
            byte[] data = File.ReadAllBytes(path);
            if (data.Length >= 4 && data[0] == 0xD0 && data[1] == 0xCF && data[2] == 0x11 && data[3] == 0xE0)
            {
                var eml = new MemoryStream();
                MsgKit.Converter.ConvertMsgToEml(new MemoryStream(data), eml);
                eml.Position = 0;
                return new MailMessage(MimeMessage.Load(eml));
            }
            string head = Encoding.UTF8.GetString(data, 0, Math.Min(data.Length, 64)).TrimStart('\uFEFF', ' ', '\r', '\n', '\t');
            if (head.StartsWith("BEGIN:VCARD", StringComparison.OrdinalIgnoreCase))
                return Mapi.MapiContact.FromVCardText(Encoding.UTF8.GetString(data)).ToMailMessage();
            return new MailMessage(MimeMessage.Load(new MemoryStream(data)));
        }

        public string Subject
        {
            get { return Mime.Subject ?? string.Empty; }
            set { Mime.Subject = value; }
        }

        public DateTime Date
        {
            get { return MimeTree.ToLocal(Mime.Date); }
            set { Mime.Date = new DateTimeOffset(value); }
        }

        public MailAddress From
        {
            get { var list = Mime.From.Mailboxes.ToList(); return list.Count == 0 ? null : new MailAddress(list); }
            set { Mime.From.Clear(); if (value != null) Mime.From.AddRange(value.Mailboxes); }
        }

        public MailAddressCollection To
        {
            get { return new MailAddressCollection(Mime.To.Mailboxes); }
            set { Mime.To.Clear(); if (value != null) Mime.To.AddRange(value.Mailboxes); }
        }

        /// <summary>
        /// CC and Bcc have no setter, and each access returns a new snapshot. This collection has
        /// no Add, so recipients cannot be added through them as they can with Aspose's live
        /// collections.
        /// </summary>
        public MailAddressCollection CC { get { return new MailAddressCollection(Mime.Cc.Mailboxes); } }
        public MailAddressCollection Bcc { get { return new MailAddressCollection(Mime.Bcc.Mailboxes); } }

        public string HtmlBody
        {
            get { return Mime.HtmlBody; }
            set { SetHtmlBody(value); }
        }

        // Re-encodes the text parts of the body in the given character set.
        public Encoding BodyEncoding
        {
            get { return bodyEncoding; }
            set
            {
                bodyEncoding = value;
                foreach (var leaf in MimeTree.Leaves(Mime.Body, null).ToList())
                    if (MimeTree.IsBodyText(leaf.Key))
                    {
                        var part = (TextPart)leaf.Key;
                        MimeTree.SetText(part, value, part.Text);
                    }
            }
        }

        public AttachmentCollection Attachments { get { return new AttachmentCollection(this); } }

        internal IEnumerable<MimeEntity> AttachmentEntities()
        {
            return MimeTree.Leaves(Mime.Body, null)
                .Where(l => !MimeTree.IsBodyText(l.Key) && !MimeTree.IsLinked(l.Key, l.Value))
                .Select(l => l.Key).ToList();
        }

        internal void AddEntity(MimeEntity entity)
        {
            var mixed = Mime.Body as Multipart;
            if (mixed != null && mixed.ContentType.IsMimeType("multipart", "mixed"))
            {
                mixed.Add(entity);
                return;
            }
            mixed = new Multipart("mixed");
            if (Mime.Body != null) mixed.Add(Mime.Body);
            mixed.Add(entity);
            Mime.Body = mixed;
        }

        internal bool RemoveEntity(MimeEntity entity)
        {
            if (Mime.Body == entity)
            {
                Mime.Body = new TextPart("plain") { Text = string.Empty };
                return true;
            }
            foreach (var leaf in MimeTree.Leaves(Mime.Body, null))
                if (leaf.Key == entity && leaf.Value != null)
                    return leaf.Value.Remove(entity);
            return false;
        }

        // An alternate view joins the text body in a multipart/alternative.
        public void AddAlternateView(AlternateView view)
        {
            MimeEntity part = view.Entity;
            if (Mime.Body == null) { Mime.Body = part; return; }
            var alt = Mime.Body as Multipart;
            if (alt != null && alt.ContentType.IsMimeType("multipart", "alternative")) { alt.Add(part); return; }
            if (alt != null && alt.Count > 0 && (alt[0] is TextPart || alt[0].ContentType.IsMimeType("multipart", "alternative")))
            {
                var inner = alt[0] as Multipart;
                if (inner != null) inner.Add(part);
                else alt[0] = new MultipartAlternative() { alt[0], part };
                return;
            }
            Mime.Body = new MultipartAlternative() { Mime.Body, part };
        }

        void SetHtmlBody(string html)
        {
            var leaves = MimeTree.Leaves(Mime.Body, null).Where(l => MimeTree.IsBodyText(l.Key)).ToList();
            var current = leaves.FirstOrDefault(l => l.Key.ContentType.IsMimeType("text", "html"));
            if (current.Key != null)
            {
                MimeTree.SetText((TextPart)current.Key, bodyEncoding, html ?? string.Empty);
                return;
            }
            var part = new TextPart("html");
            MimeTree.SetText(part, bodyEncoding, html ?? string.Empty);
            var plain = leaves.FirstOrDefault(l => l.Key.ContentType.IsMimeType("text", "plain"));
            if (plain.Key != null)
            {
                var alt = new MultipartAlternative() { plain.Key, part };
                if (plain.Value == null) Mime.Body = alt;
                else plain.Value[plain.Value.IndexOf(plain.Key)] = alt;
            }
            else if (Mime.Body == null)
                Mime.Body = part;
            else if (Mime.Body is Multipart && Mime.Body.ContentType.IsMimeType("multipart", "mixed"))
                ((Multipart)Mime.Body).Insert(0, part);
            else
                Mime.Body = new Multipart("mixed") { part, Mime.Body };
        }

        // The body as HTML; inline images referenced by cid: are embedded as data: URIs.
        internal string BodyAsHtml()
        {
            string html = Mime.HtmlBody;
            if (html == null) html = new TextToHtml().Convert(Mime.TextBody ?? string.Empty);
            foreach (var leaf in MimeTree.Leaves(Mime.Body, null))
            {
                var part = leaf.Key as MimePart;
                if (part == null || part.ContentId == null || part.Content == null || html.IndexOf("cid:" + part.ContentId, StringComparison.OrdinalIgnoreCase) < 0) continue;
                var data = new MemoryStream();
                part.Content.DecodeTo(data);
                html = html.Replace("cid:" + part.ContentId, "data:" + part.ContentType.MimeType + ";base64," + Convert.ToBase64String(data.ToArray()));
            }
            return html;
        }

        /// <summary>
        /// The file written depends only on the kind of the options, and no other save setting has
        /// any effect here.
        /// </summary>
        public void Save(string path, SaveOptions options)
        {
            switch (options.Kind)
            {
                case SaveOptions.SaveKind.Msg:
                    var eml = new MemoryStream();
                    Mime.WriteTo(eml);
                    eml.Position = 0;
                    using (var msg = File.Create(path))
                        MsgKit.Converter.ConvertEmlToMsg(eml, msg);
                    break;
                case SaveOptions.SaveKind.Html:
                    File.WriteAllText(path, BodyAsHtml(), new UTF8Encoding(false));
                    break;
                case SaveOptions.SaveKind.Mhtml:
                    SaveMhtml(path);
                    break;
                default:
                    Mime.WriteTo(path);
                    break;
            }
        }

        // A multipart/related MIME file of the HTML body and the parts it references.
        void SaveMhtml(string path)
        {
            var mht = new MimeMessage();
            mht.From.AddRange(Mime.From);
            mht.To.AddRange(Mime.To);
            mht.Cc.AddRange(Mime.Cc);
            mht.Subject = Mime.Subject;
            if (Mime.Date != DateTimeOffset.MinValue) mht.Date = Mime.Date;
            var html = new TextPart("html");
            MimeTree.SetText(html, Encoding.UTF8, Mime.HtmlBody ?? new TextToHtml().Convert(Mime.TextBody ?? string.Empty));
            var related = new MultipartRelated() { html };
            related.ContentType.Parameters["type"] = "text/html";
            foreach (var leaf in MimeTree.Leaves(Mime.Body, null))
                if (leaf.Key is MimePart && leaf.Key.ContentId != null && !MimeTree.IsBodyText(leaf.Key))
                    related.Add(leaf.Key);
            mht.Body = related.Count == 1 ? (MimeEntity)html : related;
            mht.WriteTo(path);
        }

        public void Dispose() { Mime.Dispose(); }
    }

    // Helpers over the MIME tree of a message.
    internal static class MimeTree
    {
        // Leaf parts of the tree, each with the multipart that holds it (null for the root).
        public static IEnumerable<KeyValuePair<MimeEntity, Multipart>> Leaves(MimeEntity entity, Multipart parent)
        {
            if (entity == null) yield break;
            var multipart = entity as Multipart;
            if (multipart == null)
            {
                yield return new KeyValuePair<MimeEntity, Multipart>(entity, parent);
                yield break;
            }
            foreach (var child in multipart.ToList())
                foreach (var leaf in Leaves(child, multipart))
                    yield return leaf;
        }

        // Text shown as the message body (or as an alternate view), not an attachment.
        public static bool IsBodyText(MimeEntity entity)
        {
            return entity is TextPart && !entity.IsAttachment && ((TextPart)entity).FileName == null;
        }

        // A resource of the HTML body (an inline image of a multipart/related).
        public static bool IsLinked(MimeEntity entity, Multipart parent)
        {
            return !entity.IsAttachment && entity.ContentId != null && parent != null && parent.ContentType.IsMimeType("multipart", "related");
        }

        public static string FileName(MimeEntity entity)
        {
            return (entity.ContentDisposition != null ? entity.ContentDisposition.FileName : null) ?? entity.ContentType.Name;
        }

        // A name for an attachment that has none.
        public static string DefaultName(MimeEntity entity)
        {
            var message = entity as MessagePart;
            if (message != null) return (message.Message != null && !string.IsNullOrEmpty(message.Message.Subject) ? message.Message.Subject : "message") + ".eml";
            string extension;
            return "attachment" + (MimeTypes.TryGetExtension(entity.ContentType.MimeType, out extension) ? extension : ".dat");
        }

        public static void Save(MimeEntity entity, string path)
        {
            using (var file = File.Create(path))
            {
                var part = entity as MimePart;
                if (part != null) { if (part.Content != null) part.Content.DecodeTo(file); }
                else if (entity is MessagePart) ((MessagePart)entity).Message.WriteTo(file);
                else entity.WriteTo(file, true);
            }
        }

        // Sets the text and a transfer encoding that keeps it 7-bit safe (quoted-printable when needed).
        public static void SetText(TextPart part, Encoding encoding, string text)
        {
            part.SetText(encoding, text);
            part.Prepare(EncodingConstraint.SevenBit);
        }

        public static MimeMessage Clone(MimeMessage message)
        {
            var data = new MemoryStream();
            message.WriteTo(data);
            data.Position = 0;
            return MimeMessage.Load(data);
        }

        public static DateTime ToLocal(DateTimeOffset date)
        {
            return date == DateTimeOffset.MinValue ? DateTime.MinValue : date.LocalDateTime;
        }

        // Visible text of an HTML document.
        public static string HtmlText(string html)
        {
            if (html == null) return null;
            var text = new StringBuilder();
            var tokenizer = new HtmlTokenizer(new StringReader(html));
            HtmlToken token;
            bool hidden = false;
            while (tokenizer.ReadNextToken(out token))
            {
                var tag = token as HtmlTagToken;
                if (tag != null)
                {
                    if (tag.Id == HtmlTagId.Script || tag.Id == HtmlTagId.Style || tag.Id == HtmlTagId.Head) hidden = !tag.IsEndTag;
                    else if (tag.Id == HtmlTagId.Br || tag.Id == HtmlTagId.P || tag.Id == HtmlTagId.Div || tag.Id == HtmlTagId.TR || tag.Id == HtmlTagId.LI) text.Append("\r\n");
                }
                else if (token is HtmlDataToken && !hidden)
                    text.Append(((HtmlDataToken)token).Data);
            }
            return text.ToString();
        }
    }

    // One address, or the list of mailboxes of a From header (Count and the indexer).
    public class MailAddress
    {
        internal readonly List<MailboxAddress> Mailboxes;

        internal MailAddress(List<MailboxAddress> mailboxes) { Mailboxes = mailboxes; }
        internal MailAddress(MailboxAddress mailbox) { Mailboxes = new List<MailboxAddress> { mailbox }; }

        public string Address { get { return Mailboxes[0].Address; } }
        public string User { get { return Mailboxes[0].LocalPart; } }
        public int Count { get { return Mailboxes.Count; } }
        public MailAddress this[int index] { get { return new MailAddress(Mailboxes[index]); } }

        public static implicit operator MailAddress(string address)
        {
            var list = InternetAddressList.Parse(address).Mailboxes.ToList();
            if (list.Count == 0) throw new FormatException("No mail address in: " + address);
            return new MailAddress(list);
        }

        public override string ToString() { return string.Join(", ", Mailboxes.Select(m => m.ToString())); }
    }

    public class MailAddressCollection : IEnumerable<MailAddress>
    {
        internal readonly List<MailboxAddress> Mailboxes;

        internal MailAddressCollection(IEnumerable<MailboxAddress> mailboxes) { Mailboxes = mailboxes.ToList(); }

        public int Count { get { return Mailboxes.Count; } }
        public MailAddress this[int index] { get { return new MailAddress(Mailboxes[index]); } }

        public static implicit operator MailAddressCollection(string addresses)
        {
            return new MailAddressCollection(InternetAddressList.Parse(addresses).Mailboxes);
        }

        public IEnumerator<MailAddress> GetEnumerator() { return Mailboxes.Select(m => new MailAddress(m)).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        public override string ToString() { return string.Join(", ", Mailboxes.Select(m => m.ToString())); }
    }

    public abstract class AttachmentBase
    {
        internal readonly MimeEntity Entity;
        internal AttachmentBase(MimeEntity entity) { Entity = entity; }

        /// <summary>
        /// Only the media type is carried over. Parameters of the MIME part, such as its name or
        /// charset, are dropped, whereas Aspose fills them in.
        /// </summary>
        public System.Net.Mime.ContentType ContentType { get { return new System.Net.Mime.ContentType(Entity.ContentType.MimeType); } }
    }

    public class Attachment : AttachmentBase
    {
        internal Attachment(MimeEntity entity) : base(entity) { }

        public Attachment(string path) : base(new MimePart(MimeTypes.GetMimeType(path))
        {
            Content = new MimeContent(new MemoryStream(File.ReadAllBytes(path))),
            ContentDisposition = new ContentDisposition(ContentDisposition.Attachment),
            ContentTransferEncoding = ContentEncoding.Base64,
            FileName = Path.GetFileName(path)
        }) { }

        public string Name { get { return MimeTree.FileName(Entity) ?? MimeTree.DefaultName(Entity); } }

        public void Save(string path) { MimeTree.Save(Entity, path); }
    }

    // A live view of the attachments of a message.
    public class AttachmentCollection : IEnumerable<Attachment>
    {
        readonly MailMessage owner;
        internal AttachmentCollection(MailMessage owner) { this.owner = owner; }

        List<Attachment> Items() { return owner.AttachmentEntities().Select(e => new Attachment(e)).ToList(); }

        public int Count { get { return Items().Count; } }
        public Attachment this[int index] { get { return Items()[index]; } }
        public void Add(Attachment attachment) { owner.AddEntity(attachment.Entity); }
        public bool Remove(Attachment attachment) { return owner.RemoveEntity(attachment.Entity); }
        public void Clear() { foreach (var attachment in Items()) owner.RemoveEntity(attachment.Entity); }
        public IEnumerator<Attachment> GetEnumerator() { return Items().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class AlternateView : AttachmentBase
    {
        /// <summary>
        /// Only this internal constructor exists, so outside code cannot build a view to pass to
        /// AddAlternateView. Aspose creates views with AlternateView.CreateAlternateViewFromString.
        /// </summary>
        internal AlternateView(MimeEntity entity) : base(entity) { }
    }

    public class SaveOptions
    {
        internal enum SaveKind { Eml, Msg, Html, Mhtml }
        internal readonly SaveKind Kind;
        internal SaveOptions(SaveKind kind) { Kind = kind; }

        public static SaveOptions DefaultEml { get { return new SaveOptions(SaveKind.Eml); } }
        public static SaveOptions DefaultMsgUnicode { get { return new SaveOptions(SaveKind.Msg); } }
        public static SaveOptions DefaultHtml { get { return new SaveOptions(SaveKind.Html); } }
        public static SaveOptions DefaultMhtml { get { return new SaveOptions(SaveKind.Mhtml); } }
    }

    public enum MailMessageSaveType { OutlookMessageFormatUnicode }

    // The .msg always carries the message's own dates (MsgKit takes them from the MIME headers).
    public class MsgSaveOptions : SaveOptions
    {
        /// <summary>
        /// The save type argument is ignored, and PreserveOriginalDates is stored but never read.
        /// </summary>
        public MsgSaveOptions(MailMessageSaveType type) : base(SaveKind.Msg) { }
        public bool PreserveOriginalDates { get; set; }
    }

    // The stand-in has no licence to grant.
    public class License
    {
        /// <summary>
        /// Every call throws, so code that sets a licence at start-up fails here unless it catches
        /// the exception. Aspose instead applies the licence read from the stream.
        /// </summary>
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The stand-in library has no licence to grant.");
        }
    }
}
