/*
 * Card records for a profile with a masked number, plus a list wrapper. The number is kept as one
 * string with eight asterisks in the middle. Two helper properties split it for display and join
 * the halves once both are posted. Rate slabs are stored as JSON text and parsed on each read.
 */
using System;
using System.Collections.Generic;
using static Shared.Models.Enum;
namespace Shared.Models
{
    public class CardDetails : ModelBase
    {
        public Guid ProfileId { get { return GetId(nameof(ProfileId)); } set { SetId(nameof(ProfileId), value); } }
        public string CustomerName { get; set; }
        public bool IsAgentReffered { get; set; }
        public string CardNumber { get; set; }
        /// <summary>
        /// Hold each posted half until both are present. The getters read CardNumber, not these.
        /// </summary>
        private string CNo1, CNo2;
        /// <summary>
        /// Get returns the text before the mask, so 1234********5678 gives 1234. Set keeps the part
        /// in CNo1 and rebuilds CardNumber only when both halves are non-empty, so whichever half
        /// is set second completes the number.
        /// </summary>
        public string CardNumber1 { get { if (!string.IsNullOrEmpty(CardNumber))return CardNumber.Split(new string[] { "********" }, StringSplitOptions.None)[0]; return ""; } set { CNo1 = value;if (!String.IsNullOrEmpty(CNo2) && !String.IsNullOrEmpty(value)) CardNumber = value + "********" + CNo2; } }
        /// <summary>
        /// Get returns the text after the mask, 5678 in the example above, or empty when CardNumber
        /// has no mask.
        /// </summary>
        public string CardNumber2 { get { string[] cardBreak = new string[] { };cardBreak = string.IsNullOrEmpty(CardNumber) ? cardBreak : CardNumber.Split(new string[] { "********" }, StringSplitOptions.None); if (cardBreak.Length > 1) return cardBreak[1]; return ""; } set { CNo2 = value; if (!String.IsNullOrEmpty(CNo1) && !String.IsNullOrEmpty(value)) CardNumber = CNo1 + "********" + value; } }
        public string CardPicturePath { get; set; }
        public string CardPicturePathBack { get; set; }
        public CardBrand CardBrand { get; set; }
        public CardType Type { get; set; }
        public int IsActivated { get; set; }
        public string RateSlab { get; set; }
        /// <summary>
        /// Returns null, not an empty list, when RateSlab is empty, so callers must check before
        /// iterating.
        /// </summary>
        public List<RateSlab> RateSlabDetails { get { if(!string.IsNullOrEmpty(RateSlab))return Newtonsoft.Json.JsonConvert.DeserializeObject<List<RateSlab>>(this.RateSlab); return null; } set { RateSlab = Newtonsoft.Json.JsonConvert.SerializeObject(value); } }
        public string AgentBaseRate { get; set; }
        public List<AgentRateSlab> AgentBaseRateDetails { get { if (!string.IsNullOrEmpty(AgentBaseRate)) return Newtonsoft.Json.JsonConvert.DeserializeObject<List<AgentRateSlab>>(this.AgentBaseRate); return null; } set { AgentBaseRate = Newtonsoft.Json.JsonConvert.SerializeObject(value); } }
    }
    public class ListCardDetails : ModelBase
    {
        public List<CardDetails> listCardDetails { get; set; }
    }
}
