using System;
using System.IO;
using AppKit;
using Foundation;
using Licensing;

namespace MsgViewer
{
	/// <summary>
	/// Sends the activation key to the licence server; on acceptance writes the licence type into
	/// the config file and raises HideActButton.
	/// </summary>
	public partial class ActivateLicDlg : NSViewController
	{
		public event EventHandler HideActButton;

		public ActivateLicDlg(IntPtr handle) : base(handle)
		{
		}

		[Outlet]
		NSTextField KeyField { get; set; }

		[Action("ActivateClick:")]
		void ActivateClick(NSObject sender)
		{
			string key = KeyField.StringValue.Trim();
			if (key.Length == 0)
			{
				ViewController.ShowAlert("Please enter the activation key.");
				return;
			}

			string licenseType;
			if (!LicenseServer.Activate(key, out licenseType))
			{
				ViewController.ShowAlert("The activation key was not accepted.");
				return;
			}

			// The same folder and file that WindowController.ReadEntryFromConfigFile reads.
			string configPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "/" + Constants.PRODUCTNAMEDIR;
			Directory.CreateDirectory(configPath);
			File.WriteAllText(configPath + "/" + Constants.CONFIGFILE, Security.Encrypt("PType:" + licenseType, Constants.ENC_DEC_KEY) + "\n");
			HideActButton?.Invoke(this, EventArgs.Empty);
			DismissController(this);
		}

		[Action("CancelClick:")]
		void CancelClick(NSObject sender)
		{
			DismissController(this);
		}
	}
}
