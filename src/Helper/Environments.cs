/*
 * Gives central access to app settings and per-request header values. Each setting property reads
 * appSettings on every access through ReadAppSettings, which logs a missing or empty key and
 * returns the given fallback. IsLive is process-wide static state that switches ccAvenueUrl
 * between its live and test settings, and MaxAllowedFakeHits is a settable static value with no
 * setting behind it.
 */
using System;
using System.Configuration;
using System.Web;

namespace Shared.Helper
{
    public class Environments
    {
        internal static string RedisServer
        {
            get { return ReadAppSettings("RedisServer", ""); }
        }
        internal static string SmtpHost
        {
            get { return ReadAppSettings("SmtpHost", "mail.mailhost.example"); }
        }
        internal static string SmtpPassword
        {
            get { return ReadAppSettings("SmtpPassword", ""); }
        }
        internal static string ShortUrlApi
        {
            get { return ReadAppSettings("ShortUrlApi", "https://api.rebrandly.com"); }
        }
        public static int MaxAllowedFakeHits { get; set; }
        private static bool _IsLive = false;
        /// <summary>
        /// IsLive starts as false, so the test setting is returned until something sets IsLive.
        /// </summary>
        public static string ccAvenueUrl
        {
            get
            {
                if (_IsLive)
                {
                    return ReadAppSettings("ccAvenueLiveUrl", "");
                }
                else
                {
                    return ReadAppSettings("ccAvenueTestUrl", "");
                }
            }
        }
        public static string WhatsAppURLKey
        {
            get { return ReadAppSettings("WhatsAppURLKey", ""); }
        }
        /// <summary>
        /// The flag is static and shared by all requests in the process.
        /// </summary>
        public static bool IsLive { get => _IsLive; set { _IsLive = value; } }
        public static string GetUserTrackerId
        {
            get
            {
                // Values come from the current request's headers: the result is null when the
                // header is absent, and access throws outside a request because
                // HttpContext.Current is null there.
                return HttpContext.Current.Request.Headers["trackerId"];
            }
        }
        public static string GetUserIpAddress
        {
            get
            {
                return HttpContext.Current.Request.Headers["UserIp"];
            }
        }
        public static Guid GetDealerId
        {
            get
            {
                // An unset or malformed setting leaves the result as Guid.Empty rather than
                // throwing.
                Guid.TryParse(ReadAppSettings("MerchantDealer", ""), out Guid result);
                return result;
            }
        }
        public static string RecapthaKey
        {
            get { return ReadAppSettings("reCaptchaSiteKey", ""); }
        }
        public static string RecapthaSecretKey
        {
            get { return ReadAppSettings("reCaptchaSecretKey", ""); }
        }
        /// <summary>
        /// Missing and empty values both fall back to the given default and are logged as errors,
        /// even for settings whose default is expected, such as an unset RedisServer.
        /// </summary>
        public static string ReadAppSettings(string key, string value = "")
        {
            string v = ConfigurationManager.AppSettings[key];

            if (string.IsNullOrEmpty(v))
            {
                Logger.Error("AppSettings Value is Not Valid for " + key);
            }
            return string.IsNullOrEmpty(v) ? value : v;
        }
    }
}
