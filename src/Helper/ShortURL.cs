/*
 * Creates a short link to a payment page. It builds an HTTPS URL to MakePayment/Initiate on the
 * configured hostname for the given profile and transaction ids, posts it as JSON to the
 * configured link-shortening API and returns the parsed response. Any failure is logged and
 * becomes a response with an empty shortUrl instead of an exception, so callers must check that
 * field.
 */
using Newtonsoft.Json;
using Shared.Models.Google.Shortner;
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;

namespace Shared.Helper
{
    public class ShortURL : IShortUrl
    {
        /// <summary>
        /// Host part of the payment URL; it must be set before links are generated.
        /// </summary>
        public string hostname { get; set; }
        public UrlShortnerResponse GenerateShortLink(Guid userProfileId, Guid transationId)
        {
            return GenerateShortLink(userProfileId.ToString(), transationId.ToString());
        }

        public UrlShortnerResponse GenerateShortLink(string userProfileId, string transationId)
        {

            string strUrl = "";
            try
            {
                if (!string.IsNullOrEmpty(hostname)) { strUrl = hostname; }
                strUrl = "https://" + strUrl + "/MakePayment/Initiate/" + userProfileId + "/" + transationId;

                UrlShortner singleObj = new UrlShortner() { destination = strUrl };
                string url = Environments.ShortUrlApi;

                return PostAsync(url, singleObj);
            }
            catch (Exception ex)
            {
                Logger.Error("Error", ex);
                return new UrlShortnerResponse() { shortUrl = string.Empty };
            }
        }
        private UrlShortnerResponse PostAsync(string url, UrlShortner input)
        {
            string inputJson = JsonConvert.SerializeObject(input);
            UrlShortnerResponse result = null;

            HttpClient client = new HttpClient();

            try
            {
                client.BaseAddress = new Uri(url);
                client.DefaultRequestHeaders.Add("apikey", "REBRANDLY_API_KEY_PLACEHOLDER");

                var data = new StringContent(JsonConvert.SerializeObject(input), Encoding.UTF8, "application/json");
                // The relative path is combined with BaseAddress, and .Result blocks the calling
                // thread until the request completes.
                var response = client.PostAsync("/v1/links", data).Result;
                // A non-success status throws and lands in the catch, which returns an empty
                // shortUrl.
                response.EnsureSuccessStatusCode();

                result = JsonConvert.DeserializeObject<UrlShortnerResponse>(response.Content.ReadAsStringAsync().Result);

            }
            catch (Exception ex)
            {
                Logger.Error("Error", ex);
                return new UrlShortnerResponse() { shortUrl = string.Empty };
            }
            finally
            {
                // The client is created for this call only and is disposed in finally on every
                // path.
                if (client != null) client.Dispose();
                client = null;
            }
            return result;
        }
    }
}
