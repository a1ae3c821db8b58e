/*
 * Round-off refund history rows, a payout row that extends them with amounts, names and approval,
 * and a set of payouts for one user and agent.
 */
using System;
using System.Collections.Generic;

namespace Shared.Models
{
    public class RoundOffRefundHistory
    {
        public Guid TransactionId { get; set; }
        public decimal DayAmount { get; set; }
        public decimal MonthAmount { get; set; }
        /// <summary>
        /// Dates that are never set hold DateTime.MinValue.
        /// </summary>
        public DateTime DayRoundOffOn { get; set; }
        public DateTime MonthRoundOffOn { get; set; }
        public DateTime CreatedOn { get; set; }
        public Guid ProfileId { get; set; }
    }
    public class RndOffDetials
    {
        public List<RoundOffPayOut> Details { get; set; }
        public Guid UserId { get; set; }
        public Guid AgentId { get; set; }
    }
    public class RoundOffPayOut : RoundOffRefundHistory
    {
        public Guid Id { get; set; }
        /// <summary>
        /// Hides the inherited TransactionId, so the two are separate values. A value set through a
        /// RoundOffRefundHistory reference is not seen through a RoundOffPayOut reference.
        /// </summary>
        public new Guid TransactionId { get; set; }
        public decimal AmountToRefund { get; set; }
        public decimal TranscationAmount { get; set; }
        public decimal CustomerAmount { get; set; }
        public decimal BaseChargeAmount { get; set; }
        public decimal ComissionAmount { get; set; }
        public string CustomerName { get; set; }
        public string AgentName { get; set; }
        public DateTime ValidatedOn { get; set; }
        public Enum.ApprovalLevel IsApproved { get; set; }
        public DateTime PaidOn { get; set; }

    }
   
}
