using System;
using AppKit;

namespace MsgViewer
{
	public partial class ActivateLicDlg : NSViewController
	{
		public event EventHandler HideActButton;

		public ActivateLicDlg(IntPtr handle) : base(handle)
		{
		}
	}
}
