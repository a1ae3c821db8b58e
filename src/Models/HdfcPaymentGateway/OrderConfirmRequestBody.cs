using System.Collections.Generic;
using System.Linq;

namespace Shared.Models.HdfcPaymentGateway
{
    #region REQUEST
    /// <summary>
    /// One order in a confirm request. Both values are sent as strings to keep the documented digit
    /// format.
    /// </summary>
    public class OrderList
    {
        /// <summary>
        /// 10-digit unique number for each request. Numeric - 1234567890.
        /// </summary>
        public string reference_no { get; set; }
        /// <summary>
        /// 7-12 digit Total amount numeric (21.21 – 21 rupees and 21 paise) – 0123456789.21.
        /// </summary>
        public string amount { get; set; }
    }

    /// <summary>
    /// Several orders can be confirmed in one call. The list starts empty rather than null.
    /// </summary>
    public class OrderConfirmRequestBody
    {
        public OrderConfirmRequestBody()
        {
            order_List = new List<OrderList>();
        }

        public List<OrderList> order_List { get; set; }
    }

    /// <summary>
    /// Request message sent from merchant’s server to Payment Gateway. SHA512 hash key to be sent
    /// </summary>
    public class OrderConfrimRequestParameter
    {
        /// <summary>
        /// Merchant can send multiple orders’ confirmation or un-confirmation request in a single API call. This has XML array which carries both reference no and Amount o f  each order to be acted upon.
        /// </summary>
        public string reference_no { get; set; }
        /// <summary>
        /// 7-12 digit Total amount numeric (21.21 – 21 rupees and 21 paise) – 0123456789.21.
        /// </summary>
        public string amount { get; set; }

        /// <summary>
        /// These two values are fixed and cannot be set: every request built from this class
        /// confirms orders in JSON.
        /// </summary>
        public string Command { get { return "confirmOrder"; } }

        public string request_type { get { return "JSON"; } }

        public string access_code { get; set; }
    }
    #endregion

    #region RESPONSE

    /// <summary>
    /// Response message/HTML form post action of the Payment Gateway server to Merchant’s server with additional  parameters  related  to  each  RSA  transaction including directional URL, if applicable. SHA512 hash key to be computed and posted.
    /// </summary>
    public class TransactionStatusResponse : BaseResponse
    {
        /// <summary>
        /// Order_Status_Result is created here, but Order_Result is left null until it is filled.
        /// </summary>
        public TransactionStatusResponse()
        {
            Order_Status_Result = new OrderStatusResult();
        }
        public OrderStatusResult Order_Status_Result { get; set; }

        public OrderResult Order_Result { get; set; }
    }

    public class FailedOrder
    {
        public string reason { get; set; }

        /// <summary>
        /// The reference is numeric here but a string in the request models.
        /// </summary>
        public long reference_no { get; set; }

    }

    public class FailedList
    {
        public FailedOrder failed_order { get; set; }
    }

    /// <summary>
    /// Outcome of a confirm call: a count of the orders that succeeded, plus the failure detail.
    /// </summary>
    public class OrderResult
    {
        public string error_desc { get; set; }

        public int success_count { get; set; }

        public FailedList failed_List { get; set; }

    }



    /// <summary>
    /// Gateway status of one order. The member names mirror the response keys, so renaming them
    /// breaks mapping.
    /// </summary>
    public class OrderStatusResult
    {
        public string order_gtw_id { get; set; }

        public string order_no { get; set; }

        public decimal order_capt_amt { get; set; }

        public string order_card_name { get; set; }

        public string order_status { get; set; }

        public decimal order_tax { get; set; }

        public string order_date_time { get; set; }

        public decimal order_fee_perc_value { get; set; }

        public string order_ip { get; set; }

        public string order_option_type { get; set; }

        public long order_bank_ref_no { get; set; }

        public string order_currncy { get; set; }

        public decimal order_fee_flat { get; set; }

        public string order_device_type { get; set; }

        public decimal order_gross_amt { get; set; }

        public decimal order_amt { get; set; }

        public string order_fraud_status { get; set; }

        public string order_bill_name { get; set; }

        public long reference_no { get; set; }

        public string order_bank_response { get; set; }

        public string order_status_date_time { get; set; }

        public int status { get; set; }
    }

    #endregion
}
