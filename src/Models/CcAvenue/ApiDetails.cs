using System.Linq;

namespace Shared.Models.CcAvenue
{
    /// <summary>
    /// Gateway credentials and redirect URLs for one website.
    /// </summary>
    public class ApiDetails
    {
        /// <summary>
        /// To Which website the API is added
        /// </summary>
        public string WebsiteFor { get; set; }

        /// <summary>
        /// Encrpytion key
        /// </summary>
        public string WorkingKey { get; set; }

        /// <summary>
        /// AccesscKey
        /// </summary>
        public string AccessCode { get; set; }

        /// <summary>
        /// MerchantId
        /// </summary>
        public string MerchantId { get; set; }

        /// <summary>
        /// The url to redirect, once paid
        /// </summary>
        public string SuccessRedirectUrl { get; set; }

        /// <summary>
        /// to redirect from failed payment
        /// </summary>
        public string ErrorRedirectUrl { get; set; }

        /// <summary>
        /// to determine the environment, false => Test, true => Live
        /// </summary>
        public bool IsLive { get; set; }

    }
}
