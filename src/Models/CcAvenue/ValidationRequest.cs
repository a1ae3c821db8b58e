namespace Shared.Models.CcAvenue
{
    /// <summary>
    /// Request body for a gateway lookup by order number.
    /// </summary>
    public class ValidationRequest
    {
        /// <summary>
        /// This would be the merchant order no.
        /// </summary>
        public string order_no { get; set; }
    }
}
