/*
 * Writes one audit record per call, and only when Environments.IsLive is true; in any other
 * environment the call does nothing. Fields of the AuditTB become stored-procedure parameters.
 * Headers and BodyData are encrypted through the injected IEncryptDecrypt before they are stored.
 * The write goes to the database named by the "AuditTrial" connection string, not the one named in
 * the base constructor.
 */
using Dapper;
using log4net;
using Shared.Helper;
using Shared.Models.Handlers;
using System.Globalization;

namespace Shared.DbCalls
{
    public class AuditTrial : BaseRepository, IAuditTrial
    {
        private readonly IEncryptDecrypt encryptDecrypt;
        public AuditTrial(IEncryptDecrypt _encryptDecrypt) : base("")
        {
            this.encryptDecrypt = _encryptDecrypt;
        }

        public void InsertAuditTrail(AuditTB auditReq)
        {
            if (Environments.IsLive)
            {
                var p = new DynamicParameters();

                p.Add("@UserID", auditReq.UserID);
                p.Add("@SessionID", auditReq.SessionID);
                p.Add("@IPAddress", auditReq.IPAddress); p.Add("@PageAccessed", auditReq.PageAccessed);
                // The invariant culture gives the format's date separator and AM/PM designator, so the
                // text reads the same on any server.
                p.Add("@RequestedOn", auditReq.RequestedOn.ToString("MM/dd/yyyy hh:mm:ss.fff tt", CultureInfo.InvariantCulture));
                p.Add("@ControllerName", auditReq.ControllerName); p.Add("@ActionName", auditReq.ActionName);
                p.Add("@Headers", encryptDecrypt.EncryptString("log", auditReq.Headers));
                p.Add("@BodyData", encryptDecrypt.EncryptString("log", auditReq.BodyData));
                p.Add("@ThreatScore", auditReq.ThreatScore);
                // With no type argument this binds to the internal void overload, which uses the
                // AuditTrial connection string. That overload logs a database error and does not
                // rethrow it, so a failed audit insert does not reach the caller.
                ExecuteWithSingleOuput("InsertPGAuditTrial", p);
            }
        }
    }
}
