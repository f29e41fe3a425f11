// Stand-in for macOS's NSApplication (Xamarin.Mac): Main loads Main.storyboard, builds what it names,
// then prints the window and takes one console line at a time in place of mouse and keyboard:
// a toolbar item's label or a button's title clicks it; "check N" clicks the checkbox of outline row N;
// "select N" selects outline row N; "type TEXT" fills the front sheet's editable field.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Foundation;

namespace AppKit
{
	public class NSApplication : NSObject
	{
		const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		static XDocument storyboard;
		static Dictionary<string, object> objects;
		static NSWindowController windowController;
		internal static List<NSViewController> Sheets;

		/// <summary>
		/// Does nothing here. In Xamarin.Mac it sets up the native runtime before any other AppKit
		/// call.
		/// </summary>
		public static void Init()
		{
		}

		public static void Main(string[] args)
		{
			// The file is fixed here, whereas AppKit loads the main storyboard named in the app's
			// Info.plist.
			storyboard = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Main.storyboard"));
			objects = new Dictionary<string, object>();
			Sheets = new List<NSViewController>();
			var appDelegate = (NSApplicationDelegate)Instantiate((string)storyboard.Descendants("customObject").First().Attribute("id"));
			windowController = (NSWindowController)Instantiate((string)storyboard.Root.Attribute("initialViewController"));
			appDelegate.DidFinishLaunching(new NSNotification());
			PrintWindow();
			string line;
			// The loop ends when console input ends, and then Main returns. AppKit's Main does not
			// return to its caller this way.
			while ((line = Console.ReadLine()) != null)
			{
				Perform(line.Trim());
				PrintWindow();
			}
		}

		/// <summary>Builds the object with that id and all below it, connects them, wakes them.</summary>
		static object Instantiate(string id)
		{
			XElement top = storyboard.Descendants().First(element => (string)element.Attribute("id") == id);
			var built = new List<XElement>();
			Create(top, null, built);
			foreach (XElement element in built)
				Connect(element);
			foreach (XElement element in built)
				(objects[(string)element.Attribute("id")] as NSObject)?.AwakeFromNib();
			foreach (XElement element in built)
				(objects[(string)element.Attribute("id")] as NSViewController)?.ViewDidLoad();
			return objects[id];
		}

		static void Create(XElement element, object parent, List<XElement> built)
		{
			string title = (string)element.Attribute("title");
			object created = element.Name.LocalName switch
			{
				"customObject" or "windowController" or "viewController" => NewController((string)element.Attribute("customClass")),
				"window" => new NSWindow { Title = title },
				"toolbarItem" => new NSToolbarItem { Label = (string)element.Attribute("label") },
				"view" => new NSView(),
				"outlineView" => new NSOutlineView(),
				"tableView" => new NSTableView(),
				"tableColumn" => new NSTableColumn { Title = title },
				"button" => new NSButton { Title = title },
				"textField" => new NSTextField { StringValue = title ?? "", Editable = (string)element.Attribute("editable") == "YES" },
				"connections" => element,
				_ => null
			};
			if (created == element)
				return;
			switch (created)
			{
				case NSWindow child when parent is NSWindowController owner: owner.Window = child; break;
				case NSToolbarItem child when parent is NSWindow owner: owner.Toolbar.Add(child); break;
				case NSView child when parent is NSViewController owner: owner.View = child; break;
				case NSView child when parent is NSView owner: owner.AddSubview(child); break;
				case NSTableColumn child when parent is NSTableView owner: owner.Columns.Add(child); break;
			}
			if (created != null && element.Attribute("id") != null)
			{
				objects[(string)element.Attribute("id")] = created;
				built.Add(element);
			}
			foreach (XElement child in element.Elements())
				Create(child, created ?? parent, built);
		}

		static object NewController(string className)
		{
			Type type = typeof(NSApplication).Assembly.GetTypes().First(candidate => candidate.Name == className);
			ConstructorInfo withHandle = type.GetConstructor(new[] { typeof(IntPtr) });
			return withHandle != null ? withHandle.Invoke(new object[] { IntPtr.Zero }) : Activator.CreateInstance(type);
		}

		static void Connect(XElement element)
		{
			object owner = objects[(string)element.Attribute("id")];
			foreach (XElement connection in element.Element("connections")?.Elements() ?? Enumerable.Empty<XElement>())
			{
				string destination = (string)connection.Attribute("destination");
				switch (connection.Name.LocalName)
				{
					case "outlet":
						owner.GetType().GetProperty((string)connection.Attribute("property"), Members).SetValue(owner, objects[destination]);
						break;
					case "action":
						object target = objects[(string)connection.Attribute("target")];
						MethodInfo method = target.GetType().GetMethods(Members)
							.First(candidate => candidate.GetCustomAttribute<ActionAttribute>()?.Selector == (string)connection.Attribute("selector"));
						OnActivated(owner, () => method.Invoke(target, new[] { owner }));
						break;
					case "segue" when (string)connection.Attribute("kind") == "relationship":
						((NSWindowController)owner).ContentViewController = (NSViewController)Instantiate(destination);
						break;
					// Every segue other than a relationship becomes a sheet here, whatever kind
					// the storyboard gives it, and is added to Sheets after PrepareForSegue.
					// AppKit presents by the segue's kind.
					case "segue":
						var source = (NSResponder)objects[(string)element.AncestorsAndSelf().First(scene => scene.Parent.Name.LocalName == "objects").Attribute("id")];
						OnActivated(owner, () =>
						{
							var sheet = (NSViewController)Instantiate(destination);
							source.PrepareForSegue(new NSStoryboardSegue((string)connection.Attribute("identifier"), source, sheet), (NSObject)owner);
							Sheets.Add(sheet);
						});
						break;
				}
			}
		}

		static void OnActivated(object control, Action action)
		{
			if (control is NSToolbarItem item)
				item.Activated += (sender, e) => action();
			else
				((NSControl)control).Activated += (sender, e) => action();
		}

		static IEnumerable<NSView> AllViews(NSView view) => new[] { view }.Concat(view.Subviews.SelectMany(AllViews));

		static void Perform(string line)
		{
			string[] words = line.Split(' ', 2);
			NSView front = Sheets.Count > 0 ? Sheets.Last().View : windowController.ContentViewController.View;
			NSOutlineView outline = AllViews(windowController.ContentViewController.View).OfType<NSOutlineView>().First();
			int row;
			if (words[0] == "check" && int.TryParse(words.Last(), out row) && row < outline.Rows.Count)
				outline.Rows[row][0].Subviews.OfType<NSButton>().First().PerformClick(null);
			else if (words[0] == "select" && int.TryParse(words.Last(), out row) && row < outline.Rows.Count)
			{
				outline.SelectedRow = row;
				outline.SendAction();
			}
			else if (words[0] == "type")
				AllViews(front).OfType<NSTextField>().First(field => field.Editable).StringValue = words.Length > 1 ? words[1] : "";
			else if (AllViews(front).OfType<NSButton>().FirstOrDefault(button => button.Title == line) is NSButton clicked)
				clicked.PerformClick(null);
			else if (Sheets.Count == 0)
				windowController.Window.Toolbar.FirstOrDefault(item => item.Label == line && item.Enabled)?.SendAction();
		}

		static void PrintWindow()
		{
			Console.WriteLine("== " + windowController.Window.Title);
			Console.WriteLine("Toolbar: " + string.Join(" | ", windowController.Window.Toolbar.Select(item => item.Enabled ? item.Label : item.Label + " (disabled)")));
			PrintView(windowController.ContentViewController.View);
			foreach (NSViewController sheet in Sheets)
			{
				Console.WriteLine("-- Sheet " + sheet.GetType().Name);
				PrintView(sheet.View);
			}
		}

		static void PrintView(NSView view)
		{
			switch (view)
			{
				case NSTableView table:
					Console.WriteLine(string.Join(" | ", table.Columns.Select(column => column.Title)));
					for (int row = 0; row < table.Rows.Count; row++)
						Console.WriteLine(row + ": " + new string(' ', 2 * ((table as NSOutlineView)?.Levels[row] ?? 0))
							+ string.Join(" | ", table.Rows[row].Select(CellText)));
					return;
				case NSButton button:
					Console.WriteLine("<" + button.Title + ">");
					break;
				case NSTextField field:
					Console.WriteLine(field.Editable ? "[" + field.StringValue + "]" : field.StringValue);
					break;
			}
			foreach (NSView subview in view.Subviews)
				PrintView(subview);
		}

		/// <summary>A checkbox as [x] [ ] [-], then the icon's name and the text.</summary>
		static string CellText(NSView cell) => cell switch
		{
			NSTableCellView view => string.Join(" ", new[]
			{
				view.Subviews.OfType<NSButton>().Select(box => box.State == NSCellStateValue.On ? "[x]" : box.State == NSCellStateValue.Mixed ? "[-]" : "[ ]").FirstOrDefault(),
				view.ImageView?.Image?.Name,
				view.TextField?.StringValue
			}.Where(part => !string.IsNullOrEmpty(part))),
			NSTextField field => field.StringValue,
			_ => ""
		};
	}
}
