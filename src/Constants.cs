/*
 * Holds the application's process-wide settings as public static fields. These cover product names
 * and paths used for window titles, log folders and the config file, plus mutable filter,
 * attachment, date and UI-state values that other classes read and write directly. No method here
 * resets them, so a value set by one screen stays visible to every later reader until someone
 * reassigns it.
 */
using System;
using System.Collections.Generic;

namespace MsgViewer
{
	/// <summary>
	/// The instance constructor does nothing; all members are static, so code uses Constants.X
	/// without creating an object.
	/// </summary>
	public class Constants
	{
		/// <summary>
		/// Both dates start as DateTime.MinValue, the default for an unassigned static DateTime,
		/// until a caller stores a value.
		/// </summary>
		public static DateTime Check8SDate;
		public static DateTime Check8EDate;
		public Constants()
		{
		}

		/// <summary>
		/// Used as a folder name in the Desktop log paths built by Log and in the config folder
		/// under the user profile built by WindowController. Through ENC_DEC_KEY it is also the key
		/// for decrypting config lines, so changing it moves both folders and changes the key.
		/// </summary>
		public static string PRODUCTNAMEDIR = "PSTAddExtractor";
		public static string WEBSITE = "https://www.vendor.example";
		/// <summary>
		/// Both the Buy and the Help toolbar actions in WindowController open this value; BUYURL
		/// holds the same string.
		/// </summary>
		public static string HELPURL = "https://www.vendor.example/extract-email-addresses/pst/";
		public static string SUPPORTURL = "https://www.vendor.example/support.html";
		public static string BUYURL = "https://www.vendor.example/extract-email-addresses/pst/";

		public static string PRODUCTNAMEFORIMAGE1 = "TalsaTix PST Email Address Extractor";
		public static string ABOUTUS_VERSION = "TalsaTix PST Email Address Extractor Version 1.0.3";
		public static string ABOUTUS_COPYRIGHT = "Copyright (C) 2022 TalsaTix";

		/// <summary>
		/// Only a file name; ReadEntryFromConfigFile joins it to CONFIGFILEPATH, and a missing file
		/// there makes the window start in demo mode.
		/// </summary>
		public static string CONFIGFILE = "Config.plist";
		/// <summary>
		/// Static field initializers run in textual order, so PRODUCTNAMEDIR is already set here;
		/// declaring this field above it would leave the key null.
		/// </summary>
		public static string ENC_DEC_KEY = PRODUCTNAMEDIR;
		/// <summary>
		/// WindowController uses this title whenever the config entry PType is anything other than
		/// "1".
		/// </summary>
		public static string STANDARD_PRODUCTNAME = "TalsaTix PST Email Address Extractor v1.0.3";
		/// <summary>
		/// Chosen when PType is "1". PrepareForSegue looks for "(Demo)" in the window title, so
		/// this suffix decides whether the activation dialog gets wired up.
		/// </summary>
		public static string PRODUCTNAMEDEMO = "TalsaTix PST Email Address Extractor v1.0.3 (Demo)";


		public static int HASHCODE1 = 826;

		//flag used for ok option in filter save dialogue
		public static int flag = 0;
		//TYPES of Att saving
		// 1.original 2.charactarwise 3.occurance 4.ExtractTo.
		public static int AttSaveType = 1;
		// save only root folder or all folders
		//0. Only Root Folder
		//1. All sub folder along
		public static int FilterRoot = 0;


		//////////////////CONSTANTS AS PER IMAGE ///////////////

		//Email Actions
		public static int Check1 = 0;
		/// <summary>
		/// Each of these starts at 0, and this class places no range on them.
		/// </summary>
		public static int Check11 = 0;
		public static int Check2 = 0;
		public static int Check21 = 0;
		public static int Check3 = 0;
		public static int Check31 = 0;
		public static int Check4 = 0;
		public static int Check41 = 0;
		public static int Check5 = 0;
		public static int Check51 = 0;
		public static int Check6 = 0;
		public static int Check7 = 0;
		public static int Check8 = 0;


		/// <summary>
		/// Filter texts start as empty strings rather than null, so readers can call string methods
		/// on them before anything is stored.
		/// </summary>
		public static string Check1Text = "";
		public static string Check2Text = "";
		public static string Check3Text = "";
		public static string Check4Text = "";
		public static string Check5Text = "";

		public static int Check4Size = 0;
		/// <summary>
		/// Starts at 1024, as Check63SizeDoubleAtt2 does, while Check63SizeDoubleAtt1 starts at 0.
		/// </summary>
		public static double Check6SizeDouble = 1024;
		public static int Check6SizeType = 0;


		//AtthachmentActions
		public static int iAppInstance = 0;

		public static int Check63SizeAtt1 = 0;
		public static double Check63SizeDoubleAtt1 = 0;
		public static int Check63SizeTypeAtt1 = 0;
		public static int Check63SizeAtt2 = 0;
		public static double Check63SizeDoubleAtt2 = 1024;
		public static int Check63SizeTypeAtt2 = 0;

		//Date Format
		public static int Check8SY = 0;
		public static int Check8SM = 0;
		public static int Check8SD = 0;
		public static int Check8EY = 0;
		public static int Check8EM = 0;
		public static int Check8ED = 0;


		public static int sizeType = 0;
		public static bool filterCheck = false;
		public static bool filterCheckAtt1 = false;
		public static bool filterCheckAtt2 = false;


		public static string savingDestPath = "";



		/// <summary>
		/// User-facing help text with an embedded newline escape splitting it into two lines.
		/// </summary>
		public static string Cc_HELP = "User can also specify filter text for \"Cc\" field. In case you don't specify any filter text, all emails from \"Cc\" field will be considered. \n User can specify multiple cc email addresses seperated by coma. eg- \"test1@test1.example, test2@test2.example\". User can also specify multiple search string. eg- \" Bill Gates, Steve Jobs\"";
		public static string Bcc_HELP = "User can also specify filter text for \"Bcc\" field. In case you don't specify any filter text, all emails from \"Bcc\" field will be considered. \n User can specify multiple bcc email addresses seperated by coma. eg- \"test1@test1.example, test2@test2.example\". User can also specify multiple search string. eg- \" Bill Gates, Steve Jobs\"";
		public static string From_HELP = "User can also specify filter text for \"From\" field. In case you don't specify any filter text, all emails from \"From\" field will be considered.";
		public static string To_HELP = "User can specify multiple recipients email addresses seperated by coma. eg- \"test1@test1.example, test2@test2.example\". User can also specify multiple search string. eg- \" Bill Gates, Steve Jobs\"";

		//////////////////////////////////////////////



		//To hold different user defined extensions sepreated by /
		public static List<string> extList = new List<string>();
		/// <summary>
		/// These lists are created once per process and never replaced here, so a caller refilling
		/// one must clear it first or the old entries remain.
		/// </summary>
		public static List<string> ToList = new List<string>();
		public static List<string> FilterExt = new List<string>();
		public static List<string> CcList = new List<string>();
		public static List<string> BccList = new List<string>();

		public static string extStr = "User defined extension";


		/////////////////CONSTANTS AS PER IMAGE ///////////
		public static bool bFilterRoot = false;
		/// <summary>
		/// All of these flags start false and are plain fields, so readers see only what was
		/// assigned before they read.
		/// </summary>
		public static bool bFromCheck = false;
		public static bool bFromCheckText = false;
		public static bool bFromHelp = false;
		public static bool bToCheck = false;
		public static bool bToCheckText = false;
		public static bool bToHelp = false;
		public static bool bCcCheck = false;
		public static bool bCcCheckText = false;
		public static bool bCcHelp = false;
		public static bool bBccCheck = false;
		public static bool bBccCheckText = false;
		public static bool bBccHelp = false;
		public static bool bSubCheck = false;
		public static bool bSubCheckText = false;
		public static bool bSizeCheck = false;
		public static bool bSizeCheckText = false;
		public static bool bSizePopup = false;
		public static bool bSizeLabel = false;
		public static bool bDateCheck = false;
		public static bool bSDLabel = false;
		public static bool bSD = false;
		public static bool bSM = false; 
		public static bool bSY = false;
		public static bool bEDLabel = false;
		public static bool bED = false;
		public static bool bEM = false;
		public static bool bEY = false;
		public static bool bAttExtCheck = false;
		public static bool bDocExt = false;
		public static bool bXlsExt = false;
		public static bool bPdfExt = false;
		public static bool bUserExt = false;
		public static bool bUserExtText = false;
		//Help
		public static bool bExtHelp = false;
		public static bool bAttSizeCheck = false;
		public static bool bAttSizeText1 = false;
		public static bool bAttSizeText2 = false;
		public static bool bAttSizePop1 = false;
		public static bool bAttSizePop2 = false;
		//ButtonActions///////
		public static int iContinueFlag = 0;
		public static bool bScanThread = false;
	}
}
