using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using AppKit;
using MimeKit;
using Xunit;

namespace MsgViewer.Tests
{
	/// <summary>Runs the program from its start in a fresh HOME, with typed console lines.</summary>
	[Collection("Console")]
	public abstract class AppTest : IDisposable
	{
		protected readonly string Home = Directory.CreateTempSubdirectory().FullName;

		protected AppTest() => Environment.SetEnvironmentVariable("HOME", Home);

		public void Dispose() => Directory.Delete(Home, true);

		protected static string Run(params string[] lines)
		{
			TextWriter console = Console.Out;
			var output = new StringWriter();
			Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
			Console.SetOut(output);
			try
			{
				NSApplication.Init();
				NSApplication.Main(new string[0]);
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		/// <summary>The window as printed after the last line.</summary>
		protected static string LastWindow(string output) => output.Substring(output.LastIndexOf("== "));

		/// <summary>A stand-in ".pst": a ZIP of folders and .eml files; a message is "path|from|to", "|att" adds an attachment.</summary>
		protected string Archive(string name, params string[] messages)
		{
			string path = Path.Combine(Home, name);
			using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
			foreach (string[] parts in Array.ConvertAll(messages, message => message.Split('|')))
			{
				var message = new MimeMessage();
				message.From.Add(MailboxAddress.Parse(parts[1]));
				message.To.AddRange(InternetAddressList.Parse(parts[2]));
				message.Subject = "About " + parts[0];
				var body = new BodyBuilder { TextBody = "Hello" };
				if (parts.Length > 3)
					body.Attachments.Add("notes.txt", Encoding.UTF8.GetBytes("notes"));
				message.Body = body.ToMessageBody();
				using Stream entry = zip.CreateEntry(parts[0]).Open();
				message.WriteTo(entry);
			}
			return path;
		}
	}
}
