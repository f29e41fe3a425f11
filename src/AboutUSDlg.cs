using System;
using AppKit;
using Foundation;

namespace MsgViewer
{
	public partial class AboutUSDlg : NSViewController
	{
		public AboutUSDlg(IntPtr handle) : base(handle)
		{
		}

		[Outlet]
		NSTextField VersionLabel { get; set; }

		[Outlet]
		NSTextField CopyrightLabel { get; set; }

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			// Outlets are connected before ViewDidLoad runs, so the labels can only be filled
			// here, not in the constructor.
			VersionLabel.StringValue = Constants.ABOUTUS_VERSION;
			CopyrightLabel.StringValue = Constants.ABOUTUS_COPYRIGHT;
		}

		[Action("CloseClick:")]
		void CloseClick(NSObject sender)
		{
			DismissController(this);
		}
	}
}
