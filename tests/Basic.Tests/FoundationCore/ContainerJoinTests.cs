/*
 * Checks that the Foundation and MobileFitting registrations can share the static
 * AutofacContainer.ContainerBuilder and be served by one built container. The Foundation layer is
 * initialized and registered first, then MobileFitting. The built container is handed to
 * GetAutofacIContainer, and the test afterwards reads AutofacContainer.IoCContainer, so it relies
 * on that call storing the container there. One service from each layer is resolved from a
 * lifetime scope, and the container is disposed at the end.
 */
using Autofac;
using Basic.Tests.MobileFittingCore;
using Foundation.Core.BusinessLayer.Bootstrapper;
using Foundation.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.DBManager;
using MobileFitting.Core.BusinessLayer.RecommendationEngine;
using Xunit;

namespace Basic.Tests.FoundationCore
{
    [Collection("Global")]
    public class ContainerJoinTests
    {
        private class FoundationBootstrapper : FoundationBootstrapperBase
        {
        }

        /// <summary>
        /// Registers as 005's BootstrapperBase.Run does: Foundation, then MobileFitting for the Basic app, one builder.
        /// </summary>
        [Fact]
        public void OneContainerServesFoundationAndMobileFittingRegistrations()
        {
            var foundation = new FoundationBootstrapper();
            var mobileFitting = new TestMobileFittingBootstrapper();
            foundation.InitializeFoundationLayer(new FoundationBootstrapperConfiguration { ApplicationName = EnumApplication.Basic });
            foundation.RegisterFoundationClasses(AutofacContainer.ContainerBuilder);
            mobileFitting.InitializeMobileFitting(EnumApplication.Basic);
            mobileFitting.RegisterMobileFittingClasses(AutofacContainer.ContainerBuilder);
            mobileFitting.GetAutofacIContainer(AutofacContainer.ContainerBuilder.Build());

            using (var scope = AutofacContainer.IoCContainer.BeginLifetimeScope())
            {
                // The layer was configured with EnumApplication.Basic, yet the configuration
                // manager is expected to report MfApps_Basic.
                Assert.Equal(EnumApplication.MfApps_Basic, scope.Resolve<IFoundationConfigurationManager>().AppName);
                Assert.IsType<RecommendationCore>(scope.Resolve<IRecommendationCore>());
            }
            AutofacContainer.IoCContainer.Dispose();
        }
    }
}
