/*
 * Holds one row for the message list: six display strings plus the PST folder and MAPI message
 * they came from. TableDelegate picks the property by column title: FirstColumn "true" shows the
 * attachment icon, and Second to Sixth fill the sender, recipient, subject, sent and received
 * cells. The last two properties are not displayed there.
 */
using System;
using Foundation;

namespace MsgViewer
{
    public class Table
    {
        public string FirstColumn { get; set; } = "";

        public string SecondColumn { get; set; } = "";

        public string ThirdColumn { get; set; } = "";

        public string ForthColumn { get; set; } = "";

        public string FifthColumn { get; set; } = "";

        public string SixthColumn { get; set; } = "";
        public Table()
        {
        }

        public Aspose.Email.Storage.Pst.FolderInfo SeventhColumn { get; set; }

		public Aspose.Email.Mapi.MapiMessage EightColumn { get; set; }

		public Table(String FirstColumn, String SecondColumn, String ThirdColumn, String ForthColumn, String FifthColumn, String SixColumn, Aspose.Email.Storage.Pst.FolderInfo FInfo, Aspose.Email.Mapi.MapiMessage obj)
        {
            this.FirstColumn = FirstColumn;
            this.SecondColumn = SecondColumn;
            this.ThirdColumn = ThirdColumn;
            this.ForthColumn = ForthColumn;
            this.FifthColumn = FifthColumn;
            this.SixthColumn = SixColumn;
            this.SeventhColumn = FInfo;
			this.EightColumn = obj;
        }
    }
}
