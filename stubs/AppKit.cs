// Stand-in for macOS's AppKit (Xamarin.Mac), which this machine does not have: the types and members that
// MsgViewer calls, plain, doing the host's part. Tables and outlines ask their data source and delegate
// for every cell on ReloadData; alerts and panels talk through the console (see NSApplication.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CoreGraphics;
using Foundation;

namespace AppKit
{
	public enum NSButtonType { Switch }

	public enum NSCellStateValue { Off, On, Mixed }

	public enum NSLineBreakMode { TruncatingTail }

	public enum NSAlertStyle { Warning }

	public enum NSImageName { Info }

	public class NSColor : NSObject
	{
		public static NSColor Clear { get; } = new NSColor();
	}

	public class NSImage : NSObject
	{
		public string Name { get; private set; }

		/// <summary>An image of that name when that file is in the output's Resources/, else null.</summary>
		public static NSImage ImageNamed(string name) =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", name)) ? new NSImage { Name = name } : null;

		/// <summary>
		/// AppKit maps this to a system image. This stub instead looks for a Resources file named
		/// Info and gives null when there is none.
		/// </summary>
		public static NSImage ImageNamed(NSImageName name) => ImageNamed(name.ToString());
	}

	public class NSView : NSObject
	{
		readonly List<NSView> subviews = new List<NSView>();

		public NSView[] Subviews => subviews.ToArray();
		public NSWindow Window { get; internal set; }
		public string Identifier { get; set; }
		public string ToolTip { get; set; }

		public void AddSubview(NSView view) => subviews.Add(view);
	}

	public class NSControl : NSView
	{
		public event EventHandler Activated;

		internal void SendAction() => Activated?.Invoke(this, EventArgs.Empty);
	}

	public class NSButton : NSControl
	{
		internal bool IsSwitch;

		public NSButton()
		{
		}

		/// <summary>
		/// The frame is ignored here, as in the other frame constructors. AppKit would size and
		/// place the view by it.
		/// </summary>
		public NSButton(CGRect frame)
		{
		}

		public string Title { get; set; }
		public NSCellStateValue State { get; set; }
		public bool AllowsMixedState { get; set; }

		public void SetButtonType(NSButtonType type) => IsSwitch = type == NSButtonType.Switch;

		public void PerformClick(NSObject sender)
		{
			if (IsSwitch)
				State = State == NSCellStateValue.On ? NSCellStateValue.Off : NSCellStateValue.On;
			SendAction();
		}
	}

	public class NSCell : NSObject
	{
		public NSLineBreakMode LineBreakMode { get; set; }
	}

	public class NSTextField : NSControl
	{
		public NSTextField()
		{
		}

		public NSTextField(CGRect frame)
		{
		}

		public string StringValue { get; set; } = "";
		public NSColor BackgroundColor { get; set; }
		public bool Bordered { get; set; }
		public bool Editable { get; set; }
		public bool Selectable { get; set; }
		public NSCell Cell { get; } = new NSCell();
	}

	public class NSImageView : NSView
	{
		public NSImageView(CGRect frame)
		{
		}

		public NSImage Image { get; set; }
	}

	public class NSTableCellView : NSView
	{
		public NSImageView ImageView { get; set; }
		public NSTextField TextField { get; set; }
	}

	public class NSTableColumn : NSObject
	{
		public string Title { get; set; }
	}

	public class NSTableViewDataSource : NSObject
	{
		public virtual nint GetRowCount(NSTableView tableView) => 0;
	}

	public class NSTableViewDelegate : NSObject
	{
		public virtual bool ShouldSelectRow(NSTableView tableView, nint row) => true;

		public virtual NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row) => null;
	}

	public class NSOutlineViewDataSource : NSObject
	{
		public virtual nint GetChildrenCount(NSOutlineView outlineView, NSObject item) => 0;

		public virtual NSObject GetChild(NSOutlineView outlineView, nint childIndex, NSObject item) => null;

		public virtual bool ItemExpandable(NSOutlineView outlineView, NSObject item) => false;

		public virtual NSObject GetObjectValue(NSOutlineView outlineView, NSTableColumn tableColumn, NSObject item) => null;
	}

	public class NSOutlineViewDelegate : NSObject
	{
		public virtual NSView GetView(NSOutlineView outlineView, NSTableColumn tableColumn, NSObject item) => null;
	}

	public class NSTableView : NSControl
	{
		internal readonly List<NSTableColumn> Columns = new List<NSTableColumn>();
		/// <summary>The views of each row, one per column, as the delegate returned them.</summary>
		internal readonly List<NSView[]> Rows = new List<NSView[]>();

		public NSTableViewDataSource DataSource { get; set; }
		public NSTableViewDelegate Delegate { get; set; }
		public nint SelectedRow { get; internal set; } = -1;

		/// <summary>No view is reused.</summary>
		public NSView MakeView(string identifier, NSObject owner) => null;

		public virtual void ReloadData()
		{
			Rows.Clear();
			for (nint row = 0; row < DataSource.GetRowCount(this); row++)
				Rows.Add(Columns.Select(column => Delegate.GetViewForItem(this, column, row)).ToArray());
		}
	}

	public class NSOutlineView : NSTableView
	{
		internal readonly List<NSObject> Items = new List<NSObject>();
		internal readonly List<int> Levels = new List<int>();

		public new NSOutlineViewDataSource DataSource { get; set; }
		public new NSOutlineViewDelegate Delegate { get; set; }

		public NSObject ItemAtRow(nint row) => row >= 0 && row < Items.Count ? Items[(int)row] : null;

		/// <summary>Walks the data source from the null item, every row expanded.</summary>
		public override void ReloadData()
		{
			Items.Clear();
			Levels.Clear();
			Rows.Clear();
			AddChildren(null, 0);
		}

		void AddChildren(NSObject parent, int level)
		{
			for (nint index = 0; index < DataSource.GetChildrenCount(this, parent); index++)
			{
				NSObject item = DataSource.GetChild(this, index, parent);
				Items.Add(item);
				Levels.Add(level);
				Rows.Add(Columns.Select(column => Delegate.GetView(this, column, item)).ToArray());
				AddChildren(item, level + 1);
			}
		}
	}

	public class NSToolbarItem : NSObject
	{
		public event EventHandler Activated;

		public string Label { get; set; }
		public bool Enabled { get; set; } = true;

		internal void SendAction() => Activated?.Invoke(this, EventArgs.Empty);
	}

	public class NSWindow : NSObject
	{
		internal readonly List<NSToolbarItem> Toolbar = new List<NSToolbarItem>();

		public string Title { get; set; }
	}

	public class NSResponder : NSObject
	{
		public NSResponder(IntPtr handle) : base(handle)
		{
		}

		public virtual void PrepareForSegue(NSStoryboardSegue segue, NSObject sender)
		{
		}
	}

	public class NSWindowController : NSResponder
	{
		NSViewController contentViewController;

		public NSWindowController(IntPtr handle) : base(handle)
		{
		}

		public NSWindow Window { get; internal set; }

		public NSViewController ContentViewController
		{
			get => contentViewController;
			set
			{
				contentViewController = value;
				value.View.Window = Window;
			}
		}
	}

	public class NSViewController : NSResponder
	{
		public NSViewController(IntPtr handle) : base(handle)
		{
		}

		public NSView View { get; set; }

		public virtual void ViewDidLoad()
		{
		}

		public virtual void DismissController(NSObject sender) => NSApplication.Sheets.Remove(this);
	}

	public class NSStoryboardSegue : NSObject
	{
		public NSStoryboardSegue(string identifier, NSObject sourceController, NSObject destinationController)
		{
			Identifier = identifier;
			SourceController = sourceController;
			DestinationController = destinationController;
		}

		public string Identifier { get; }
		public NSObject SourceController { get; }
		public NSObject DestinationController { get; }
	}

	public class NSApplicationDelegate : NSObject
	{
		public virtual void DidFinishLaunching(NSNotification notification)
		{
		}
	}

	public class NSAlert : NSObject
	{
		public NSAlertStyle AlertStyle { get; set; }
		public string MessageText { get; set; }
		public NSImage Icon { get; set; }

		public nint RunModal()
		{
			// Prints the text and returns at once, where AppKit shows a modal window and waits for
			// a button.
			Console.WriteLine("Alert: " + MessageText);
			return 1000;
		}
	}

	/// <summary>Takes the next input line as the chosen path, several separated by ';'; an empty line cancels.</summary>
	public class NSSavePanel : NSObject
	{
		public static NSSavePanel SavePanel => new NSSavePanel();

		public NSUrl Url => Urls.FirstOrDefault();
		public NSUrl[] Urls { get; private set; } = new NSUrl[0];

		public nint RunModal()
		{
			Console.WriteLine(GetType().Name.Substring(2) + ": path?");
			string line = Console.ReadLine();
			if (string.IsNullOrWhiteSpace(line))
				return 0;
			Urls = line.Split(';').Select(path => new NSUrl(path.Trim())).ToArray();
			return 1;
		}
	}

	public class NSOpenPanel : NSSavePanel
	{
		public static NSOpenPanel OpenPanel => new NSOpenPanel();

		public bool CanChooseFiles { get; set; }
		public bool CanChooseDirectories { get; set; }
		public bool AllowsMultipleSelection { get; set; }
		/// <summary>
		/// Stored but ignored by RunModal, which takes any typed path. NSOpenPanel limits the
		/// choice by these settings.
		/// </summary>
		public string[] AllowedFileTypes { get; set; }
	}
}
