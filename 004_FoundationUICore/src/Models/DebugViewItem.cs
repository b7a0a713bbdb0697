/*
 * Pairs a display title with an action that opens its debug view.
 */
using System;

namespace FoundationUI.Core.Models
{
    public class DebugViewItem
    {
        public string Title { get; set; }
        public Action Open { get; set; }
    }
}
