/*
 * Holds a toolbar item's title and the action run when it is activated.
 */
using System;

namespace FoundationUI.Core.Navigation
{
    public class ToolbarArgs
    {
        public string Title { get; set; }
        public Action Activated { get; set; }
    }
}
