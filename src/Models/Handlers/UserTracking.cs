/*
 * Record of one tracked visitor, keyed by tracker id, IP and session, with a running AttackCount
 * and a long LastUpdatedOn stamp.
 */
namespace Shared.Models.Handlers
{
    public class UserTracking
    {
        public string TrackerId { get; set; }
        public string UserIp { get; set; }
        public string SessionId { get; set; }

        public int AttackCount { get; set; }
        public long LastUpdatedOn { get; set; }
    }
}
