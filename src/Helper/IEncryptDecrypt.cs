/*
 * The contract for keyed encryption of any object to a string, and for keyed decryption into a
 * typed value.
 */
namespace Shared.Helper
{
    public interface IEncryptDecrypt
    {
        T Decrypt<T>(string key, string cipherText);
        string EncryptString(string key, object input);
    }
}
