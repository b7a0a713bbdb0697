// Stands in for Xamarin.Forms: an item of a page's toolbar.
using System;

namespace Xamarin.Forms
{
    public enum ToolbarItemOrder
    {
        Default,
        Primary,
        Secondary
    }

    public class ToolbarItem : Element
    {
        public ToolbarItem(string name, string icon, Action activated, ToolbarItemOrder order = ToolbarItemOrder.Default, int priority = 0)
        {
            Text = name;
            Icon = icon;
            Order = order;
            Priority = priority;
            if (activated != null)
            {
                Clicked += (sender, e) => activated();
            }
        }

        public event EventHandler Clicked;

        public string Text { get; set; }

        public string Icon { get; set; }

        public ToolbarItemOrder Order { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// What a tap on the item does.
        /// </summary>
        public void Activate()
        {
            Clicked?.Invoke(this, EventArgs.Empty);
        }
    }
}
