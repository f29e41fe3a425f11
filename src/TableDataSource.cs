/*
 * Reports TableList's size as the row count; TableDelegate reads cell contents from the same list,
 * so both must share one instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using Foundation;

namespace MsgViewer
{
    public class TableDataSource : NSTableViewDataSource
    {
        public List<Table> TableList = new List<Table>();

        public TableDataSource()
        {
        }

        public override nint GetRowCount(NSTableView tableView)
        {
            return TableList.Count;
        }

    }
}
