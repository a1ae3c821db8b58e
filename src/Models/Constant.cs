/*
 * One shared key string, so every session read and write uses the same entry name.
 */
namespace Shared.Models
{
    public class Constant
    {
        public const string SessionKey = "UserInfo";
    }
}
