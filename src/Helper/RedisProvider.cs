/*
 * Holds the process-wide Redis client pool built from the RedisServer setting; InitializeRedis
 * must run once at startup, before any GetClient call, because Pool is null until then.
 */
using ServiceStack.Redis;
using System.Collections.Generic;

namespace Shared.Helper
{
    public static class RedisProvider
    {
        internal static IRedisClientsManager Pool { get; set; }
        internal static IRedisClient GetClient()
        {
            return Pool.GetClient();
        }
        public static void InitializeRedis()
        {
            // The same single host is passed as both the read-write and the read-only list, so all
            // reads and writes go to one server.
            var hosts = new List<string> { Environments.RedisServer };
            var config = new RedisClientManagerConfig
            {
                MaxReadPoolSize = 5000,
                MaxWritePoolSize = 5000,
                AutoStart = true
            };
            Pool = new PooledRedisClientManager(hosts, hosts, config)
            {
                ConnectTimeout = 60,
                PoolTimeout = 60
            };
        }
    }
}
