// Stands in for the AntiXSS library (namespace Microsoft.Security.Application), which no registry here serves:
// the one call the library makes, handed on to HtmlSanitizer.
using Ganss.Xss;

namespace Microsoft.Security.Application
{
    public static class Sanitizer
    {
        private static readonly HtmlSanitizer htmlSanitizer = new HtmlSanitizer();

        /// <summary>
        /// The input with every unsafe element and attribute taken out.
        /// </summary>
        public static string GetSafeHtmlFragment(string input) => htmlSanitizer.Sanitize(input);
    }
}
