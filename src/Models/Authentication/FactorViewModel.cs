/*
 * View model carrying a single Purpose string and no behavior.
 */
namespace Shared.Models.Authentication
{
    public class FactorViewModel
    {
        public string Purpose { get; set; }
    }
}
