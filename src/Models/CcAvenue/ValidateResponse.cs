namespace Shared.Models.CcAvenue
{
    /// <summary>
    /// Gateway validation result carried along with a transaction.
    /// </summary>
    public class ValidateResponse
    {
    }
}
