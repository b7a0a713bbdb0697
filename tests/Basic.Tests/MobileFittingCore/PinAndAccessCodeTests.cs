/*
 * Covers the PIN pattern rule, the PIN error delay and two access-code paths. The offline check in
 * Authentication.DecryptKey is given only codes it must refuse. The server check in
 * AuthenticationManager runs through a stub fetcher registered into the container, so the request
 * and the reply stay inside the test.
 */
using System;
using Autofac;
using MobileFitting.Core.BusinessLayer.AuthenticationManager;
using Foundation.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.Configuration;
using MobileFitting.Core.BusinessLayer.PinSetup;
using MobileFitting.Core.ServiceAccessLayer.AuthenticationManager;
using Xunit;

namespace Basic.Tests.MobileFittingCore
{
    [Collection("Global")]
    public class PinAndAccessCodeTests
    {
        [Theory]
        [InlineData("394857", true)]
        [InlineData("890123", true)] // 9 -> 0 breaks the chain
        [InlineData("151515", false)]
        [InlineData("123456", false)]
        [InlineData("123210", false)]
        [InlineData("3948571", false)]
        [InlineData("39a857", false)]
        public void Pin_PatternRule(string pin, bool valid)
        {
            // Six digits are required, so seven digits or a letter fail; 151515, 123456 and 123210
            // are refused as patterns, while 394857 and 890123 pass.
            Assert.Equal(valid, PinSetupPatternCheck.IsValidPinPattern(pin));
        }

        [Theory]
        [InlineData(2, 0, 0)]
        [InlineData(3, 0, 10)] // third failure: 10 s
        [InlineData(4, 10, 20)] // then the previous wait doubles
        [InlineData(4, 0, 0)]
        public void Pin_ErrorDelay(int counter, int previousWait, int expected)
        {
            // With a previous wait of 0, the fourth failure still gives 0, since doubling 0 stays
            // 0.
            Assert.Equal(expected, PinSetupErrorTimer.GetDelay(counter, previousWait));
        }

        // Refused codes only: the access code is the app's licence check, no valid code is written anywhere.
        [Theory]
        [InlineData("0")]
        [InlineData("14001610180")] // fewer than 12 digits
        [InlineData("123416101800")] // first part not a multiple of 7
        [InlineData("140016101801")] // last part not a multiple of 9
        [InlineData("140016001800")] // middle part is not ((first + last) / 2) XOR 10
        [InlineData("140000001800")] // a zero part
        public void AccessCode_OfflineRuleRefuses(string code)
        {
            // The code is parsed to a long before the check, so any leading zeros are dropped.
            Assert.False(new Authentication().DecryptKey(long.Parse(code)));
        }

        private class ServerFetcher : IAuthenticationDataFetcher
        {
            public Uri Asked;
            /// <summary>
            /// A Func, so the reply can be swapped between calls, here for one that throws.
            /// </summary>
            public Func<string> Answer;

            public string Fetch(Uri uri)
            {
                Asked = uri;
                return Answer();
            }
        }

        [Fact]
        public void AccessCode_ServerRefusalIsParsed_UnreachableServerGivesNull()
        {
            var server = new ServerFetcher { Answer = () => "{\"Status\":\"Failure\",\"StatusCode\":\"403\",\"Message\":\"Access code not valid\"}" };
            var manager = TestMobileFittingBootstrapper.Start(EnumApplication.Basic, b => b.RegisterInstance(server).As<IAuthenticationDataFetcher>())
                .Resolve<AuthenticationManager>();

            var status = manager.ValidateAccessCode("123416101800", "device-1");
            // The stub is switched to throw only after the first result is stored, and all
            // assertions come after both calls.
            server.Answer = () => throw new System.Net.WebException("unreachable");

            Assert.Equal(("Failure", "403"), (status.Status, status.StatusCode));
            // The request URI ends with the access code and then the device id as path segments.
            Assert.Equal("https://authentication-service.example/api/Authentications/123416101800/device-1", server.Asked.ToString());
            // With the fetcher throwing a WebException, ValidateAccessCode gives null instead of
            // passing the exception on.
            Assert.Null(manager.ValidateAccessCode("123416101800", "device-1"));
        }
    }
}
