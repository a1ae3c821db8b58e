/*
 * Bank account records for a profile, a list wrapper, and flat carriers for a token reply and a
 * bank account check reply. The account's ProfileId lives in ModelBase's id map. The reply classes
 * hold only strings and nested objects.
 */
using System;
using System.Collections.Generic;
using static Shared.Models.Enum;
namespace Shared.Models
{
    public class BankDetails : ModelBase
    {
        /// <summary>
        /// Kept in ModelBase's id map. Reads Guid.Empty until a non-empty Guid is set.
        /// </summary>
        public Guid ProfileId { get { return GetId(nameof(ProfileId)); } set { SetId(nameof(ProfileId), value); } }
        public string CustomerName { get; set; }
        public string BankAccountNo { get; set; }
        public string IfscCode { get; set; }
        public string AccountName { get; set; }
        public AccountType Type { get; set; }
        public int IsActivated { get; set; }
        public string PassbookImage { get; set; }
        public bool CC { get; set; }
        public string VendorName { get; set; }
    }
    public class ListBankDetails : ModelBase
    {
        /// <summary>
        /// No constructor creates this list, so it is null until assigned.
        /// </summary>
        public List<BankDetails> listBankDetails { get; set; }
    }
    public class TokenResponse
    {
        public string status { get; set; }
        public string subCode { get; set; }
        public DATA data { get; set; }
        public string expiry { get; set; }
    }
    public class DATA
    {
        public string token { get; set; }
    }
    public class BankData
    {
        public string nameAtBank { get; set; }
        /// <summary>
        /// accountExists and amountDeposited are held as text, so callers must parse them before
        /// comparing.
        /// </summary>
        public string accountExists { get; set; }
        public string amountDeposited { get; set; }
        public string refId { get; set; }
    }
    public class BankCheckResponse
    {
        public string status { get; set; }
        public string subCode { get; set; }
        public string message { get; set; }
        public BankData data { get; set; }
    }
}
