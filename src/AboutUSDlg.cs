using System;
using AppKit;

namespace MsgViewer
{
	public partial class AboutUSDlg : NSViewController
	{
		public AboutUSDlg(IntPtr handle) : base(handle)
		{
		}
	}
}
