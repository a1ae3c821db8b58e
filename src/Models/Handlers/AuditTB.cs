using System;

namespace Shared.Models.Handlers
{
    /// <summary>
    /// One audited request, written by AuditTrial.
    /// </summary>
    public class AuditTB
    {
        public string UserID { get; set; }
        public string SessionID { get; set; }
        public string IPAddress { get; set; }
        public string PageAccessed { get; set; }
        public DateTime RequestedOn { get; set; }
        public string ControllerName { get; set; }
        public string ActionName { get; set; }
        /// <summary>
        /// Stored encrypted with the key "log".
        /// </summary>
        public string Headers { get; set; }
        /// <summary>
        /// Stored encrypted with the key "log".
        /// </summary>
        public string BodyData { get; set; }
        public int ThreatScore { get; set; }
    }
}
