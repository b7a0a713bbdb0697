/*
 * Sends an access code to the authentication server named in the MobileFitting configuration,
 * through an AuthenticationManager from a freshly built MobileFitting container, and checks that
 * the server refuses it. The server URL is set on the static AppData for the call and cleared in
 * finally.
 */
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.ServiceAccessLayer.AuthenticationManager;
using MobileFitting.Droid.ApplicationLayer.Bootstrapper;
using Xunit;

namespace Basic.Tests.BasicCore
{
    [Collection("Global")]
    public class CloudAccessCodeTests : IClassFixture<CloudServerFixture>
    {
        // Refused codes only: the access code is the app's licence check, no valid code is written anywhere.
        [Fact]
        public void AccessCode_RefusedByTheServer()
        {
            // As BootstrapperBase.Run sets it from MFAppConfig.json.
            AppData.AuthenticationServerUrl = MFAppConfiguration.ConfigDictionary["AuthenticationServerUrl"];
            try
            {
                var bootstrapper = new MobileFittingBootstrapper();
                // Registers on a new builder here rather than AutofacContainer's; the built
                // container is then reached through AutofacContainer.IoCContainer.
                bootstrapper.InitializeMobileFitting(EnumApplication.Basic);
                var builder = new ContainerBuilder();
                bootstrapper.RegisterMobileFittingClasses(builder);
                bootstrapper.GetAutofacIContainer(builder.Build());

                var status = AutofacContainer.IoCContainer.Resolve<AuthenticationManager>().ValidateAccessCode("123416101800", "device-1");

                // The status is lower-cased before comparing, so "Failure" also passes; the status
                // code is compared as the string "403".
                Assert.Equal(("failure", "403"), (status.Status.ToLower(), status.StatusCode));
            }
            finally
            {
                // Cleared so that later tests don't reach the server.
                AppData.AuthenticationServerUrl = null;
            }
        }
    }
}
