/*
 * Builds a MimeKit message from a draft request, writes it as a .eml file in the temp folder and,
 * unless Silent is set, hands that file to the platform's default opener. CreateAndOpenDraft
 * checks the attachment first, fills From and To through the parse helpers and attaches the file
 * under an optional display name. It then adds draft-marking headers. An X-Unsent line is written
 * as raw bytes ahead of the MIME output, and the temp file stays on disk after opening.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using MimeKit;
using MimeKit.Utils;
using UcMailDraftRequest = Draravo.Platform.Uc.Mail.Models.MailDraftRequest;

namespace Draravo.Platform.Uc.Mail.Services
{
    /// <summary>
    /// EDI UC modul: skapar ett E-postkoncept med PDF som bilaga och öppnar det i standardprogrammet.
    /// </summary>
    public sealed class MailDraftService : IMailDraftService
    {
        public const String DefaultFromAddress = null;

        /// <summary>
        /// Runs once, before the type is first used, so the provider is registered before any
        /// message is built.
        /// </summary>
        static MailDraftService()
        {
            // Säkerställ att Windows-1252 (CP-1252) kodningen är tillgänglig
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public void CreateAndOpenDraft(UcMailDraftRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");

            // A blank path fails here with InvalidOperationException, while a missing file fails
            // next with FileNotFoundException.
            if (String.IsNullOrWhiteSpace(request.AttachmentPath))
                throw new InvalidOperationException("Attachment file not found.");

            if (!File.Exists(request.AttachmentPath))
                throw new FileNotFoundException("Attachment file not found.", request.AttachmentPath);

            // A null value makes ApplyTo return without adding any recipient.
            var to = String.IsNullOrWhiteSpace(request.Recipient) ? null : request.Recipient.Trim();

            var mime = new MimeMessage
            {
                Subject = request.Subject ?? String.Empty
            };

            ApplyFrom(mime, request.FromAddress);
            ApplyTo(mime, to);

            // Both bodies get non-empty placeholders, so ToMessageBody builds a text and an HTML
            // alternative alongside the attachment.
            var bb = new BodyBuilder
            {
                TextBody = " ",
                HtmlBody = "<html><body><p>&#160;</p></body></html>"
            };
            var att = bb.Attachments.Add(request.AttachmentPath);
            var attachmentDisplayName = BuildAttachmentDisplayName(request);
            // Only a MimePart carries a file name, and renaming changes only the name shown in the
            // draft.
            if (!String.IsNullOrEmpty(attachmentDisplayName) && att is MimePart mp) mp.FileName = attachmentDisplayName;
            mime.Body = bb.ToMessageBody();

            // At this point ApplyFrom has already accepted this same trimmed text.
            var fromForReturnPath = String.IsNullOrWhiteSpace(request.FromAddress)
                ? null
                : request.FromAddress.Trim();

            SetDraftLikeHeaders(mime, fromForReturnPath);

            // The GUID in N format (32 hex digits, no dashes) gives each call its own file name in
            // the shared temp folder.
            var tmp = Path.Combine(
                Path.GetTempPath(),
                "Draravo mejlutkast - " + Guid.NewGuid().ToString("N") + ".eml");

            using (var stream = File.Create(tmp))
            {
                // SetDraftLikeHeaders strips X-Unsent from the MimeKit headers, so this raw line
                // is the file's first line and its only copy.
                var unsentHeaderBytes = Encoding.UTF8.GetBytes("X-Unsent: 1\r\n");
                stream.Write(unsentHeaderBytes, 0, unsentHeaderBytes.Length);

                mime.WriteTo(stream);
            }

            // With Silent set, the file is still written, but nothing is launched.
            if (!request.Silent)
            {
                OpenWithShell(tmp);
            }
        }

        private static void ApplyFrom(MimeMessage mime, String raw)
        {
            if (String.IsNullOrWhiteSpace(raw)) return;
            var trimmed = raw.Trim();
            // A parse failure becomes a FormatException that names the rejected text.
            if (!MailboxAddress.TryParse(trimmed, out var fromMailbox))
                throw new FormatException("FromAddress har ogiltig e-postsyntax: " + trimmed);
            mime.From.Add(fromMailbox);
        }

        private static void ApplyTo(MimeMessage mime, String raw)
        {
            if (String.IsNullOrWhiteSpace(raw)) return;
            var trimmed = raw.Trim();
            // Several comma-separated addresses are allowed, and a parse that yields no addresses
            // is treated as invalid.
            if (!InternetAddressList.TryParse(trimmed, out var list) || list.Count == 0)
                throw new FormatException("Recipient har ogiltig e-postsyntax: " + trimmed);
            mime.To.AddRange(list);
        }

        /// <summary>Namn som bilagan ska ha i draften (utan/med filändelse) om anroparen satt AlternativeAttachmentBaseName; annars null (behåll filnamnet på disk).</summary>
        private static String BuildAttachmentDisplayName(UcMailDraftRequest request)
        {
            var baseName = request.AlternativeAttachmentBaseName;
            if (String.IsNullOrEmpty(baseName)) return null;
            var path = request.AttachmentPath;
            // The last dot in the whole path is used; one before the last folder separator lies in
            // a folder name, so the file has no extension.
            var dot = path.LastIndexOf('.');
            // For example, the path C:\out\faktura.pdf with base name Faktura 12 gives Faktura
            // 12.pdf, while a path with no dot or one ending in a dot gives just the base name.
            if (dot < 0 || dot >= path.Length - 1 || dot < path.LastIndexOfAny(new[] { '/', '\\' })) return baseName;
            return baseName + path.Substring(dot);
        }

        private static void SetDraftLikeHeaders(MimeMessage mime, String fromForReturnPath)
        {
            mime.Headers.Remove("X-Unsent");

            // Replace sets the header whether or not it already exists, so each of these ends up
            // with a single value.
            mime.Headers.Replace("X-Status", "D");
            mime.Headers.Replace("X-Draft-Flag", "YES");
            mime.Headers.Replace("X-Mozilla-Draft-Info", "internal/draft; vcard=0; receipt=0; DSN=0; uuencode=0");

            // Message-Id and Date are filled in only when absent, and Date is set in UTC.
            if (!mime.Headers.Contains(HeaderId.MessageId))
                mime.MessageId = MimeUtils.GenerateMessageId();

            if (!mime.Headers.Contains(HeaderId.Date))
                mime.Date = DateTimeOffset.UtcNow;

            if (!String.IsNullOrWhiteSpace(fromForReturnPath)
                && !mime.Headers.Contains(HeaderId.ReturnPath))
            {
                // The trimmed From text is wrapped in angle brackets.
                mime.Headers.Replace(HeaderId.ReturnPath, "<" + fromForReturnPath + ">");
            }
        }

        private static void OpenWithShell(String filePath)
        {
            // Mono 6 on Linux throws "Access denied" for a document instead of handing it to
            // xdg-open, so there the desktop's opener is started by name.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                // The path is quoted because the generated file name contains spaces.
                Process.Start("xdg-open", "\"" + filePath + "\"");
                return;
            }

            // Shell execution lets the OS pick the program registered for .eml, since a document
            // path can't be started directly.
            Process.Start(new ProcessStartInfo
            {
                FileName = filePath,
                UseShellExecute = true
            });
        }
    }
}
