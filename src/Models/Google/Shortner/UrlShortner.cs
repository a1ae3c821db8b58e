/*
 * Request and response shapes for shortening a URL: destination in, shortUrl out.
 */
namespace Shared.Models.Google.Shortner
{
    public class UrlShortner
    {
        public string destination { get; set; }
    }

    public class UrlShortnerResponse
    {
        public string shortUrl { get; set; }
    }
}
