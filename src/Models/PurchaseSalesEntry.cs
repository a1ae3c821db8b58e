/*
 * Purchase and sale entry for a transaction request, with its bank account and sale channel. It
 * comes with a transfer between the two bank balances and a from-to date filter. Each entry
 * carries its own BaseResponse, created empty in the constructor.
 */
using System;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class PurchaseSalesEntry : ModelBase
    {
        public PurchaseSalesEntry() : base()
        {
            ControllerResponse = new BaseResponse();
        }
        /// <summary>
        /// This long Id hides ModelBase's Guid Id, and code that holds the object as a ModelBase
        /// still sees the Guid one.
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// Stored in the id map under the key TransactonRequestId; reads Guid.Empty until set.
        /// </summary>
        public Guid TransactonRequestId { get { return GetId(nameof(TransactonRequestId)); } set { SetId(nameof(TransactonRequestId), value); } }
        public string DateOfPurchase { get; set; }
        public string PurchaseRefNo { get; set; }
        public FromAccount FromBankAccount { get; set; }
        public string SaleBy { get; set; }
        public string SalesRefNo { get; set; }
        public EntryStatus Status { get; set; }
        public string EnteredOn { get; set; }
        public decimal PurchaseAmount { get; set; }
        public decimal SalesAmount { get; set; }
        public string PurchasedFrom { get; set; }
        public string SoldTo { get; set; }
        public string SoldOn { get; set; }
        public SoldBy SoldVia { get; set; }

        public BaseResponse ControllerResponse { get; set; }

    }
    public class TransferJournal
    {
        public FromAccount FromAccount { get; set; }
        public FromAccount ToAccount { get; set; }
        public DateTime EntryDate { get; set; }
        public decimal Amount { get; set; }
        public string Note { get; set; }
    }
    public class SpecificTransferJournal
    {
        /// <summary>
        /// Dates are kept as text; nothing here parses them.
        /// </summary>
        public string FromDate { get; set; }
        public string ToDate { get; set; }
    }
}
