/*
 * Keeps a tree of opened PST archives and drives the folder outline, the message table and the
 * address table from it. AddFiles and AddFolder open archives through AddPstFile, which mirrors
 * each archive's folder hierarchy as Node children under rootNode. RemoveItem unhooks a subtree
 * and disposes the archives under it. FolderSelected fills messageSource from the selected folder,
 * and ExtractClick gathers the addresses of every checked folder into addressSource and writes
 * them to a file. Each change to the tree or to a table source is followed by ReloadData on its
 * view, so that the view reads it again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppKit;
using Foundation;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace MsgViewer
{
	public partial class ViewController : NSViewController
	{
		/// <summary>
		/// Top of the tree, created in ViewDidLoad. Its Parent stays null, and RemoveItem uses that
		/// to refuse to remove it.
		/// </summary>
		Node rootNode;
		/// <summary>
		/// Rows of the message table, rebuilt on each selection; addressSource holds one row per
		/// distinct extracted address.
		/// </summary>
		TableDataSource messageSource = new TableDataSource();
		TableDataSource addressSource = new TableDataSource();

		public ViewController(IntPtr handle) : base(handle)
		{
		}

		[Outlet]
		NSOutlineView FolderTree { get; set; }

		[Outlet]
		NSTableView MessageTable { get; set; }

		[Outlet]
		NSTableView AddressTable { get; set; }

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// itemFlag tells node kinds apart: 0 for this root, 1 for a folder chosen in
			// AddFolder, 2 for a PST file, 3 for a folder inside one. DisposeStorage relies on 2.
			// Nodes start with State 2, the value CheckedFolders selects.
			rootNode = new Node { Name = "PST Files", itemFlag = 0, State = 2 };
			TreeDataSource treeSource = new TreeDataSource(rootNode);
			FolderTree.DataSource = treeSource;
			FolderTree.Delegate = new TreeDelegate(treeSource);
			FolderTree.ReloadData();

			MessageTable.DataSource = messageSource;
			MessageTable.Delegate = new TableDelegate(messageSource);
			AddressTable.DataSource = addressSource;
			AddressTable.Delegate = new TableDelegate(addressSource);
		}

		public void AddFiles(NSObject sender)
		{
			NSOpenPanel panel = NSOpenPanel.OpenPanel;
			panel.CanChooseFiles = true;
			panel.CanChooseDirectories = false;
			panel.AllowsMultipleSelection = true;
			panel.AllowedFileTypes = new string[] { "pst" };

			if (panel.RunModal() == 1)
			{
				foreach (NSUrl url in panel.Urls)
				{
					AddPstFile(rootNode, url.Path);
				}
				FolderTree.ReloadData();
			}
		}

		public void AddFolder(NSObject sender)
		{
			NSOpenPanel panel = NSOpenPanel.OpenPanel;
			panel.CanChooseFiles = false;
			panel.CanChooseDirectories = true;
			panel.AllowsMultipleSelection = false;

			if (panel.RunModal() != 1)
			{
				return;
			}

			// Dropping a trailing slash lets Path.GetFileName return the folder's own name; for
			// example, /Users/a/Mail/ gives Mail instead of an empty string.
			string folderPath = panel.Url.Path.TrimEnd('/');
			// Only the folder's top level is searched, and sorting by path fixes the order of the
			// file nodes.
			string[] files = Directory.GetFiles(folderPath, "*.pst").OrderBy(file => file).ToArray();
			if (files.Length == 0)
			{
				ShowAlert("The selected folder holds no PST file.");
				return;
			}

			Node folderNode = new Node { Name = Path.GetFileName(folderPath), FullPath = folderPath, itemFlag = 1, State = 2, Parent = rootNode };
			foreach (string file in files)
			{
				AddPstFile(folderNode, file);
			}
			// If none of the folder's archives could be opened, the folder node is dropped rather
			// than added empty.
			if (folderNode.HasChildren)
			{
				rootNode.Children.Add(folderNode);
			}
			FolderTree.ReloadData();
		}

		public void RemoveItem(NSObject sender)
		{
			// With no selection SelectedRow is -1 and ItemAtRow gives null. The root has no
			// Parent. Both cases end with the alert.
			Node node = FolderTree.ItemAtRow(FolderTree.SelectedRow) as Node;
			if (node == null || node.Parent == null)
			{
				ShowAlert("Please select a PST file or folder to remove.");
				return;
			}

			// Detaching comes first. DisposeStorage then walks the whole subtree, so removing a
			// folder node closes every archive under it.
			node.Parent.Children.Remove(node);
			DisposeStorage(node);
			FolderTree.ReloadData();
		}

		/// <summary>
		/// Lists the messages of the selected PST folder; any other row empties the list.
		/// </summary>
		[Action("FolderSelected:")]
		void FolderSelected(NSObject sender)
		{
			Node node = FolderTree.ItemAtRow(FolderTree.SelectedRow) as Node;
			messageSource.TableList.Clear();
			if (node != null && node.PSfolderInfo != null)
			{
				foreach (MapiMessage message in node.PSfolderInfo.EnumerateMapiMessages())
				{
					// Each row also carries the folder and the message itself. Attachment presence
					// is shown as the text "true" or "false", and both times are shown through
					// DateTime.ToString.
					messageSource.TableList.Add(new Table(message.Attachments.Count > 0 ? "true" : "false", message.SenderName, message.DisplayTo, message.Subject,
						message.ClientSubmitTime.ToString(), message.DeliveryTime.ToString(), node.PSfolderInfo, message));
				}
			}
			MessageTable.ReloadData();
		}

		/// <summary>
		/// Collects the sender and recipients of every message in the checked PST folders, once per
		/// address whatever its case, and saves them as "name,address" lines where the user chooses.
		/// </summary>
		[Action("ExtractClick:")]
		void ExtractClick(NSObject sender)
		{
			// Checked PST folders are found at any depth. Their ancestors' state does not matter,
			// because CheckedFolders descends into every child.
			List<Node> folders = CheckedFolders(rootNode).ToList();
			if (folders.Count == 0)
			{
				ShowAlert("Please check the folders to extract the email addresses from.");
				return;
			}

			// The first spelling and display name found win, in folder order, with each message's
			// sender before its recipients.
			HashSet<string> addresses = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			// Emptied before the walk so that rows from an earlier extraction do not carry over.
			addressSource.TableList.Clear();
			foreach (Node folder in folders)
			{
				foreach (MapiMessage message in folder.PSfolderInfo.EnumerateMapiMessages())
				{
					AddAddress(addresses, message.SenderName, message.SenderEmailAddress);
					foreach (MapiRecipient recipient in message.Recipients)
					{
						AddAddress(addresses, recipient.DisplayName, recipient.EmailAddress);
					}
				}
			}
			AddressTable.ReloadData();
			if (addressSource.TableList.Count == 0)
			{
				ShowAlert("No email address was found in the checked folders.");
				return;
			}

			NSSavePanel panel = NSSavePanel.SavePanel;
			if (panel.RunModal() != 1)
			{
				return;
			}
			try
			{
				// Stored before writing so that the catch can name the path in its alert.
				Constants.savingDestPath = panel.Url.Path;
				File.WriteAllLines(Constants.savingDestPath, addressSource.TableList.Select(row => row.SecondColumn + "," + row.ThirdColumn));
				Log.WriteLog(addressSource.TableList.Count + " email addresses saved to " + Constants.savingDestPath);
			}
			catch (Exception error)
			{
				string error2 = string.Format("{0} exception caught", error);

				Log.WriteErrorLog(" " + error2 + " in VC.EC01");
				ShowAlert("The email addresses could not be saved to " + Constants.savingDestPath + ".");
			}
		}

		IEnumerable<Node> CheckedFolders(Node node)
		{
			// Gives the matching direct children first, then the matches from each child's
			// subtree. For root → file F → folders A and B, with C inside A, the result is A, B,
			// C.
			return node.Children.Where(child => child.State == 2 && child.PSfolderInfo != null).Concat(node.Children.SelectMany(CheckedFolders));
		}

		void AddAddress(HashSet<string> addresses, string name, string address)
		{
			// Null or empty addresses are skipped. Add returns false for an address already
			// present, so only the first one found gets a row.
			if (!string.IsNullOrEmpty(address) && addresses.Add(address))
			{
				addressSource.TableList.Add(new Table { SecondColumn = name, ThirdColumn = address });
			}
		}

		/// <summary>
		/// Adds a file node for the archive under parent, with a node for each of its folders; an
		/// archive that cannot be opened gives an alert and adds nothing.
		/// </summary>
		void AddPstFile(Node parent, string path)
		{
			PersonalStorage pst;
			try
			{
				// A file that fails to open is logged and reported, then skipped, so the loops in
				// AddFiles and AddFolder go on with the next file.
				pst = PersonalStorage.FromFile(path);
			}
			catch (Exception error)
			{
				string error2 = string.Format("{0} exception caught", error);

				Log.WriteErrorLog(" " + error2 + " in VC.APF01");
				ShowAlert("The file " + path + " could not be opened as a PST file.");
				return;
			}

			// The file node keeps the open storage until DisposeStorage runs, because its folder
			// nodes read messages from it later.
			Node fileNode = new Node { Name = Path.GetFileName(path), FullPath = path, itemFlag = 2, State = 2, Parent = parent, pst = pst, RootfolderInfo = pst.RootFolder };
			AddFolderNodes(fileNode, pst.RootFolder);
			parent.Children.Add(fileNode);
		}

		void AddFolderNodes(Node parent, FolderInfo folder)
		{
			foreach (FolderInfo subFolder in folder.GetSubFolders())
			{
				// itemFlag 3: TreeDelegate picks the icon from the folder's name.
				Node node = new Node { Name = subFolder.DisplayName, PSfolderInfo = subFolder, EmailCount = subFolder.ContentCount, itemFlag = 3, State = 2, Parent = parent };
				// EmailCount is read once here, when the tree is built, and is not updated
				// afterwards.
				AddFolderNodes(node, subFolder);
				parent.Children.Add(node);
			}
		}

		void DisposeStorage(Node node)
		{
			// Only file nodes own a storage. Every other node is only walked.
			if (node.itemFlag == 2)
			{
				node.pst.Dispose();
			}
			foreach (Node child in node.Children)
			{
				DisposeStorage(child);
			}
		}

		internal static void ShowAlert(string message)
		{
			NSAlert alert = new NSAlert();
			alert.AlertStyle = NSAlertStyle.Warning;
			alert.MessageText = message;
			alert.RunModal();
		}

		/// <summary>
		/// Leaves demo mode once the activation has been accepted.
		/// </summary>
		public void PostActivation()
		{
			View.Window.Title = Constants.STANDARD_PRODUCTNAME;
		}
	}
}
