/*
 * Builds an archive with two Inbox messages and one Sent Items message, then checks the message
 * list of a selected folder and the address extraction to CSV, its log and its alert.
 */
using System.IO;
using Xunit;

namespace MsgViewer.Tests
{
	public class MessageTests : AppTest
	{
		string Pst() => Archive("a.pst",
			"Inbox/1.eml|Ann <ann@a.example>|Bob <bob@b.example>, Cid <cid@c.example>|att",
			"Inbox/2.eml|Cid <cid@c.example>|Bob <bob@b.example>",
			"Sent Items/3.eml|Bob <BOB@B.example>|Dee <dee@d.example>");

		[Fact]
		public void SelectingAFolderListsItsMessages()
		{
			string pst = Pst();
			string output = Run("Add File", pst, "select 2");

			Assert.Contains("Att | From | To | Subject | Sent | Received\n0: Att.png | Ann | Bob; Cid | About Inbox/1.eml | ", LastWindow(output));
			Assert.Contains("\n1:  | Cid | Bob | About Inbox/2.eml | ", LastWindow(output));

			// Row 2 is Inbox; selecting row 1, the archive itself, afterwards leaves no Inbox
			// subject in the list.
			Assert.DoesNotContain("About Inbox", LastWindow(Run("Add File", pst, "select 2", "select 1")));
		}

		[Fact]
		public void ExtractSavesEachAddressOnce()
		{
			string saved = Path.Combine(Home, "addresses.csv");

			string output = Run("Add File", Pst(), "Extract", saved);

			Assert.EndsWith("Contact Name | Email\n0: Ann | ann@a.example\n1: Bob | bob@b.example\n2: Cid | cid@c.example\n3: Dee | dee@d.example\n", LastWindow(output));
			Assert.Equal(new[] { "Ann,ann@a.example", "Bob,bob@b.example", "Cid,cid@c.example", "Dee,dee@d.example" }, File.ReadAllLines(saved));
			string log = Directory.GetFiles(Home, "SavingLog.txt", SearchOption.AllDirectories)[0];
			Assert.Equal("4 email addresses saved to " + saved + "\n", File.ReadAllText(log));
		}

		[Fact]
		public void ExtractWithNothingCheckedGivesAlert()
		{
			// check 0 unticks the root and with it every folder, so there is nothing to extract
			// and no save panel opens.
			string output = Run("Add File", Pst(), "check 0", "Extract");

			Assert.Contains("Alert: Please check the folders", output);
			Assert.DoesNotContain("SavePanel", output);
		}
	}
}
