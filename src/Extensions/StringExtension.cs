/*
 * Two string helpers. One strips unsafe HTML from a value with the AntiXss Sanitizer. The other
 * flattens an exception and its chain of inner exceptions into one text.
 */
using Microsoft.Security.Application;
using System;

namespace Shared.Extensions
{
    public static class StringExtension
    {
        public static string GetSanitizedValue(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return Sanitizer.GetSafeHtmlFragment(value);
        }


        public static string GetExceptionMessages(this Exception e, string msgs = "")
        {
            if (e == null)
            {
                return string.Empty;
            }

            // A non-empty msgs argument replaces only the outermost exception's message. Each
            // recursive call passes no argument, so every inner level uses its own Message.
            if (msgs == "")
            {
                msgs = e.Message;
            }

            if (e.InnerException != null)
            {
                // Worked example: an outer exception "A" whose inner exception is "B" gives
                // "A\r\nInnerException: B". Deeper inner exceptions are appended the same way at
                // each level.
                msgs += "\r\nInnerException: " + e.InnerException.GetExceptionMessages();
            }

            return msgs;
        }
    }
}
