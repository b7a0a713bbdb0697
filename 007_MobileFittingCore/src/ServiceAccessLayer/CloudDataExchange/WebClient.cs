/*
 * Sends bearer-authenticated HTTP GET and POST requests synchronously and reports each outcome as
 * a Tuple: the first item is the response body and the second is an error text. At most one of the
 * two is set. Success fills the body, a 401 gives the fixed text "HttpStatusCode.Unauthorized",
 * other failure statuses give the reason phrase, and exceptions give their text.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace MobileFitting.Core.ServiceAccessLayer.CloudDataExchange
{
    public class WebClient:IWebClient
    {
        #region Public Methods

        public Tuple<string,string> FetchData(Uri uri,string accessToken)
        {
            string data = null;
            string error = null;
            try {
                // A new HttpClient carries the token as the default Bearer Authorization header
                // for this request.
                HttpClient client = new HttpClient{ DefaultRequestHeaders = { Authorization = new AuthenticationHeaderValue("Bearer", accessToken) }};
                // Blocking on .Result wraps failures in an AggregateException, which is why the
                // catch reports the inner exception.
                HttpResponseMessage response = client.GetAsync(uri).Result;
                // Checked before IsSuccessStatusCode so that callers can match the fixed text for
                // a 401.
                if (response.StatusCode == HttpStatusCode.Unauthorized) {
                    error = "HttpStatusCode.Unauthorized";
                    return Tuple.Create(data, error);
                }
                if (response.IsSuccessStatusCode)
                {
                    data = response.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    error = response.ReasonPhrase;
                }
            }
            catch (Exception exception)
            {
                error = (exception.InnerException ?? exception).ToString();
            }
            return Tuple.Create(data, error);
        }

        public Tuple<string,string> PostData(Uri uri, string data,string accessToken)
        {
            string response = null;
            string error = null;
            try
            {
                HttpClient client = new HttpClient { DefaultRequestHeaders = { Authorization = new AuthenticationHeaderValue("Bearer", accessToken) }};
                // The body is sent as UTF-8 with the content type application/json.
                HttpResponseMessage messageResponse = client.PostAsync(uri, new StringContent(data, Encoding.UTF8, "application/json")).Result;
                if (messageResponse.StatusCode == HttpStatusCode.Unauthorized) {
                    error = "HttpStatusCode.Unauthorized";
                    return Tuple.Create(response, error);
                }

                if (messageResponse.IsSuccessStatusCode)
                {
                    response = messageResponse.Content.ReadAsStringAsync().Result;
                }
                else
                {
                    error = messageResponse.ReasonPhrase;
                }
            }
            catch (Exception exception)
            {
                error = (exception.InnerException ?? exception).ToString();
            }
            return Tuple.Create(response, error);
        }

        #endregion
    }
}
