/*
 * A transaction request extended with every list a detail page needs: profiles, cards, banks,
 * proofs, transaction rows, purchase and sales entries, round-off records and drop-down choices.
 * The constructor creates each list empty, so views can loop without null checks.
 */
using System.Collections.Generic;
using System.Web.Mvc;


namespace Shared.Models
{
    public class LoadAllDetails : TransactionRequest
    {
        public LoadAllDetails() : base()
        {
            UserProfiles = new List<UserProfile>();
            CardDetails = new List<CardDetails>();
            BankDetails = new List<BankDetails>();
            UserProofDetails = new List<UserProofDetails>();
            TransactionDetails = new List<TransactionDetails>();
            TransactionRequests = new List<TransactionRequest>();
            TransactionProcessing = new List<TransactionProcessing>();
            selectValues = new _SelectListItemList();
            PurchaseSalesEntry = new List<PurchaseSalesEntry>();
            RoundOffDetails = new List<RoundOffPayOut>();
            RoundOffDetailsHistory = new List<RoundOffRefundHistory>();
        }
        public List<UserProfile> UserProfiles { get; set; }
        public List<CardDetails> CardDetails { get; set; }
        public List<BankDetails> BankDetails { get; set; }
        public List<UserProofDetails> UserProofDetails { get; set; }
        public List<TransactionDetails> TransactionDetails { get; set; }
        public List<TransactionRequest> TransactionRequests { get; set; }
        public List<TransactionProcessing> TransactionProcessing { get; set; }
        public List<PurchaseSalesEntry> PurchaseSalesEntry { get; set; }
        public _SelectListItemList selectValues { get; set; }
        public List<RoundOffPayOut> RoundOffDetails { get; set; }
        public List<RoundOffRefundHistory> RoundOffDetailsHistory { get; set; }
        /// <summary>
        /// Raw date range text as entered; nothing here parses it.
        /// </summary>
        public string SelectedDateRange { get; set; }
    }
    /// <summary>
    /// Groups the drop-down lists for users, cards and banks with a mobile number. It has no
    /// constructor, so each list starts null even after LoadAllDetails creates the wrapper.
    /// </summary>
    public class _SelectListItemList
    {
        public List<SelectListItem> UserDropDown { get; set; }
        public List<SelectListItem> CardDropDown { get; set; }
        public List<SelectListItem> BankDropDown { get; set; }
        public string MobileNumber { get; set; }
    }
}
