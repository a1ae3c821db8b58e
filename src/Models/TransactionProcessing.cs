/*
 * Processing state for one payment request: its request id, the generated payment URL and who
 * generated it, when the user paid, and the payment status and proof. The Guid id properties keep
 * no fields here. Each get and set goes through ModelBase's GetId and SetId under a key spelled
 * like the property.
 */
using System;
using System.Collections.Generic;

namespace Shared.Models
{
    public class TransactionProcessing : ModelBase
    {
        /// <summary>
        /// Getter and setter must use the same key string; renaming only one side would make reads
        /// miss what writes stored.
        /// </summary>
        public Guid TransactionRequestId { get { return GetId("TransactionRequestId"); } set { SetId("TransactionRequestId", value); } }

        public bool IsCardNumberMatched { get; set; }

        public Guid UrlGeneratedBy { get { return GetId("UrlGeneratedBy"); } set { SetId("UrlGeneratedBy", value); } }

        public string PaymentUrl { get; set; }

        /// <summary>
        /// Nullable, so a record with no payment time keeps null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? UserPaidOn { get; set; }

        public Guid PaymentStatusUpdatedBy { get { return GetId("PaymentStatusUpdatedBy"); } set { SetId("PaymentStatusUpdatedBy", value); } }

        public decimal Amount { get; set; }

        public Enum.PaymentStatus PaymentStatus { get; set; }

        public string PaymentScreenshotUrl { get; set; }

        public string BankTransactionId { get; set; }

        public string UserIpAddress { get; set; }
    }

    public class ListTransactionProcessing
    {
        /// <summary>
        /// Starts the list empty so a result with no rows can be enumerated at once.
        /// </summary>
        public ListTransactionProcessing()
        {
            this.listTransactionProcessing = new List<Models.TransactionProcessing>();
        }

        public List<TransactionProcessing> listTransactionProcessing { get; set; }

    }
}
