/*
 * Checks an access code for a device by fetching a status from the authentication server and
 * reading it as JSON. The fetch builds the address, resolves the data fetcher from the Autofac
 * container and returns text. Any failure in either step yields null rather than an exception.
 */
using System;
using Autofac;
using MobileFitting.Core.BusinessLayer.Configuration;
using Newtonsoft.Json;

namespace MobileFitting.Core.ServiceAccessLayer.AuthenticationManager
{
    public class AuthenticationManager
    {
        /// <summary>
        /// Used only when AppData.AuthenticationServerUrl is null.
        /// </summary>
        const string ServerUrl = "https://authentication-service.example/api/Authentications";
        public AuthenticationManager()
        {
        }

        public AuthenticationStatus ValidateAccessCode(string accessCode, string deviceId)
        {
            string accessDataResult = FetchServerData(new AuthenticationInfo {AccessCode = accessCode, DeviceId = deviceId});
            return accessDataResult != null?ParseServerData(accessDataResult):null;
        }

        /// <summary>
        /// Fetch the Json String using communication layer
        /// </summary>
        /// <returns>Returns the Json String , returns null if no data is returned from server call</returns>
        private string FetchServerData(AuthenticationInfo info)
        {          
            try
            {
                // The address is base/accessCode/deviceId, with the two values appended as given.
                Uri uri = new Uri((AppData.AuthenticationServerUrl ?? ServerUrl) + "/" + info.AccessCode + "/" + info.DeviceId);
                // The container must have IAuthenticationDataFetcher registered; a resolve error
                // is caught below and becomes null.
                return AutofacContainer.IoCContainer.Resolve<IAuthenticationDataFetcher>().Fetch(uri);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Method to Parse the server data
        /// </summary>
        private AuthenticationStatus ParseServerData(string serverData)
        {
            try
            {
                return JsonConvert.DeserializeObject<AuthenticationStatus>(serverData);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
