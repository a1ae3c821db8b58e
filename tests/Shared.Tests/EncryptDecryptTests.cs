/*
 * Encrypts a tracking record under the "log" key with EncryptString, reads it back with Decrypt,
 * and checks that the cipher text hides the plain values while the round trip keeps every field.
 */
using Newtonsoft.Json;
using Shared.Helper;
using Shared.Models.Handlers;
using Xunit;

namespace Shared.Tests
{
    public class EncryptDecryptTests
    {
        [Fact]
        public void EncryptStringThenDecryptGivesTheObjectBack()
        {
            var crypto = new EncryptDecrypt();
            var tracking = new UserTracking { TrackerId = "t-1", UserIp = "10.1.2.3", AttackCount = 4, LastUpdatedOn = 637000000000 };

            var cipherText = crypto.EncryptString("log", tracking);
            var back = crypto.Decrypt<UserTracking>("log", cipherText);

            Assert.DoesNotContain("t-1", cipherText);
            Assert.NotEqual(JsonConvert.SerializeObject(tracking, Formatting.Indented), cipherText);
            // Comparing the two serialized forms checks every public property at once.
            Assert.Equal(JsonConvert.SerializeObject(tracking), JsonConvert.SerializeObject(back));
        }
    }
}
