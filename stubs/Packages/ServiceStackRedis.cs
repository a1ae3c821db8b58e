// Stands in for the package ServiceStack.Redis, which no registry here serves: the pooled client manager and
// the client calls the library makes, handed on to StackExchange.Redis with values kept as JSON.
using Newtonsoft.Json;
using StackExchange.Redis;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServiceStack.Redis
{
    public interface IRedisClientsManager
    {
        IRedisClient GetClient();
    }

    public interface IRedisClient : IDisposable
    {
        bool Set<T>(string key, T value, TimeSpan expiresIn);
        T Get<T>(string key);
        bool Remove(string key);
    }

    public class RedisClientManagerConfig
    {
        public int MaxReadPoolSize { get; set; }
        public int MaxWritePoolSize { get; set; }
        public bool AutoStart { get; set; }
    }

    /// <summary>
    /// One StackExchange.Redis multiplexer, opened on first use, serves every client; it pools its own
    /// connection, so the pool sizes have nothing left to bound.
    /// </summary>
    public class PooledRedisClientManager : IRedisClientsManager
    {
        private readonly Lazy<ConnectionMultiplexer> multiplexer;

        public PooledRedisClientManager(IEnumerable<string> readWriteHosts, IEnumerable<string> readOnlyHosts, RedisClientManagerConfig config)
        {
            var options = new ConfigurationOptions();
            foreach (var host in readWriteHosts.Concat(readOnlyHosts).Distinct())
                options.EndPoints.Add(host);
            multiplexer = new Lazy<ConnectionMultiplexer>(() =>
            {
                if (ConnectTimeout.HasValue) options.ConnectTimeout = ConnectTimeout.Value * 1000;
                if (PoolTimeout.HasValue) options.SyncTimeout = PoolTimeout.Value * 1000;
                return ConnectionMultiplexer.Connect(options);
            });
        }

        /// <summary>Seconds.</summary>
        public int? ConnectTimeout { get; set; }
        /// <summary>Seconds.</summary>
        public int? PoolTimeout { get; set; }

        public IRedisClient GetClient() => new RedisClient(multiplexer.Value.GetDatabase());

        private class RedisClient : IRedisClient
        {
            private readonly IDatabase database;

            public RedisClient(IDatabase database)
            {
                this.database = database;
            }

            public bool Set<T>(string key, T value, TimeSpan expiresIn) => database.StringSet(key, JsonConvert.SerializeObject(value), expiresIn);

            public T Get<T>(string key)
            {
                var value = database.StringGet(key);
                return value.IsNull ? default(T) : JsonConvert.DeserializeObject<T>(value);
            }

            public bool Remove(string key) => database.KeyDelete(key);

            public void Dispose() { }
        }
    }
}
