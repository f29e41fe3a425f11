using System;
using System.IO;
using System.Linq;
using AppKit;
using Foundation;
using Aspose.Email.Storage.Pst;

namespace MsgViewer
{
	public partial class ViewController : NSViewController
	{
		Node rootNode;

		public ViewController(IntPtr handle) : base(handle)
		{
		}

		[Outlet]
		NSOutlineView FolderTree { get; set; }

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			rootNode = new Node { Name = "PST Files", itemFlag = 0, State = 2 };
			TreeDataSource treeSource = new TreeDataSource(rootNode);
			FolderTree.DataSource = treeSource;
			FolderTree.Delegate = new TreeDelegate(treeSource);
			FolderTree.ReloadData();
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

			string folderPath = panel.Url.Path.TrimEnd('/');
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
			if (folderNode.HasChildren)
			{
				rootNode.leaf.Add(folderNode);
			}
			FolderTree.ReloadData();
		}

		public void RemoveItem(NSObject sender)
		{
			Node node = FolderTree.ItemAtRow(FolderTree.SelectedRow) as Node;
			if (node == null || node.Parent == null)
			{
				ShowAlert("Please select a PST file or folder to remove.");
				return;
			}

			node.Parent.leaf.Remove(node);
			DisposeStorage(node);
			FolderTree.ReloadData();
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
				pst = PersonalStorage.FromFile(path);
			}
			catch (Exception error)
			{
				string error2 = string.Format("{0} exception caught", error);

				Log.WriteErrorLog(" " + error2 + " in VC.APF01");
				ShowAlert("The file " + path + " could not be opened as a PST file.");
				return;
			}

			Node fileNode = new Node { Name = Path.GetFileName(path), FullPath = path, itemFlag = 2, State = 2, Parent = parent, pst = pst, RootfolderInfo = pst.RootFolder };
			AddFolderNodes(fileNode, pst.RootFolder);
			parent.leaf.Add(fileNode);
		}

		void AddFolderNodes(Node parent, FolderInfo folder)
		{
			foreach (FolderInfo subFolder in folder.GetSubFolders())
			{
				// itemFlag 3: TreeDelegate picks the icon from the folder's name.
				Node node = new Node { Name = subFolder.DisplayName, PSfolderInfo = subFolder, EmailCount = subFolder.ContentCount, itemFlag = 3, State = 2, Parent = parent };
				AddFolderNodes(node, subFolder);
				parent.leaf.Add(node);
			}
		}

		void DisposeStorage(Node node)
		{
			if (node.itemFlag == 2)
			{
				node.pst.Dispose();
			}
			foreach (Node child in node.leaf)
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

		public void PostActivation()
		{
		}
	}
}
