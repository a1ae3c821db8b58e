/*
 * Holds a transaction's amount, percentage and card kind, with the agent rate slabs kept as a
 * ready list rather than JSON text.
 */
using System;
using System.Collections.Generic;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class GetPaidTransaction : ModelBase
    {
        /// <summary>
        /// Stored under the id-map key TransactionRequestId.
        /// </summary>
        public Guid TransactionId { get { return GetId("TransactionRequestId"); } set { SetId("TransactionRequestId", value); } }
        public decimal Percentage { get; set; }
        public decimal Amount { get; set; }
        public CardBrand CardBrand { get; set; }
        public CardType CardType { get; set; }
        public List<AgentRateSlab> AgentBaseRate { get; set; }
    }
}
