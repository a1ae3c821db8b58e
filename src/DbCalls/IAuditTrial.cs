/*
 * The contract AuditTrial implements for storing one audit record built from an AuditTB.
 */
using Shared.Models.Handlers;

namespace Shared.DbCalls
{
    public interface IAuditTrial
    {
        void InsertAuditTrail(AuditTB auditReq);
    }
}
