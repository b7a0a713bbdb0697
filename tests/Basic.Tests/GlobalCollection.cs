using Xunit;

namespace Basic.Tests
{
    /// <summary>
    ///     Test classes that touch static state (AutofacContainer, AppData) run in this one collection, one at a time.
    /// </summary>
    [CollectionDefinition("Global", DisableParallelization = true)]
    public class GlobalCollection
    {
    }
}
