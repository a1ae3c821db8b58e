/*
 * Works out how much of a transaction amount is passed on after charges. The agent's rate slabs
 * arrive as JSON text. The computed properties parse that text and pick the slab that matches this
 * transaction's card brand, card type and amount. From that slab they derive the agent percentage,
 * the agent's share and the transfer amount. When no slab applies, the flat Percentage is used
 * instead.
 */
using System;
using System.Collections.Generic;
using static Shared.Models.Enum;

namespace Shared.Models
{
    public class ApprovalTransaction: ModelBase
    {
        /// <summary>
        /// Kept in ModelBase's id map under the key TransactionRequestId, not TransactionId.
        /// </summary>
        public Guid TransactionId { get { return GetId("TransactionRequestId"); } set { SetId("TransactionRequestId", value); } }
        public decimal Percentage { get; set; }
        public decimal Amount { get; set; }
        public CardBrand CardBrand { get; set; }
        public CardType CardType { get; set; }
        public string AgentBaseRate { get; set; }
        /// <summary>
        /// Parses AgentBaseRate on every read, and empty text gives an empty list. Setting it
        /// rewrites AgentBaseRate as JSON.
        /// </summary>
        public List<AgentRateSlab> ListAgentBaseRate { get { if (string.IsNullOrEmpty(this.AgentBaseRate)) return new List<AgentRateSlab>(); return Newtonsoft.Json.JsonConvert.DeserializeObject<List<AgentRateSlab>>(this.AgentBaseRate); } set { this.AgentBaseRate = Newtonsoft.Json.JsonConvert.SerializeObject(value); } }
        /// <summary>
        /// Rules match on card brand and card type together with an amount inside the band, above
        /// FromAmount and below FromTo. The setter does nothing, so the slab is always worked out again.
        /// </summary>
        public AgentRateSlab CurentAgentSlab { get { return ListAgentBaseRate.Find(inner => inner.CardBrand == CardBrand && inner.CardType == CardType && inner.FromAmount < Amount && Amount < inner.FromTo); } set { } }
        /// <summary>
        /// Returns 0 when no slab matches. That makes AgentTransferAmount 0 and sends
        /// TransferAmount to the flat Percentage.
        /// </summary>
        public decimal AgentPercentage { get { if (ListAgentBaseRate == null || CurentAgentSlab == null || ListAgentBaseRate.Count == 0) return 0m; return CurentAgentSlab.AgentRateSlab; } set { } }
        /// <summary>
        /// Example: Amount 1000 with a slab rate of 1.5 gives 1000 * 0.015 = 15.
        /// </summary>
        public decimal AgentTransferAmount { get { return Amount * (AgentPercentage / 100); } set { } }
        /// <summary>
        /// Example: Amount 1000, Percentage 2 and no matching slab give 1000 - 20 = 980. With the
        /// 1.5 slab above it gives 1000 - 15 = 985, and Percentage is not used.
        /// </summary>
        public decimal TransferAmount { get { if (AgentTransferAmount > 0) return Amount - AgentTransferAmount; return Amount - (Amount * (Percentage / 100)); } set { } }
        /// <summary>
        /// Mirrors the getters' slab lookup and formulas for the instance passed by reference,
        /// assigning each result through the property setters.
        /// </summary>
        public void ApplyValues(ref ApprovalTransaction _this)
        {
            if(_this.CurentAgentSlab == null)
                _this.CurentAgentSlab = _this.ListAgentBaseRate.Find(inner => inner.CardBrand == CardBrand && inner.CardType == CardType && inner.FromAmount < Amount && Amount < inner.FromTo);
            if (_this.CurentAgentSlab != null)
            {
                _this.AgentPercentage = _this.ListAgentBaseRate == null || _this.ListAgentBaseRate.Count == 0 ? 0m : _this.CurentAgentSlab.AgentRateSlab;
                _this.AgentTransferAmount = _this.Amount * (_this.AgentPercentage / 100);
                _this.TransferAmount = _this.AgentTransferAmount > 0 ? _this.Amount - _this.AgentTransferAmount : _this.Amount - (_this.Amount * (_this.Percentage / 100));
            }
                
        }
    }
}
