using System;
using AppKit;
using Foundation;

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
		}

		public void AddFolder(NSObject sender)
		{
		}

		public void RemoveItem(NSObject sender)
		{
		}

		public void PostActivation()
		{
		}
	}
}
