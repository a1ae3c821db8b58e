/*
 * Voucher entry with an amount, ledger, debit or credit flag and numeric status. FromAccount is a
 * plain int here rather than the FromAccount enum.
 */
using System;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class ReceiptPaymentVoucher : ModelBase
    {
        public decimal Amount { get; set; }
        public Ledger LedgerType { get; set; }
        public int FromAccount { get; set; }
        public bool DebitOrCredit { get; set; }
        public int Status { get; set; }
    }
}
