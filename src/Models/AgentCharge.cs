/*
 * Carries an amount and a percentage on top of ModelBase's ids and response status.
 */
namespace Shared.Models
{    
    public class AgentCharge : ModelBase
    {
        public decimal Amount { get; set; }
        public decimal Percentage { get; set; }
    }
}
