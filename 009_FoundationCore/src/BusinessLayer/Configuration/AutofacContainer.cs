using Autofac;

namespace Foundation.Core.BusinessLayer.Configuration
{
    /// <summary>
    /// The one Autofac container of the application and the builder it is made from.
    /// </summary>
    public static class AutofacContainer
    {
        public static IContainer IoCContainer { get; set; }

        public static ContainerBuilder ContainerBuilder { get; set; }
    }
}
