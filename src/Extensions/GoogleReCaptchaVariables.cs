/*
 * Reads the reCaptchaSecretKey app setting once, when the class initializes, and uses an empty
 * string if the setting is absent.
 */
using System.Configuration;
namespace Shared.Extensions
{
    public static class GoogleReCaptchaVariables
    {
        public static string ReCaptchaSecretKey = ConfigurationManager.AppSettings["reCaptchaSecretKey"]?.ToString() ?? string.Empty;
    }
}
