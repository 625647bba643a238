using System;

namespace Draravo.Platform.Uc.Mail.Models
{
    /// <summary>
    /// Input for a single draft; only AttachmentPath is required, everything else may be null or
    /// blank.
    /// </summary>
    public sealed class MailDraftRequest
    {
        public String AttachmentPath { get; set; }
        public String Subject { get; set; }
        public String Recipient { get; set; }

        // Visningsnamn för bilagan (utan filändelse); filändelsen tas från AttachmentPath.
        public String AlternativeAttachmentBaseName { get; set; }
        public Boolean Silent { get; set; }
        public IntPtr ParentWindowHandle { get; set; }

        // Optional; when set, used as From and as Return-Path.
        public String FromAddress { get; set; }
    }
}
