/*
 * Builds the cells of the message table from the rows in its TableDataSource. The "Att" column
 * gets an image cell. Every other column gets a read-only text field whose text and tooltip come
 * from the one Table property matched to the column title.
 */
using System;
using Foundation;
using AppKit;
using CoreGraphics;

namespace MsgViewer
{
    public class TableDelegate : NSTableViewDelegate
    {

        #region Private Variables
        private const string CellIdentifier = "ProdCell";
        private TableDataSource DataSource;
        #endregion

        #region Constructors
        public TableDelegate()
        {
        }

        public TableDelegate(TableDataSource datasource)
        {
            DataSource = datasource;
        }
        #endregion

        #region Override Methods

        public override bool ShouldSelectRow(NSTableView tableView, nint row)
        {
            return true;
        }

        /// <summary>
        /// Cells are reused by identifier: the "Att" column uses its title as identifier, while all
        /// text columns share ProdCell. A reused text field keeps its styling and only has its text
        /// and tooltip replaced below.
        /// </summary>
        public override NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row)
        {
            if (tableColumn.Title == "Att")
            {
                NSTableCellView viewA = (NSTableCellView)tableView.MakeView(tableColumn.Title, this);

                if (viewA == null)
                {
                    viewA = new NSTableCellView();

                    if (tableColumn.Title == "Att")
                    {
                        viewA.ImageView = new NSImageView(new CGRect(0, 0, 16, 16));
                        viewA.AddSubview(viewA.ImageView);

                        // Only the exact string "true" shows the icon; any other value, including
                        // empty, leaves the image view blank.
                        if (DataSource.TableList[(int)row].FirstColumn == "true")
                        {
                            viewA.ImageView.Image = NSImage.ImageNamed("Att.png");
                        }
                    }
                }

                return viewA;
            }
            
            var view = (NSTextField)tableView.MakeView(CellIdentifier, this);

            if (view == null)
            {
                view = new NSTextField();
                view.Identifier = CellIdentifier;
                view.BackgroundColor = NSColor.Clear;
                view.Bordered = false;
                view.Selectable = false;
                view.Editable = false;
                view.Cell.LineBreakMode = NSLineBreakMode.TruncatingTail;
            }

            try
            {
                // Several titles read the same property: From, Sender and Contact Name all show
                // SecondColumn, and Email and To both show ThirdColumn.
                switch (tableColumn.Title)
                {
					case "From":
						view.ToolTip = DataSource.TableList[(int)row].SecondColumn;
						view.StringValue = DataSource.TableList[(int)row].SecondColumn;
						break;

                    case "Sender":
                        view.ToolTip = DataSource.TableList[(int)row].SecondColumn;
                        view.StringValue = DataSource.TableList[(int)row].SecondColumn;
						break;

					case "Contact Name":
						view.ToolTip = DataSource.TableList[(int)row].SecondColumn;
						view.StringValue = DataSource.TableList[(int)row].SecondColumn;
						break;
					
					case "Email":
                        view.ToolTip = DataSource.TableList[(int)row].ThirdColumn;
                        view.StringValue = DataSource.TableList[(int)row].ThirdColumn;
						break;
					
					case "To":
						view.StringValue = DataSource.TableList[(int)row].ThirdColumn;
						view.ToolTip = DataSource.TableList[(int)row].ThirdColumn;
						break;

					case "Subject":
                        view.StringValue = DataSource.TableList[(int)row].ForthColumn;
                        view.ToolTip = DataSource.TableList[(int)row].ForthColumn;
						break;

					case "Sent":
                        view.StringValue = DataSource.TableList[(int)row].FifthColumn;
                        view.ToolTip = DataSource.TableList[(int)row].FifthColumn;
						break;

					case "Received":
                        view.StringValue = DataSource.TableList[(int)row].SixthColumn;
                        view.ToolTip = DataSource.TableList[(int)row].SixthColumn;
						break;
                
                }
            }
            catch(Exception error)
            {
                // A bad row index is logged with this code and the field is still returned, so the
                // table keeps drawing.
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " VC.GVFI02");
            }


            return view;
        }
        #endregion
    }
}
