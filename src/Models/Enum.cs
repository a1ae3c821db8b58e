/*
 * Holds the program's enums and a case-insensitive parser that turns text into any of them.
 * GetAllDetailsTuples groups a transaction request with its processing row, status and a CcAvenue
 * validation reply. Many enums skip numbers, so a member's number is not its position.
 */
using Shared.Models.CcAvenue;
using System;

namespace Shared.Models
{
    #region parameter enums
    public class Enum
    {
        /// <summary>
        /// Parses ignoring case, so "paid" gives PaymentStatus.Paid. Numeric text such as "20" also
        /// parses, and null or unknown text throws.
        /// </summary>
        public static T ConvertToEnum<T>(string input)
        {
            return (T)System.Enum.Parse(typeof(T), input,true);
        }
        public enum AccountType
        {
            Unknown,
            Savings,
            /// <summary>
            /// Unknown is 0 and Savings is 1, so Current at 2 follows on, while CreditCard jumps to
            /// 10.
            /// </summary>
            Current = 2,
            CreditCard = 10,
        }
        public enum ProofType
        {
            Unknown,
            PAN,
            Aadhar,
        }
        public enum RoundOff
        {
            Day,
            Month,
        }
        public enum CardType
        {
            UnKnown,
            Normal = 10,
            Commercial = 20
        }
        public enum CardBrand
        {
            UnKnown,
            Normal = 10,
            Amex = 40
        }
        public enum UserType
        {
            Customer,
            Agent = 20,
            Merchant = 30,
            Accountant = 40,
            Admin = 101
        }
        public enum SendEmailType
        {
            Unknown,
            Merchant,
            Customer
        }
        public enum EmailType
        {
            unknown,
            ApplnError = 10,
            Transaction = 20
        }
        public enum Status
        {
            Fail,
            Success,
            Error,
            /// <summary>
            /// Fail is 0 and Failed is 3, so they are separate values.
            /// </summary>
            Failed =3
        }
        public enum ApprovalLevel
        {
            Unknown,
            Approved,
            Cancelled
        }
        /// <summary>
        /// Comparisons by value follow the numbers, not the words, so Cancelled at 40 sorts before
        /// Approved at 45.
        /// </summary>
        public enum PaymentStatus
        {
            UnKnown,
            Created = 10,
            Paid = 20,
            ToApprove = 25,
            Rejected = 30,
            Cancelled = 40,
            Approved = 45,
            Processed = 50,
            WaitingForBankTransferConfirmation = 60,
            ConfirmProcessed = 70,
            Hacking = 100
        }
        public enum SoldBy
        {
            Unknown,
            HFDCMachine1,
            HFDCMachine9 = 9,
            ICICIMachine1 = 2,
            /// <summary>
            /// Takes 3, one more than ICICIMachine1 at 2, so the order of the members differs from
            /// their numeric order.
            /// </summary>
            HDFCSMSGetway,
            HdfcCcAvenue =10
        }
        public enum AgentComissionProcessingDay
        {
            Today,
            BiWeekly=20,
            Monthly=30
        }
        public enum EntryStatus
        {
            New,
            Entered
        }
        public enum FromAccount
        {
            IciciBankBalance=1,
            HdfcBankBalance=2
        }
        public enum Ledger
        {
            Unknown,
            Kooli = 10,
            Refund = 20,
            Comission = 30
        }
    }
    /// <summary>
    /// Carries a transaction request with its processing row, status, two display texts and the
    /// CcAvenue validation reply in one object.
    /// </summary>
    public class GetAllDetailsTuples
    {
        public TransactionProcessing processing { get; set; }
        public Shared.Models.Enum.PaymentStatus Status { get; set; }
        public TransactionRequest request { get; set; }
        public string statusText { get; set; }
        public string purchasetext { get; set; }
        public ValidateResponse CCAvenueResponse { get; set; }
    }
    #endregion
}
