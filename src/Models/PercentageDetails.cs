/*
 * A percentage request record and the rate slab types: a charge for an amount band, and an agent
 * slab that also names the card brand and type it applies to.
 */
using System;

namespace Shared.Models
{
    public class PercentageDetails : ModelBase
    {
        public decimal Amount { get; set; }
        public DateTime RequestedOn { get; set; }
        public int Status { get; set; }
        public string IpAddress { get; set; }
        public decimal Percentage { get; set; }
    }
    public class RateSlab
    {
        public decimal FromAmount { get; set; }
        public decimal FromTo { get; set; }
        public decimal Charges { get; set; }
        public decimal AgentRateSlab { get; set; } = 0;
    }
    public class AgentRateSlab : RateSlab
    {
        public string CardBrandType
        {
            // The card type comes first, so CardType Normal with CardBrand Amex gives Normal_Amex.
            get { return string.Format("{0}_{1}", CardType.ToString(), CardBrand); }
        }
        public Enum.CardBrand CardBrand { get; set; }
        public Enum.CardType CardType { get; set; }
    }
}
