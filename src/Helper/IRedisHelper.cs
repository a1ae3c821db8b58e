/*
 * The contract for a keyed cache: typed Set with an expiry in minutes (five by default), typed
 * Get, and Remove.
 */
namespace Shared.Helper
{
  public interface IRedisHelper
  {
    void Set<T> (string key, T value, int ExpiryInMinutes = 5);
    T Get<T> (string key);

    void Remove(string key);
  }
}
