/*
 * Feeds the folder tree to an NSOutlineView from one root Node. Each callback casts the item to
 * Node and answers from its NodeList, HasChildren or Name. An item that is not a Node yields zero
 * children, no expansion or an empty label. Exceptions are logged and replaced by a fallback value
 * so drawing continues.
 */
using System;
using Foundation;
using AppKit;

namespace MsgViewer
{
    /// <summary>
    /// Presents a single root node. The outline view's null item stands for the invisible top
    /// level, and its one child is rootNode.
    /// </summary>
    public class TreeDataSource : NSOutlineViewDataSource
    {
        protected Node rootNode;

        public TreeDataSource()
        {
        }

        /// <summary>
        /// rootNode is set only through this constructor; with the parameterless one it stays null
        /// and the top-level callbacks end in their catch paths.
        /// </summary>
        public TreeDataSource(Node tmpNode)
        {
            rootNode = tmpNode;
        }

        public override nint GetChildrenCount(NSOutlineView outlineView, NSObject item)
        {
            nint childrenCount;
            try
            {
                if (item == null)
                {
                    // The top level always reports exactly one child, the root node, even when
                    // rootNode has no children.
                    childrenCount = 1;
                }
                else
                {
                    // A non-Node item gives null here and is reported as having no children
                    // instead of throwing.
                    Node tmpNode = item as Node;
                    if (tmpNode != null)
                    {
                        childrenCount = tmpNode.NodeList.Count;
                    }
                    else
                    {
                        childrenCount = 0;
                    }
                }
            }
            catch (Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                // A failure reports zero children, which hides the subtree rather than stopping
                // the outline view.
                Log.WriteErrorLog(" " + error2 + " in T2TDS.GetChildrenCount");
                childrenCount = 0;
            }

            return childrenCount;
        }

        public override bool ItemExpandable(NSOutlineView outlineView, NSObject item)
        {
            bool itemExpandable = false;
            try
            {
                if(item == null)
                {
                    // For the null item, expansion follows the root's own children rather than the
                    // single root child that GetChildrenCount reports.
                    itemExpandable = rootNode.HasChildren;
                }
                else
                { 
                    Node tmpNode = item as Node;
                    if (tmpNode != null)
                    {
                        itemExpandable = tmpNode.HasChildren;
                    }
                    else
                    {
                        itemExpandable = false;
                    }
                }
            }
            catch(Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TDS.ItemExpandable");
                itemExpandable = false;
            }

            return itemExpandable;
        }

        public override NSObject GetObjectValue(NSOutlineView outlineView, NSTableColumn tableColumn, NSObject item)
        {
            NSObject objValue;
            try
            {
                if (item == null)
                {
                    objValue = (NSString) rootNode.Name;
                }
                else
                {
                    Node tmpNode = item as Node;

                    if (tmpNode != null)
                    {
                        objValue = (NSString)tmpNode.Name;
                    }
                    else
                    {
                        // A non-Node item gets an empty label.
                        objValue = new NSString();
                    }
                }

            } 
            catch(Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TDS.GetObjectValue");
                // Falls back to the root's name; if rootNode is null this throws again outside the
                // catch.
                objValue = (NSString)rootNode.Name;
            }

            return objValue;
        }

        public override NSObject GetChild(NSOutlineView outlineView, nint childIndex, NSObject item)
        {
            Node rtnNode = null;
            try
            {
                if (item == null)
                {
                    rtnNode = rootNode;
                }
                else
                {
                    // A non-Node item or an index outside NodeList throws here, and the catch then
                    // returns rootNode in place of the requested child.
                    rtnNode = (item as Node).NodeList[(int)childIndex];
                }
            }
            catch(Exception error)
            {
                string error2 = string.Format("{0} exception caught", error);

                Log.WriteErrorLog(" " + error2 + " in T2TDS.GetChild");
                rtnNode = rootNode;
            }

            return rtnNode;
        }
    }
}
