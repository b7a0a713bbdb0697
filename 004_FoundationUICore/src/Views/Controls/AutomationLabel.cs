using Xamarin.Forms;

namespace FoundationUI.Core.Views.Controls
{
    /// <summary>
    /// Label that UI tests find by its AutomationId.
    /// </summary>
    public class AutomationLabel : Label
    {
    }
}
