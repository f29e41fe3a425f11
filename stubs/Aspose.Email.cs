// Stand-in for Aspose.Email, which needs a paid licence and is not served here. A ".pst" here is a ZIP
// file whose folders are the archive's folders and whose .eml files are their messages, read with MimeKit.
// Only the members that MsgViewer calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Aspose.Email.Mapi;
using MimeKit;
using MimeKit.Utils;

namespace Aspose.Email.Storage.Pst
{
	public class PersonalStorage : IDisposable
	{
		readonly ZipArchive archive;

		PersonalStorage(ZipArchive archive)
		{
			this.archive = archive;
			RootFolder = new FolderInfo(archive, "");
		}

		/// <summary>Throws on a file that is not such a ZIP.</summary>
		public static PersonalStorage FromFile(string path) => new PersonalStorage(ZipFile.OpenRead(path));

		public FolderInfo RootFolder { get; }

		public void Dispose() => archive.Dispose();
	}

	public class FolderInfo
	{
		readonly ZipArchive archive;
		/// <summary>The folder's path in the ZIP, ending in '/'; "" for the root.</summary>
		readonly string path;

		internal FolderInfo(ZipArchive archive, string path)
		{
			this.archive = archive;
			this.path = path;
		}

		public string DisplayName => Path.GetFileName(path.TrimEnd('/'));

		public int ContentCount => Messages().Count();

		public List<FolderInfo> GetSubFolders() => archive.Entries
			.Select(entry => entry.FullName)
			.Where(name => name.StartsWith(path) && name.IndexOf('/', path.Length) > path.Length)
			.Select(name => name.Substring(0, name.IndexOf('/', path.Length) + 1))
			.Distinct()
			.Select(folder => new FolderInfo(archive, folder))
			.ToList();

		public IEnumerable<MapiMessage> EnumerateMapiMessages()
		{
			foreach (ZipArchiveEntry entry in Messages().ToList())
				using (Stream stream = entry.Open())
					yield return new MapiMessage(MimeMessage.Load(stream));
		}

		IEnumerable<ZipArchiveEntry> Messages() => archive.Entries.Where(entry => entry.FullName.StartsWith(path)
			&& entry.FullName.IndexOf('/', path.Length) < 0 && entry.Name.EndsWith(".eml", StringComparison.OrdinalIgnoreCase));
	}
}

namespace Aspose.Email.Mapi
{
	public class MapiRecipient
	{
		public string DisplayName { get; internal set; }
		public string EmailAddress { get; internal set; }
	}

	public class MapiMessage
	{
		internal MapiMessage(MimeMessage message)
		{
			MailboxAddress sender = message.From.Mailboxes.FirstOrDefault();
			SenderName = sender?.Name ?? "";
			SenderEmailAddress = sender?.Address ?? "";
			DisplayTo = string.Join("; ", message.To.Mailboxes.Select(to => string.IsNullOrEmpty(to.Name) ? to.Address : to.Name));
			Subject = message.Subject ?? "";
			ClientSubmitTime = message.Date.UtcDateTime;
			// The newest Received header, on top, ends with the time of delivery.
			string received = message.Headers[HeaderId.Received];
			DeliveryTime = received != null && DateUtils.TryParse(received.Substring(received.LastIndexOf(';') + 1), out DateTimeOffset delivered)
				? delivered.UtcDateTime : ClientSubmitTime;
			Attachments = message.Attachments.ToList();
			Recipients = message.To.Mailboxes.Concat(message.Cc.Mailboxes).Concat(message.Bcc.Mailboxes)
				.Select(mailbox => new MapiRecipient { DisplayName = mailbox.Name ?? "", EmailAddress = mailbox.Address }).ToList();
		}

		public string SenderName { get; }
		public string SenderEmailAddress { get; }
		public string DisplayTo { get; }
		public string Subject { get; }
		public DateTime ClientSubmitTime { get; }
		public DateTime DeliveryTime { get; }
		public List<MimeEntity> Attachments { get; }
		public List<MapiRecipient> Recipients { get; }
	}
}
