/*
 * Models one entry in the folder tree: a root, folder or file node carrying its Aspose PST
 * handles, an email count and a checkbox State. Each node links up to a Parent and down to a list
 * of Children. TreeDataSource walks Children to feed the outline view, and TreeDelegate reads and
 * writes State while walking in both directions.
 */
using System.Collections.Generic;
using Foundation;
using AppKit;
using Aspose.Email.Storage.Pst;

namespace MsgViewer
{
    /// <summary>
    /// Derives from NSObject so an instance can be handed to NSOutlineView as an item and cast back
    /// in the data source and delegate.
    /// </summary>
    public class Node : NSObject
    {
        public string Name
        {
            get;
            set;
        }

        public string FullName
        {
            get;
            set;
        }

        public int itemFlag
        {
            get;
            set;
        }

		public int EmailCount
		{
			get;
			set;
		}

        public Node Parent;
        public string FullPath;

        /// <summary>
        /// Checkbox code used by TreeDelegate: 1 off, 2 on, 3 mixed; the default 0 displays as off.
        /// </summary>
        public int State
        {
            get;
            set;
        }
        public string root1;
        public string root2;
        public string root3;

        public int checkBoxFlag { get; }
        public FolderInfo PSfolderInfo
        {
            get;
            set;
        }

        public PersonalStorage pst
        {
            get;
            set;
        }

        public FolderInfo RootfolderInfo
        {
            get;
            set;
        }

        /// <summary>
        /// NodeList returns and replaces this same field, so both names always refer to one
        /// collection.
        /// </summary>
        public IList<Node> Children = new List<Node>();

        public Node()
        {
        }

        public IList<Node> NodeList
        {
            get
            {
                return Children;
            }
            set
            {
                Children = value;
            }
        }

        public bool HasChildren
        {
            get
            {
                return Children.Count > 0;
            }
        }

        /// <summary>
        /// Sets neither Parent nor Children, and State stays 0. The caller has to link the node
        /// into the tree, or TreeDelegate's upward walk stops at this node.
        /// </summary>
        public Node(string fldname, string FullAddr, string Fullp, string rootName1
            , string rootName2, string rootName3, int flag, int CheckFlag, FolderInfo fInfo, PersonalStorage pInfo, FolderInfo fInfoRoot, int count)
        {
            Name = fldname;
            FullName = FullAddr;
            FullPath = Fullp;
            itemFlag = flag;
            root1 = rootName1;
            root2 = rootName2;
            root3 = rootName3;
            checkBoxFlag = CheckFlag;
            PSfolderInfo = fInfo;
            pst = pInfo;
            RootfolderInfo = fInfoRoot;
			EmailCount = count;
        }

        public override string ToString()
        {
            return this.Name.ToString();
        }
    }
}
