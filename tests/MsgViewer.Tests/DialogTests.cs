/*
 * Drives the Activate, About, Help and Website toolbar commands with typed lines and checks the
 * printed sheets, alerts and side effects.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace MsgViewer.Tests
{
	public class DialogTests : AppTest
	{
		[Fact]
		public void ActivationRefusedStaysInDemo()
		{
			// The second Activate presses the sheet's button while the key field is still empty;
			// the typed key is then refused.
			string output = Run("Activate", "Activate", "type ABC-123", "Activate");

			Assert.Contains("-- Sheet ActivateLicDlg\nActivation key:\n[]\n<Activate>\n<Cancel>\n", output);
			Assert.Contains("Alert: Please enter the activation key.", output);
			Assert.Contains("[ABC-123]\n<Activate>\n<Cancel>\nAlert: The activation key was not accepted.\n== " + Constants.PRODUCTNAMEDEMO + "\n", output);
			// A refused key writes no config file.
			Assert.False(File.Exists(Path.Combine(Home, Constants.PRODUCTNAMEDIR, Constants.CONFIGFILE)));
			Assert.DoesNotContain("-- Sheet", LastWindow(Run("Activate", "Cancel")));
		}

		[Fact]
		public void AboutShowsVersionAndCopyright()
		{
			string output = Run("About", "OK");

			Assert.Contains("-- Sheet AboutUSDlg\n" + Constants.ABOUTUS_VERSION + "\n" + Constants.ABOUTUS_COPYRIGHT + "\n<OK>\n", output);
			Assert.DoesNotContain("-- Sheet", LastWindow(output));
		}

		[Fact]
		public void HelpAndWebsiteGoToTheDesktopOpener()
		{
			string opened = Path.Combine(Home, "opened"), bin = Directory.CreateDirectory(Path.Combine(Home, "bin")).FullName;
			// A script named xdg-open, put first in PATH, appends each argument it gets to a file,
			// so the URLs handed to the opener can be read back.
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + opened + "'\n");
			File.SetUnixFileMode(Path.Combine(bin, "xdg-open"), UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			try
			{
				Run("Help", "Website");
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
			}

			// The opener may still be running after Run returns, so this polls for up to about
			// five seconds until both lines exist; Order makes the check ignore which URL came
			// first.
			for (int wait = 0; wait < 50 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); wait++)
				Thread.Sleep(100);
			Assert.Equal(new[] { Constants.WEBSITE, Constants.HELPURL }.Order(), File.ReadAllLines(opened).Order());
		}
	}
}
