/*
 * Stores, reads and removes typed values in Redis. Each call borrows a pooled client from
 * RedisProvider and returns it on dispose, so RedisProvider.InitializeRedis must run first.
 */
using System;

namespace Shared.Helper
{
    public class RedisConnectorHelper : IRedisHelper
    {
        public RedisConnectorHelper() { }
        public void Set<T>(string key, T value, int ExpiryInMinutes = 5)
        {
            // Expiry is in whole minutes, so the default of 5 keeps a value for five minutes and
            // 30 would keep it for half an hour.
            var timeSpan = new TimeSpan(0, ExpiryInMinutes, 0);
            using (var redisClient = RedisProvider.GetClient())
            {
                redisClient.Set<T>(key, value, timeSpan);
            }
        }
        public T Get<T>(string key)
        {
            using (var redisClient = RedisProvider.GetClient())
            {
                return redisClient.Get<T>(key);
            }
        }
        public void Remove(string key)
        {
            using (var redisClient = RedisProvider.GetClient())
            {
                redisClient.Remove(key);
            }
        }

    }
}
