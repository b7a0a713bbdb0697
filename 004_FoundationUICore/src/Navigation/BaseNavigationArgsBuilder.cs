/*
 * Builds a BaseNavigationArgs with every property at its default.
 */
namespace FoundationUI.Core.Navigation
{
    public class BaseNavigationArgsBuilder
    {
        public BaseNavigationArgs BuildBase()
        {
            return new BaseNavigationArgs();
        }
    }
}
