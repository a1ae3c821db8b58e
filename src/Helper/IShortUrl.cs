/*
 * The contract for building short links from a user profile id and a transaction id, given either
 * as Guids or as strings, using a settable hostname.
 */
using System;
using Shared.Models.Google.Shortner;

namespace Shared.Helper
{
    public interface IShortUrl
    {
        string hostname { get; set; }
        UrlShortnerResponse GenerateShortLink(Guid userProfileId,Guid transationId);
        UrlShortnerResponse GenerateShortLink(string userProfileId, string transationId);
    }
}
