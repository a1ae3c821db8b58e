/*
 * Bundles one profile with its proof, card, bank and transaction-request wrappers, each created in
 * the constructor so none is null on a fresh instance. The card and bank wrappers do not create
 * their inner lists.
 */
namespace Shared.Models
{
    public class AllDetailsByProfileId : ModelBase
    {
        public AllDetailsByProfileId():base()
        {
            Profile = new UserProfile();
            ProofDetails = new ListUserProofDetails();
            CardDetails = new ListCardDetails();
            BankDetails = new ListBankDetails();
            TranxReqDetails = new ListTransactionRequest();
        }
        public UserProfile Profile { get; set; }
        public ListUserProofDetails ProofDetails { get; set; }
        public ListCardDetails CardDetails { get; set; }
        public ListBankDetails BankDetails { get; set; }
        public ListTransactionRequest TranxReqDetails { get; set; }
    }
}
