using System.Reflection;
using Autofac;
using Basic.Core.BusinessLayer.Configuration;
using Basic.Tests.MobileFittingCore;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.ServiceAccessLayer.AuthenticationManager;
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
            AppData.AuthenticationServerUrl = MFAppConfiguration.ConfigDictionary["AuthenticationServerUrl"];
            try
            {
                // 008's fetcher (internal), registered as its MobileFittingBootstrapper does.
                var fetcher = Assembly.Load("MobileFitting.Droid").GetType("MobileFitting.Droid.ApplicationLayer.AuthenticationManager.AuthenticationDataFetcher");
                var manager = TestMobileFittingBootstrapper.Start(EnumApplication.Basic, b => b.RegisterType(fetcher).As<IAuthenticationDataFetcher>())
                    .Resolve<AuthenticationManager>();

                var status = manager.ValidateAccessCode("123416101800", "device-1");

                Assert.Equal(("failure", "403"), (status.Status.ToLower(), status.StatusCode));
            }
            finally
            {
                AppData.AuthenticationServerUrl = null;
            }
        }
    }
}
