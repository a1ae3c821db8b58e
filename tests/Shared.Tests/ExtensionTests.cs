/*
 * Exercises the shared extension methods: turning collections and objects into dictionaries and
 * JSON, sanitizing form values, and flattening exception chains, including what each gives for
 * null or missing input.
 */
using Newtonsoft.Json;
using Shared.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.Mvc;
using Xunit;

namespace Shared.Tests
{
    public class ExtensionTests
    {
        [Fact]
        public void NameValueCollectionJoinsRepeatedKeysAndANullOneIsEmpty()
        {
            var query = new NameValueCollection { { "card", "visa" }, { "card", "amex" }, { "amount", "1000" } };
            NameValueCollection none = null;

            // Repeated keys are joined with commas in the order they were added, so "card" gives
            // "visa,amex".
            Assert.Equal(new Dictionary<string, object> { { "card", "visa,amex" }, { "amount", "1000" } }, query.ToDictionary());
            // A null collection gives an empty dictionary and "{}" rather than throwing.
            Assert.Empty(none.ToDictionary());
            Assert.Equal("{}", none.ToJson());
        }

        [Fact]
        public void FormCollectionKeepsRawJsonAndSanitizesASingleField()
        {
            var form = new FormCollection { { "note", "Hi<script>alert(1)</script>" }, { "name", "<b onclick=\"steal()\">Asha</b>" } };

            // ToJSON keeps values raw. Only GetSanitizedValue strips them: it removes the script
            // element with its text and drops the onclick attribute but keeps the bold tag.
            Assert.Equal("Hi<script>alert(1)</script>", JsonConvert.DeserializeObject<Dictionary<string, string>>(form.ToJSON())["note"]);
            Assert.Equal("Hi", form.GetSanitizedValue("note"));
            Assert.Equal("<b>Asha</b>", form.GetSanitizedValue("name"));
            // A missing key, an empty key and a null string each give an empty string.
            Assert.Equal("", form.GetSanitizedValue("missing"));
            Assert.Equal("", form.GetSanitizedValue(""));
            Assert.Equal("", ((string)null).GetSanitizedValue());
        }

        [Fact]
        public void GetExceptionMessagesFollowsTheChain()
        {
            var error = new Exception("payment failed", new InvalidOperationException("gateway down", new TimeoutException("no answer")));

            // Messages run outermost first, and each inner one follows a CRLF and "InnerException:
            // ".
            Assert.Equal("payment failed\r\nInnerException: gateway down\r\nInnerException: no answer", error.GetExceptionMessages());
            Assert.Equal("", ((Exception)null).GetExceptionMessages());
        }

        [Fact]
        public void DictionariesKeepTheFirstKeyAndTheWantedPropertyType()
        {
            var pairs = new[] { Tuple.Create("a", 1), Tuple.Create("a", 2), Tuple.Create("b", 3) };
            var source = new { Name = "Asha", City = "Pune", Amount = 5m };

            // The second "a" pair is dropped rather than causing a throw, so the first value, 1,
            // stays.
            Assert.Equal(new Dictionary<string, int> { { "a", 1 }, { "b", 3 } }, pairs.ToDictionaryEx(p => p.Item1, p => p.Item2));
            // The typed overload keeps only string properties and drops the decimal, while the
            // untyped one keeps all three.
            Assert.Equal(new Dictionary<string, string> { { "Name", "Asha" }, { "City", "Pune" } }, source.ToDictionary<string>());
            Assert.Equal(3, source.ToDictionary().Count);
            Assert.Throws<ArgumentNullException>(() => ((object)null).ToDictionary());
        }
    }
}
