/*
 * A payment request made by a profile: chosen bank and card ids, amount, customer name and number,
 * request time and IP, card data, status, channel and an attached CcAvenue ValidateResponse. As in
 * the other models, each Guid id keeps no field and reads and writes ModelBase's GetId and SetId
 * under a key equal to its property name. ListTransactionRequest wraps a list of these requests.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Shared.Models
{
    public class TransactionRequest : ModelBase
    {
        public Guid BankDetailsId { get { return GetId("BankDetailsId"); } set { SetId("BankDetailsId", value); } }

        public Guid CardDetailsId { get { return GetId("CardDetailsId"); } set { SetId("CardDetailsId", value); } }
        
        public Guid ProfileId { get { return GetId("ProfileId"); } set { SetId("ProfileId", value); } }

        public decimal Amount { get; set; }

        public string FullName { get; set; }

        public string MobileNumber { get; set; }

        public DateTime RequestedOn { get; set; }

        public string IpAddress { get; set; }

        /// <summary>
        /// Status is the PaymentStatus enum, while TransactionDetails holds status as an int.
        /// </summary>
        public Enum.PaymentStatus Status { get; set; }

        public string CardNumber { get; set; }

        public Enum.CardBrand CardBrand { get; set; }

        public Enum.CardType Type { get; set; }

        public decimal Percentage { get; set; }

        /// <summary>
        /// RequestId has its own GetId key, separate from the other ids, so setting it leaves
        /// ProfileId and the bank and card ids unchanged.
        /// </summary>
        public Guid RequestId { get { return GetId("RequestId"); } set { SetId("RequestId", value); } }

        public Enum.SoldBy PayVia { get; set; }

        /// <summary>
        /// Holds a ValidateResponse from the CcAvenue models; it stays null unless a caller assigns
        /// one.
        /// </summary>
        public CcAvenue.ValidateResponse CCReponse { get; set; }

        public bool isMatchedBankNCard { get; set; }

    }

    public class ListTransactionRequest
    {
        /// <summary>
        /// The constructor creates listTransactionReq, so callers can add requests at once.
        /// </summary>
        public ListTransactionRequest()
        {
            this.listTransactionReq = new List<Models.TransactionRequest>();
        }

        public List<TransactionRequest> listTransactionReq { get; set; }

    }
}
