/*
 * Checks the window printed at start with no input, the alert for a config file that does not
 * decrypt, and the lookup of one entry in an encrypted config file.
 */
using System.IO;
using Xunit;

namespace MsgViewer.Tests
{
	public class StartTests : AppTest
	{
		[Fact]
		public void StartsInDemoWithEveryToolbarItemEnabled()
		{
			string window = Run();

			Assert.StartsWith("== " + Constants.PRODUCTNAMEDEMO + "\n", window);
			Assert.Contains("Toolbar: Add File | Add Folder | Remove Item | Activate | Buy | Help | Website | About\n", window);
			Assert.Contains("0: [x] Root.png PST Files", window);
			Assert.True(Directory.Exists(Path.Combine(Home, "Desktop", "TalsaTix", Constants.PRODUCTNAMEDIR)));
		}

		[Fact]
		public void UnreadableConfigGivesAlertAndStaysInDemo()
		{
			Directory.CreateDirectory(Path.Combine(Home, Constants.PRODUCTNAMEDIR));
			File.WriteAllText(Path.Combine(Home, Constants.PRODUCTNAMEDIR, Constants.CONFIGFILE), "not ciphertext\n");

			string window = Run();

			Assert.StartsWith("Alert: ErrorCode008", window);
			Assert.Contains("== " + Constants.PRODUCTNAMEDEMO + "\n", window);
		}

		[Fact]
		public void ConfigEntryIsFoundAfterOtherLines()
		{
			// A controller on a zero handle, pointed at Home, lets ReadEntryFromConfigFile run
			// without starting the program.
			var controller = new WindowController(System.IntPtr.Zero) { CONFIGFILEPATH = Home };
			File.WriteAllLines(Path.Combine(Home, Constants.CONFIGFILE), new[]
			{
				Security.Encrypt("PType:1", Constants.ENC_DEC_KEY),
				Security.Encrypt("Key:AB-12", Constants.ENC_DEC_KEY)
			});

			// Each line is encrypted on its own and the key entry comes second, so the lookup must
			// scan past other lines; a prefix found on no line gives an empty string.
			Assert.Equal("AB-12", controller.ReadEntryFromConfigFile(Constants.CONFIGFILE, "Key:"));
			Assert.Equal("", controller.ReadEntryFromConfigFile(Constants.CONFIGFILE, "Name:"));
		}
	}
}
