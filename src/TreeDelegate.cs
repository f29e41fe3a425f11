/*
 * Draws each folder-tree row as a checkbox, an icon and a name, and keeps the tri-state checkboxes
 * consistent across the tree, with Node.State 1 meaning off, 2 on and 3 mixed. A click changes the
 * clicked node's State and pushes a state down to every descendant with ShowAllNodes. It then
 * recomputes each ancestor with ShowAllParent and CheckChildCheckBoxState and reloads the outline,
 * so GetView rebuilds every checkbox from the stored states.
 */
using System;
using System.Linq;
using Foundation;
using AppKit;
using ObjCRuntime;
using CoreGraphics;

namespace MsgViewer
{
   public class TreeDelegate : NSOutlineViewDelegate
   {
        public TreeDelegate()
        {
        }

        public TreeDelegate(TreeDataSource datasource)
        {}

        /// <summary>
        /// Walks from the given node up to the root. Each node takes state when all its children
        /// already equal state, otherwise 3 (mixed). Example: a parent whose children are A=2 and B
        /// just set to 2 becomes 2; had A been 1, the parent becomes 3.
        /// </summary>
        public void ShowAllParent(Node node, int state)
        {
            try
            {
                if (node == null)
                {
                    return;
                }

                if (node != null)
                {
                    if (CheckChildCheckBoxState(node, state) == 0)
                    {
                        node.State = state;
                    }
                    else
                    {
                        node.State = 3;
                    }

                    // Only the top node gets this extra pass. When every child is 1, it ends as 1
                    // even if state was 3, for which CheckChildCheckBoxState had just set it to 3.
                    if ((node.Parent == null) && (node.HasChildren))
                    {
                        int count = 0;

                        foreach (Node childNode in node.Children)
                        {
                            if (childNode.State != 1)
                            {
                                count++;
                            }
                        }

                        if (count == 0)
                        {
                            node.State = 1;
                        }
                    }

                    // Recursion ends on the null Parent above the top node, after the top node has
                    // been updated.
                    ShowAllParent(node.Parent, state);
                }
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TD.ShowAllParent");
            }
        }

        /// <summary>
        /// Returns 1 as soon as one child's State differs from state, else 0. A node without
        /// children returns 0, and so does an exception, which ShowAllParent treats as all children
        /// matching.
        /// </summary>
        public int CheckChildCheckBoxState(Node node, int state)
        {
            try
            {
                int itemState = 0;

                if (node.HasChildren)
                {
                    foreach (Node childNode in node.Children)
                    {
                        if (state != childNode.State)
                        {
                            itemState = 1;
                            break;
                        }
                    }
                }

                return itemState;
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TD.CheckChildCheckBoxState");
                return 0;
            }
        }

       /// <summary>
       /// Sets every descendant, depth first, to state; the node itself is left unchanged, so the
       /// click handler sets it separately.
       /// </summary>
       public void ShowAllNodes(Node node, int state)
       {
           try
           {
               if (node.HasChildren)
               {
                   foreach (Node childNode in node.Children)
                   {
                       childNode.State = state;
                       ShowAllNodes(childNode, state);
                   }
               }
           }
           catch (Exception error)
           {
               string error2 = string.Format("{0} exception caught", error);

               Log.WriteErrorLog(" " + error2 + " in T2TD.ShowAllNodes");
           }
       }
		
        /// <summary>
        /// Builds a new cell on every call rather than reusing one, so each reload attaches a fresh
        /// click handler to a fresh checkbox. The checkbox sits at x=5, the icon at 25 and the name
        /// at 45.
        /// </summary>
        public override NSView GetView(NSOutlineView outlineView, NSTableColumn tableColumn, NSObject item)
        {
            Node NodeObj;
            try
            {
                // A non-Node item throws here and is handled by the outer catch.
                NodeObj = (Node)item;
                NSTableCellView view = new NSTableCellView();

                NSButton button = new NSButton(new CGRect(5, 0, 16, 16));
                    view.AddSubview(button);
                    button.SetButtonType(NSButtonType.Switch);
                    button.AllowsMixedState = true;
                    // Off, on or mixed comes from the stored State, so after each ReloadData the
                    // checkbox matches the model.
                    button.State = GetNodeObjState(NodeObj);

                view.TextField = new NSTextField(new CGRect(45, 0, 800, 16));
                    view.AddSubview(view.TextField);

                    view.TextField.BackgroundColor = NSColor.Clear;
                    view.TextField.Bordered = false;
                    view.TextField.Editable = false;
                    view.TextField.Selectable = false;

                    view.TextField.StringValue = NodeObj.Name;
                    view.TextField.ToolTip = NodeObj.Name;

                    try
                    {
                        button.Activated += (sender, e) =>
                        {
                            // parentState is what ancestors get recomputed against; childState is
                            // what descendants are forced to. They differ only for the mixed case,
                            // where children are set to 1 while parents are compared to 3.
                            int parentState = 1, childState = 0;

                            // A top node cycles only between off and on: 1 becomes 2, and 2, 0 or
                            // 3 become 1. Other nodes go from 1 to 2, and from 2 to 3 with
                            // children set off, or to 1 for a leaf; anything else becomes 1.
                            // Example: clicking a folder at 2 that has subfolders makes it 3, sets
                            // the subfolders to 1 and recomputes each ancestor against 3.
                            if (NodeObj.Parent == null)
                            {
                                if (NodeObj.State == 1)
                                {
                                    NodeObj.State = 2;
                                    parentState = 2;
                                    childState = 2;
                                }
                                else if (NodeObj.State == 2)
                                {
                                    NodeObj.State = 1;
                                    parentState = 1;
                                    childState = 1;
                                }
                                else
                                {
                                    NodeObj.State = 1;
                                    parentState = 1;
                                    childState = 1;
                                }
                            }
                            else if (NodeObj.State == 1)
                            {
                                NodeObj.State = 2;
                                parentState = 2;
                                childState = 2;
                            }
                            else if (NodeObj.State == 2)
                            {
                                if (NodeObj.HasChildren)
                                {
                                    NodeObj.State = 3;
                                    parentState = 3;
                                    childState = 1;
                                }
                                else
                                {
                                    NodeObj.State = 1;
                                    parentState = 1;
                                    childState = 1;
                                }
                            }
                            else
                            {
                                NodeObj.State = 1;
                                parentState = 1;
                                childState = 1;
                            }

                            ShowAllNodes(NodeObj, childState);
                            ShowAllParent(NodeObj.Parent, parentState);
                            // The views do not observe Node.State, so without this reload the
                            // changed checkboxes elsewhere in the tree would keep their old look.
                            outlineView.ReloadData();
                        };
                    }
                    catch (Exception error)
                    {
                        string error2 = string.Format("{0} exception caught", error);

                        Log.WriteErrorLog(" " + error2 + " in T2TD.GetView1");
                    }

               
                view.ImageView = new NSImageView(new CGRect(25, 0, 16, 16));
                    view.AddSubview(view.ImageView);

                    string iconName = "FolderY.png";

                    // Icons are set only in the column with exactly this title; in other columns
                    // the image view stays empty.
                    if (tableColumn.Title == "PST Files/ Folders")
                    {
                      // itemFlag 0, 1 and 2 pick fixed icons. Any other value picks by substring
                      // of the lowercased, trimmed name, and the first match in this order wins.
                      // Example: "Inbox Contacts" matches "contacts" before "inbox" and gets
                      // Contact.png; a name matching nothing keeps FolderY.png.
                      if (NodeObj.itemFlag == 0)
                        {
                            iconName = "Root.png";
                        }
                        else if (NodeObj.itemFlag == 1)
                        {
                            iconName = "Folder.png";
                        }
                        else if (NodeObj.itemFlag == 2)
                        {
                            iconName = "File.png";
                        }
                        else

                           if((NodeObj.Name.ToLower().Trim().Contains("address book")) ||
                                   (NodeObj.Name.ToLower().Trim().Contains("contacts")) ||
                                   (NodeObj.Name.ToLower().Trim().Contains("blacklist")) ||
                                   (NodeObj.Name.ToLower().Trim().Contains("whitelist")) ||
                                   (NodeObj.Name.ToLower().Trim().Contains("kontakte")) ||
                                   (NodeObj.Name.ToLower().Trim().Contains("adressbuch"))
                              )
                        {
                            iconName = "Contact.png" ;
                        }
                        else
                            if ((NodeObj.Name.ToLower().Trim().Contains("calendar")) || (NodeObj.Name.ToLower().Trim().Contains("kalender")))
                        {
                            iconName = "Calender.png";
                        }
                        else
                            if ((NodeObj.Name.ToLower().Trim().Contains("deleted items")) || (NodeObj.Name.ToLower().Trim().Contains("trash")))
                        {
                            iconName = "Deleted.png";
                        }
                        else
                            if ((NodeObj.Name.ToLower().Trim().Contains("drafts")))
                        {
                            iconName = "Draft.png";
                        }
                        else
                            if ((NodeObj.Name.ToLower().Trim().Contains("inbox")))
                        {
                            iconName = "Inbox.png";
                        }
                        else
                            if ((NodeObj.Name.ToLower().Trim().Contains("sent items")))
                        {
                            iconName = "Sent.png";
                        }
                        else
                            if ((NodeObj.Name.ToLower().Trim().Contains("notes")))
                        {
                            iconName = "Notes.png" ;
                        }
                        else
                            if ((NodeObj.Name.ToLower().Trim().Contains("tasks")))
                        {
                            iconName = "Task.png";
                        }

                        view.ImageView.Image =  NSImage.ImageNamed(iconName);
                        view.TextField.StringValue = NodeObj.Name;
                    }

                return view;
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TD.GetView2");
                return new NSOutlineView();
            }
        }

        /// <summary>
        /// Maps a checkbox's display state back to the Node.State codes (on 2, off 1, mixed 3), the
        /// reverse of GetNodeObjState; any other value, or an exception, gives 1.
        /// </summary>
        private int GetCheckboxState(NSButton checkbox)
        {
            try
            {
                NSCellStateValue tmpValue = checkbox.State;

                switch (tmpValue)
                {
                    case NSCellStateValue.On:
                        {
                            return 2;
                        }

                    case NSCellStateValue.Off:
                        {
                            return 1;
                        }

                    case NSCellStateValue.Mixed:
                        {
                            return 3;
                        }
                }
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TD.GetCheckboxState");
            }

            return 1;
        }

        /// <summary>
        /// Any State other than 1, 2 or 3, including the default 0, shows as off.
        /// </summary>
        private NSCellStateValue GetNodeObjState(Node NodeObj)
        {
            try
            {
                switch (NodeObj.State)
                {
                    case 2:
                        {
                            return NSCellStateValue.On;
                        }

                    case 1:
                        {
                            return NSCellStateValue.Off;
                        }

                    case 3:
                        {
                            return NSCellStateValue.Mixed;
                        }

                    default:
                        {
                            return NSCellStateValue.Off;
                        }
                }
            }

            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TD.GetNodeObjState");
                return NSCellStateValue.Off;
            }
        }

        /// <summary>
        /// Appends one line to DirInfo.txt directly on the Desktop, separate from the files Log
        /// writes; returns false on any I/O failure.
        /// </summary>
        public bool WriteLog(string strMessage)
        {
            try
            {
                var fileStream = new System.IO.FileStream(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/DirInfo.txt", System.IO.FileMode.Append, System.IO.FileAccess.Write);

                var fileWriter = new System.IO.StreamWriter(fileStream);
                fileWriter.WriteLine(strMessage);
                fileWriter.Close();
                fileStream.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
