/*
 * Static holders for the app's single Autofac builder and its built container.
 */
using Autofac;

namespace MobileFitting.Core.BusinessLayer.Configuration
{
    public static  class AutofacContainer
    {
        public static  IContainer IoCContainer { get; set; }
        public static ContainerBuilder ContainerBuilder { get; set; }
    }
}
