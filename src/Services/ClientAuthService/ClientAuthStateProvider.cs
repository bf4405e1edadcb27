/*
 * Turns an access token into the current user. SetToken swaps the stored principal and notifies
 * Blazor's auth components, and ReadClaims decodes the token's middle segment as base64url JSON.
 */
using Microsoft.AspNetCore.Components.Authorization;
using System.Security.Claims;
using System.Text;
using System.Text.Json;

namespace RaldaTor.Services.ClientAuthService
{
    /// <summary>
    /// Builds the signed-in user from the claims in the access token that ClientAuthService holds.
    /// </summary>
    public class ClientAuthStateProvider : AuthenticationStateProvider
    {
        private ClaimsPrincipal user = new(new ClaimsIdentity());

        public override Task<AuthenticationState> GetAuthenticationStateAsync()
            => Task.FromResult(new AuthenticationState(user));

        public void SetToken(string? token)
        {
            // The authentication type jwt makes IsAuthenticated true, and a null or empty token
            // gives an anonymous user. Name and role checks look for the ClaimTypes URIs, so a
            // payload key counts as a name or role only if it is spelled that way.
            user = new ClaimsPrincipal(string.IsNullOrEmpty(token)
                ? new ClaimsIdentity()
                : new ClaimsIdentity(ReadClaims(token), "jwt", ClaimTypes.Name, ClaimTypes.Role));
            NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
        }

        private static IEnumerable<Claim> ReadClaims(string token)
        {
            var payload = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
            // Pads the segment to a multiple of four: a 22-character segment gets two '=', and a
            // 24-character one gets none.
            payload = payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '=');
            using var json = JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            var claims = new List<Claim>();
            foreach (var property in json.RootElement.EnumerateObject())
            {
                // An array becomes one claim per element, all under the same type.
                if (property.Value.ValueKind == JsonValueKind.Array)
                    claims.AddRange(property.Value.EnumerateArray().Select(value => new Claim(property.Name, value.ToString())));
                else
                    claims.Add(new Claim(property.Name, property.Value.ToString()));
            }
            return claims;
        }
    }
}
