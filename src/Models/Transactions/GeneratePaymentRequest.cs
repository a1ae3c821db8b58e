/*
 * Models for generating and paying agent commissions. GeneratePaymentRequest gathers an approval
 * level, a date from kt_datepicker_1 and the AgentComission rows. PayApprovedRequest inherits a
 * bank details list from ListBankDetails and adds the date as text and the rows to pay.
 * AgentComission is one commission row: agent, transaction period, amount, ledger, processing bank
 * and time, and approval status. It also carries agent contact fields and a checkbox flag for the
 * view.
 */
using System;
using System.Collections.Generic;

namespace Shared.Models.Transactions
{
    public class GeneratePaymentRequest
    {
        public GeneratePaymentRequest()
        {
            AgentRecords = new List<AgentComission>();
        }


        /// <summary>
        /// ApprovalLevel and Status share the ApprovalLevel enum type but are separate values.
        /// </summary>
        public Enum.ApprovalLevel ApprovalLevel { get; set; }

        /// <summary>
        /// Here kt_datepicker_1 binds as a DateTime, while PayApprovedRequest keeps a field of the
        /// same name as a string.
        /// </summary>
        public DateTime kt_datepicker_1 { get; set; }

        public List<AgentComission> AgentRecords { get; set; }

        public Guid Id { get; set; }

        public Enum.ApprovalLevel Status { get; set; }

        public Guid BankId { get; set; }

        public Enum.Ledger LedgerType { get; set; }
    }

    public class AgentComission
    {
        public Guid Id { get; set; }

        public Guid AgentId { get; set; }

        public DateTime TransactionsFrom { get; set; }

        public DateTime TransactionsTo { get; set; }

        public decimal ComissionAmount { get; set; }

        public Enum.Ledger LedgerType { get; set; }

        public string ProcessedBank { get; set; }

        public DateTime ProcessedOn { get; set; }

        public Enum.ApprovalLevel Status { get; set; }


        //For View
        public string firstName { get; set; }

        public string lastname { get; set; }

        public string MobileNumber { get; set; }

        public string WhatsappNumber { get; set; }

        public bool UsedActivated { get; set; }

        public Guid ProfileId { get; set; }

        public string FullName { get; set; }

        public bool IsChecked { get; set; }


    }

    public class PayApprovedRequest : ListBankDetails
    {
        /// <summary>
        /// Sets the inherited listBankDetails and ToPayDetails to empty lists, so both can be
        /// filled or enumerated straight after construction.
        /// </summary>
        public PayApprovedRequest()
        {
            this.listBankDetails = new List<BankDetails>();
            this.ToPayDetails = new List<AgentComission>();
        }

        public string kt_datepicker_1 { get; set; }

        public List<AgentComission> ToPayDetails { get; set; }
    }

}
