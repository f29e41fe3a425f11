/*
 * Runs the main window. At load it reads the product type from an encrypted config file under the
 * user profile, then sets the window title and enables or disables the Activate and Buy toolbar
 * items. Toolbar actions either forward to the content ViewController or open a web page. The
 * Activation segue links the license dialog back to that controller. CONFIGFILEPATH has to be set
 * before ReadEntryFromConfigFile runs, because the config path is built from it.
 */
using System;
using System.Diagnostics;
using AppKit;
using Foundation;

using System.IO;

namespace MsgViewer
{
	public partial class WindowController : NSWindowController
	{
		/// <summary>
		/// Folder holding the config file: the user profile path plus PRODUCTNAMEDIR, assigned in
		/// AwakeFromNib.
		/// </summary>
		public string CONFIGFILEPATH;
	
		public WindowController(IntPtr handle) : base(handle)
		{
		}

		#region Override Methods
		public override void AwakeFromNib()
		{
			base.AwakeFromNib ();

            string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
            CONFIGFILEPATH = path + "/" + Constants.PRODUCTNAMEDIR;

            // "1", which is also returned when the file is missing or unreadable, gives the demo
            // title with both items enabled. Any other value disables both and shows the standard
            // title. A file without a PType line yields "" and so counts as standard.
            string pType = ReadEntryFromConfigFile(Constants.CONFIGFILE, "PType:");
            if (pType != "1")
            {
                ActivateButton.Enabled = false;
                BuyButton.Enabled = false;
            }
            Window.Title = pType == "1" ? Constants.PRODUCTNAMEDEMO : Constants.STANDARD_PRODUCTNAME;
		}

		#region Perpare for Segue
        // This method is called automatically before the segue is displayed.
        // Here you can set up any data that will be passed to the new View Controller.
        public override void PrepareForSegue(NSStoryboardSegue segue, NSObject sender)
        {
            base.PrepareForSegue(segue, sender);

            try
            {
                switch (segue.Identifier)
                {
                    case "Activation":
						// Only a demo-titled window subscribes to HideActButton, so PostActivation
						// runs on the content ViewController when the dialog raises that event.
						if (this.Window.Title.Contains("(Demo)"))
                        {
                            ActivateLicDlg lController = (ActivateLicDlg)segue.DestinationController;

                            lController.HideActButton += delegate
                            { ((ViewController)ContentViewController).PostActivation(); };
                        }
                        break;

                    case "AboutUS":
                        // The cast only checks the destination type; nothing is passed to the
                        // About dialog.
                        AboutUSDlg aboutusController = (AboutUSDlg)segue.DestinationController;
                        break;
                }
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in WC.PFSC01");
            }
        }
		#endregion
		#endregion

		#region Private Variables
		#endregion

		#region Public Methods
		/// <summary>
		/// Returns the text after the key on the first decrypted line that contains it. It returns
		/// "1" when the file does not exist or reading fails, and "" when no line matches. The
		/// value is cut from index key.Length, so the key must start the line: "PType:1" yields
		/// "1".
		/// </summary>
		public string ReadEntryFromConfigFile(string strFileName, string strDataToRead)
		{
			string strlicenseType = "";
			string strConfigFileName, strLine;
			try
			{
				strConfigFileName = CONFIGFILEPATH + "/" + strFileName;

				if (!File.Exists(strConfigFileName))
				{
					return "1";
				}

				StreamReader objReader = new StreamReader(new FileStream(strConfigFileName,FileMode.Open, FileAccess.Read));

				while ((strLine = objReader.ReadLine()) != null)
				{
					// Every line is decrypted with ENC_DEC_KEY before matching, so the search
					// works on the decrypted text, one entry per line.
					string tmpstr = Security.Decrypt(strLine, Constants.ENC_DEC_KEY);

					if (tmpstr.Contains(strDataToRead))
					{
						strlicenseType = tmpstr.Substring(strDataToRead.Length);
						break;
					}
				}
			}
			catch (Exception error)
			{
				string error2 = string.Format("{0} exception caught", error);

				Log.WriteErrorLog(" " + error2 + " in WC.REFCF01");
				NSAlert alert = new NSAlert();
				alert.AlertStyle = NSAlertStyle.Warning;
				alert.MessageText = "ErrorCode008: Error in reading product config file. ";
				alert.Icon = NSImage.ImageNamed(NSImageName.Info);
				// The modal alert blocks until dismissed, then the demo value "1" is returned.
				alert.RunModal();
				strlicenseType = "1";
			}

			return (strlicenseType);
		}
		#endregion
		#region Private Methods
		#endregion

		#region ToolBar Controls
		#region outlets
		[Outlet]
		AppKit.NSToolbarItem ActivateButton { get; set; }

		[Outlet]
		AppKit.NSToolbarItem BuyButton { get; set; }
		#endregion

        #region Actions
        [Action("AddFileClick:")]
        void AddFileClick(Foundation.NSObject sender)
        {
            ((ViewController)ContentViewController).AddFiles(sender);
        }

        [Action("AddFolderClick:")]
        void AddFolderClick(Foundation.NSObject sender)
        {
            ((ViewController)ContentViewController).AddFolder(sender);
        }

        [Action("BuyClick:")]
        void BuyClick(Foundation.NSObject sender)
        {
            try
            {
                // UseShellExecute set to true makes the system's default handler open the URL
                // rather than Process.Start trying to run it as a program.
                Process.Start(new ProcessStartInfo(Constants.HELPURL) { UseShellExecute = true });
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in WC.BC02");
            }
        }

        [Action("HelpClick:")]
        void HelpClick(Foundation.NSObject sender)
        {
            try
            {
                Process.Start(new ProcessStartInfo(Constants.HELPURL) { UseShellExecute = true });
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in WC.MUC01");
            }
        }

        [Action("TalsaTixClick:")]
        void TalsaTixClick(Foundation.NSObject sender)
        {
            try
            {
                Process.Start(new ProcessStartInfo(Constants.WEBSITE) { UseShellExecute = true });
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in WC.MUC01");
            }
        }

        [Action("RemoveItemClick:")]
        void RemoveItemClick(Foundation.NSObject sender)
        {
            ((ViewController)ContentViewController).RemoveItem(sender);
        }
        #endregion

        /// <summary>
        /// Disposes and clears each outlet so the native toolbar items are released; nothing may
        /// use them afterwards.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
			if (ActivateButton != null)
			{
				ActivateButton.Dispose();
				ActivateButton = null;
			}

			if (BuyButton != null)
			{
				BuyButton.Dispose();
				BuyButton = null;
			}
		}
		#endregion

	}
}
