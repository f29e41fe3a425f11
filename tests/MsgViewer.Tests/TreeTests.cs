/*
 * Checks the folder tree: how Add File, Add Folder and Remove Item fill it from archives, and how
 * tick clicks spread to a node's children and ancestors. The last two tests skip the console and
 * drive TreeDelegate and Node directly, where the expected values use 1 for unticked, 2 for ticked
 * and 3 for mixed.
 */
using System.IO;
using System.Linq;
using AppKit;
using Xunit;

namespace MsgViewer.Tests
{
	public class TreeTests : AppTest
	{
		string Pst(string name) => Archive(name,
			"Inbox/1.eml|Ann <ann@a.example>|Bob <bob@b.example>",
			"Inbox/Projects/2.eml|Cid <cid@c.example>|Ann <ann@a.example>",
			"Sent Items/3.eml|Bob <bob@b.example>|Dee <dee@d.example>");

		[Fact]
		public void AddFileShowsEachArchiveWithItsFoldersAndRejectsOthers()
		{
			string bad = Path.Combine(Home, "x.pst");
			File.WriteAllText(bad, "text");

			// The three paths go in as one typed line joined by ';'; the plain-text file in the
			// middle gets an alert while both ZIP archives are still added.
			string output = Run("Add File", Pst("a.pst") + ";" + bad + ";" + Pst("b.pst"));

			Assert.Contains("Alert: The file " + bad + " could not be opened", output);
			Assert.Contains("1:   [x] File.png a.pst\n2:     [x] Inbox.png Inbox\n3:       [x] FolderY.png Projects\n4:     [x] Sent.png Sent Items\n"
				+ "5:   [x] File.png b.pst\n6:     [x] Inbox.png Inbox\n7:       [x] FolderY.png Projects\n8:     [x] Sent.png Sent Items\n", LastWindow(output));
		}

		[Fact]
		public void AddFolderShowsTheFolderWithItsArchives()
		{
			Directory.CreateDirectory(Path.Combine(Home, "box"));
			Pst("box/b.pst");
			Pst("box/c.pst");

			// Desktop exists after start but holds no archive, so the first Add Folder is refused
			// and only box is listed.
			string output = Run("Add Folder", Path.Combine(Home, "Desktop"), "Add Folder", Path.Combine(Home, "box"));

			Assert.Contains("Alert: The selected folder holds no PST file.", output);
			Assert.Contains("1:   [x] Folder.png box\n2:     [x] File.png b.pst\n3:       [x] Inbox.png Inbox\n", LastWindow(output));
			// Rows 3 to 5 are b.pst's folders, so c.pst lands at row 6.
			Assert.Contains("6:     [x] File.png c.pst\n", LastWindow(output));
		}

		[Fact]
		public void CheckingAFolderChangesItsChildrenAndAncestors()
		{
			string output = Run("Add File", Pst("a.pst"), "check 2", "check 4", "check 2");

			// This matches the tree after Inbox is unticked: Projects follows it, and the archive
			// and root turn mixed because Sent Items stays ticked.
			Assert.Contains("0: [-] Root.png PST Files\n1:   [-] File.png a.pst\n2:     [-] Inbox.png Inbox\n3:       [ ] FolderY.png Projects\n4:     [x] Sent.png", output);
			Assert.Contains("0: [ ] Root.png PST Files\n1:   [ ] File.png a.pst\n2:     [ ] Inbox.png Inbox\n3:       [ ] FolderY.png Projects\n4:     [ ] Sent.png", LastWindow(output));
		}

		[Fact]
		public void RemoveItemTakesTheSelectedArchiveOut()
		{
			// Remove Item before any selection gives the alert; row 1 is then a.pst.
			string output = Run("Add File", Pst("a.pst") + ";" + Pst("b.pst"), "Remove Item", "select 1", "Remove Item");

			Assert.Contains("Alert: Please select a PST file or folder to remove.", output);
			Assert.DoesNotContain("a.pst", LastWindow(output));
			Assert.Contains("1:   [x] File.png b.pst\n", LastWindow(output));
		}

		/// <summary>
		/// Sets Parent and adds to Children, since the tick logic walks both up and down.
		/// </summary>
		static Node Child(Node parent, int state)
		{
			var node = new Node { Name = "n", Parent = parent, State = state };
			parent.Children.Add(node);
			return node;
		}

		/// <summary>
		/// Builds the row view the delegate gives the outline for node, presses its only button and
		/// returns the node's new state.
		/// </summary>
		static int Click(Node root, Node node)
		{
			var treeDelegate = new TreeDelegate();
			var outline = new NSOutlineView { DataSource = new TreeDataSource(root), Delegate = treeDelegate };
			var cell = treeDelegate.GetView(outline, new NSTableColumn { Title = "PST Files/ Folders" }, node);
			cell.Subviews.OfType<NSButton>().Single().PerformClick(null);
			return node.State;
		}

		[Fact]
		public void ClickCyclesOfTopLevelNodeFolderAndLeaf()
		{
			var root = new Node { Name = "root", State = 3 };
			Node folder = Child(root, 2), leaf = Child(folder, 2), other = Child(root, 2);

			// Root cycles 3, 1, 2, 1 and pushes each state down to every descendant, leaving all
			// at 1.
			Assert.Equal(new[] { 1, 2, 1 }, new[] { Click(root, root), Click(root, root), Click(root, root) });
			Assert.Equal(new[] { 1, 1, 1 }, new[] { folder.State, leaf.State, other.State });

			// Ticking folder ticks leaf and, with other still 1, makes root mixed; the next click
			// gives folder 3 and unticks leaf; the third gives 1.
			Assert.Equal(2, Click(root, folder));
			Assert.Equal(new[] { 2, 3 }, new[] { leaf.State, root.State });
			Assert.Equal(3, Click(root, folder));
			Assert.Equal(1, leaf.State);
			Assert.Equal(1, Click(root, folder));

			// A leaf toggles between 1 and 2, and folder and root are recomputed each time: leaf 2
			// makes its only parent 2 and root mixed, leaf 1 returns both to 1.
			Assert.Equal(2, Click(root, leaf));
			Assert.Equal(new[] { 2, 3 }, new[] { folder.State, root.State });
			Assert.Equal(1, Click(root, leaf));
			Assert.Equal(new[] { 1, 1 }, new[] { folder.State, root.State });
		}

		[Fact]
		public void ShowAllParentGivesMixedOrAllUnchecked()
		{
			var root = new Node { Name = "root" };
			Node folder = Child(root, 2);
			Child(folder, 2);
			Child(folder, 1);

			// The result comes from the children here: folder's children 2 and 1 make it mixed,
			// and root follows; with folder at 1, root becomes 1.
			new TreeDelegate().ShowAllParent(folder, 2);
			Assert.Equal(new[] { 3, 3 }, new[] { folder.State, root.State });

			folder.State = 1;
			new TreeDelegate().ShowAllParent(root, 3);
			Assert.Equal(1, root.State);
		}
	}
}
