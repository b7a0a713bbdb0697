/*
 * Builds a BasicCoreDb and resolves, from its container, each typed service whose type is declared
 * in BootstrapperBase's assembly.
 */
using System.Linq;
using Autofac;
using Autofac.Core;
using Basic.Core.BusinessLayer.Bootstrapper;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class BootstrapperBaseTests
    {
        // Each Basic.Core class BootstrapperBase.RegisterAppClasses registers finds what it needs in the container.
        [Fact]
        public void EveryRegisteredBasicCoreClassResolves()
        {
            using (var db = new BasicCoreDb())
            {
                var services = db.Container.ComponentRegistry.Registrations.SelectMany(registration => registration.Services)
                    .OfType<TypedService>().Select(service => service.ServiceType)
                    .Where(type => type.Assembly == typeof(BootstrapperBase).Assembly).ToList();

                // More than 50 such types are required, so an empty or wrongly filtered list can't
                // pass the loop trivially.
                Assert.True(services.Count > 50);
                foreach (var type in services)
                {
                    Assert.NotNull(db.Container.Resolve(type));
                }
            }
        }
    }
}
