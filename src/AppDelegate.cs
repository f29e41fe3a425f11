using System;
using System.IO;
using AppKit;
using Foundation;

namespace MsgViewer
{
	[Register("AppDelegate")]
	public class AppDelegate : NSApplicationDelegate
	{
		public AppDelegate()
		{
		}

		public override void DidFinishLaunching(NSNotification notification)
		{
			// Log appends to files in this folder and does not create it; the Desktop itself may be
			// missing too, and then GetFolderPath without Create gives "".
			Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop, Environment.SpecialFolderOption.Create)
				+ "/TalsaTix/" + Constants.PRODUCTNAMEDIR);
		}
	}
}
