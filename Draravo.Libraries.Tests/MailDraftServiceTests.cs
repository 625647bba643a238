/*
 * Exercises MailDraftService.CreateAndOpenDraft by reading the .eml draft it writes back with
 * MimeKit. Each test gets its own temp folder for input files, created in Init and deleted in
 * Cleanup. The drafts themselves land in the shared temp folder, so a test finds its own draft as
 * the difference between the draft list before and after the call. Every request here sets Silent.
 */
using System;
using System.IO;
using System.Linq;
using Draravo.Platform.Uc.Mail.Models;
using Draravo.Platform.Uc.Mail.Services;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using MimeKit;

namespace Draravo.Libraries.Tests
{
	[TestClass]
	public class MailDraftServiceTests
	{
		private string _folder;

		[TestInitialize]
		public void Init()
		{
			// A GUID in the folder name keeps repeated or parallel runs from sharing input files.
			_folder = Path.Combine(Path.GetTempPath(), "DraravoMailTest" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_folder);
		}

		[TestCleanup]
		public void Cleanup()
		{
			Directory.Delete(_folder, true);
		}

		private static string[] Drafts()
		{
			// Drafts are looked for in the temp folder itself, not in _folder, so Cleanup never
			// removes them and each test must delete its own.
			return Directory.GetFiles(Path.GetTempPath(), "Draravo mejlutkast - *.eml");
		}

		[TestMethod]
		public void CreateAndOpenDraftWritesAnUnsentEmlWithTheAttachment()
		{
			var pdf = Path.Combine(_folder, "f123.pdf");
			// A few bytes are enough, because the test only compares the decoded attachment with
			// this file's bytes.
			File.WriteAllBytes(pdf, new byte[] { 0x25, 0x50, 0x44, 0x46, 1, 2, 3 });
			var before = Drafts();

			new MailDraftService().CreateAndOpenDraft(new MailDraftRequest
			{
				AttachmentPath = pdf,
				Subject = "Faktura 123",
				Recipient = " kund@example.se, ekonomi@example.se ",
				FromAddress = "byra@example.se",
				AlternativeAttachmentBaseName = "Faktura 123",
				Silent = true
			});

			// Single fails if the call wrote no draft or more than one, or if another draft
			// matching the pattern appeared during the call.
			var eml = Drafts().Except(before).Single();
			try
			{
				// X-Unsent: 1 must be the very first header line, ending in CRLF, so the raw text
				// is checked before MimeKit parses it.
				Assert.IsTrue(File.ReadAllText(eml).StartsWith("X-Unsent: 1\r\n"));
				var message = MimeMessage.Load(eml);
				Assert.AreEqual("Faktura 123", message.Subject);
				Assert.AreEqual("byra@example.se", message.From.Mailboxes.Single().Address);
				// The recipient string has surrounding spaces and a comma. Both addresses must
				// come out trimmed and in their original order.
				CollectionAssert.AreEqual(new[] { "kund@example.se", "ekonomi@example.se" }, message.To.Mailboxes.Select(m => m.Address).ToArray());
				Assert.AreEqual("<byra@example.se>", message.Headers[HeaderId.ReturnPath]);
				Assert.AreEqual("YES", message.Headers["X-Draft-Flag"]);
				Assert.AreEqual("D", message.Headers["X-Status"]);
				Assert.IsFalse(string.IsNullOrEmpty(message.MessageId));

				var attachment = (MimePart)message.Attachments.Single();
				// The attachment name comes from AlternativeAttachmentBaseName plus the source
				// file's extension, not from the source name f123.
				Assert.AreEqual("Faktura 123.pdf", attachment.FileName);
				Assert.AreEqual("application/pdf", attachment.ContentType.MimeType);
				var content = new MemoryStream();
				attachment.Content.DecodeTo(content);
				// Undoing the transfer encoding must give back the original bytes exactly.
				CollectionAssert.AreEqual(File.ReadAllBytes(pdf), content.ToArray());
			}
			finally
			{
				// Deleting in finally keeps a failed assertion from leaving the draft behind in
				// the shared temp folder.
				File.Delete(eml);
			}
		}

		[TestMethod]
		public void CreateAndOpenDraftRefusesMissingAttachmentsAndBadAddresses()
		{
			var service = new MailDraftService();
			Assert.ThrowsException<ArgumentNullException>(() => service.CreateAndOpenDraft(null));
			// A whitespace-only path gives InvalidOperationException. A path that names no file
			// gives FileNotFoundException, which carries that path.
			Assert.ThrowsException<InvalidOperationException>(() => service.CreateAndOpenDraft(new MailDraftRequest { AttachmentPath = " ", Silent = true }));
			var missing = Assert.ThrowsException<FileNotFoundException>(() => service.CreateAndOpenDraft(new MailDraftRequest { AttachmentPath = Path.Combine(_folder, "saknas.pdf"), Silent = true }));
			Assert.AreEqual(Path.Combine(_folder, "saknas.pdf"), missing.FileName);

			var pdf = Path.Combine(_folder, "f.pdf");
			File.WriteAllText(pdf, "x");
			var before = Drafts();
			// A bad recipient or sender address throws FormatException. The draft list afterwards
			// must equal the one before, so a refused address writes no draft.
			Assert.ThrowsException<FormatException>(() => service.CreateAndOpenDraft(new MailDraftRequest { AttachmentPath = pdf, Recipient = "inte en adress@", Silent = true }));
			Assert.ThrowsException<FormatException>(() => service.CreateAndOpenDraft(new MailDraftRequest { AttachmentPath = pdf, FromAddress = "<<", Silent = true }));
			CollectionAssert.AreEquivalent(before, Drafts());
		}
	}
}
