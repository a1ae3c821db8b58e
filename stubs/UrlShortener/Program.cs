// Stands in for the link shortener API (https://api.rebrandly.com), which can't be reached here. POST /v1/links
// with an apikey header and the JSON body {"destination": ...} makes a short code for the destination, keeps
// the pair, and answers {"shortUrl": ...}; a GET of the short link redirects (302) to its destination.
// Usage: UrlShortener --urls http://127.0.0.1:5080
using System.Collections.Concurrent;
using System.Security.Cryptography;

var app = WebApplication.Create(args);
var links = new ConcurrentDictionary<string, string>();

app.MapPost("/v1/links", (HttpRequest request, Link link) =>
{
    if (string.IsNullOrEmpty(request.Headers["apikey"])) return Results.Unauthorized();
    if (string.IsNullOrEmpty(link.destination)) return Results.BadRequest();
    string code;
    do code = RandomNumberGenerator.GetString("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 7);
    while (!links.TryAdd(code, link.destination));
    return Results.Json(new { shortUrl = $"{request.Scheme}://{request.Host}/{code}" });
});

app.MapGet("/{code}", (string code) => links.TryGetValue(code, out var destination) ? Results.Redirect(destination) : Results.NotFound());

app.Run();

record Link(string? destination);
