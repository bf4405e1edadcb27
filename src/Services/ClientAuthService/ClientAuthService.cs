/*
 * Sends the client's account requests (sign-in, registration, refresh, sign-out, email
 * verification, password reset and profile edits) to the api/auth endpoints through one shared
 * HttpClient. Login and RefreshToken both pass their response to SetToken, which keeps the Token,
 * puts it in the client's default Bearer header and hands it to the auth state provider. Logout
 * clears those same three places. The verification, password and profile-update calls return the
 * integer read from the response body.
 */
using Microsoft.AspNetCore.Components.Authorization;
using RaldaTor.Client.Response;
using RaldaTor.Shared.DTOs.AuthDTO;
using System.Net.Http.Headers;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientAuthService
{
    /// <summary>
    /// Calls the auth endpoints. The access token is kept in memory and sent on every API call;
    /// the refresh token stays in the server's cookie, so RefreshToken signs the user in again
    /// after a reload. Results follow the callers: "success" for sign-in and sign-out, 1 for a
    /// sent or verified code.
    /// </summary>
    public class ClientAuthService : IClientAuthService
    {
        private readonly HttpClient _httpClient;
        private readonly ClientAuthStateProvider _authStateProvider;

        /// <summary>
        /// Starts as an empty Token rather than null, and Logout blanks its value instead of
        /// replacing the object.
        /// </summary>
        public Token Token { get; set; } = new Token();

        public ClientAuthService(HttpClient httpClient, AuthenticationStateProvider authStateProvider)
        {
            _httpClient = httpClient;
            // The cast throws if the registered provider is not a ClientAuthStateProvider, so this
            // service cannot be built without one.
            _authStateProvider = (ClientAuthStateProvider)authStateProvider;
        }

        public async Task<string> Login(string email, string password)
        {
            var response = await _httpClient.PostAsJsonAsync("api/auth/login", new { Email = email, Password = password });
            return await SetToken(response);
        }

        public async Task<string> Register(RegisterDTO registerDTO)
        {
            var response = await _httpClient.PostAsJsonAsync("api/auth/register", registerDTO);
            if (response.IsSuccessStatusCode)
                return "success";
            // On failure the server's body text is returned as-is, so callers must compare against
            // "success" and not test for an empty string.
            return await response.Content.ReadAsStringAsync();
        }

        public async Task<string> RefreshToken()
        {
            var response = await _httpClient.PostAsync("api/auth/refresh-token", null);
            return await SetToken(response);
        }

        public async Task<string> Logout()
        {
            var response = await _httpClient.PostAsync("api/auth/logout", null);
            // If the server refuses, the local token, header and auth state are left untouched and
            // the user stays signed in on this client.
            if (!response.IsSuccessStatusCode)
                return "failed";
            Token.value = string.Empty;
            _httpClient.DefaultRequestHeaders.Authorization = null;
            _authStateProvider.SetToken(null);
            return "success";
        }

        public async Task<int> SendVerification(EmailVerificationDTO emailVerificationDTO, string email)
        {
            var response = await _httpClient.PostAsJsonAsync($"api/auth/send-verification?email={Uri.EscapeDataString(email)}", emailVerificationDTO);
            return await response.Content.ReadFromJsonAsync<int>();
        }

        public async Task<int> VerifyCode(VerifyCodeDTO verifyCodeDTO)
        {
            var response = await _httpClient.PostAsJsonAsync("api/auth/verify-code", verifyCodeDTO);
            return await response.Content.ReadFromJsonAsync<int>();
        }

        public async Task<int> ForgotPass(ForgotPasswordDTO forgotPasswordDTO)
        {
            var response = await _httpClient.PostAsJsonAsync("api/auth/forgot-password", forgotPasswordDTO);
            return await response.Content.ReadFromJsonAsync<int>();
        }

        public async Task<EditProfileDTO> GetSingleUser()
        {
            var response = await _httpClient.GetAsync("api/auth/user");
            if (!response.IsSuccessStatusCode)
                return null;
            return await response.Content.ReadFromJsonAsync<EditProfileDTO>();
        }

        public async Task<int> UpdateUser(EditProfileDTO editProfileDTO)
        {
            var response = await _httpClient.PutAsJsonAsync("api/auth/user", editProfileDTO);
            return await response.Content.ReadFromJsonAsync<int>();
        }

        /// <summary>
        /// Keeps the token of a successful sign-in or refresh and tells the app who is signed in.
        /// Any other answer returns the server's message.
        /// </summary>
        private async Task<string> SetToken(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
                return await response.Content.ReadAsStringAsync();
            // A JSON body of null yields an empty Token, which is still stored and sent.
            Token = await response.Content.ReadFromJsonAsync<Token>() ?? new Token();
            // The header is set on the shared HttpClient, so every later request through it
            // carries the token until Logout removes it.
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", Token.value);
            _authStateProvider.SetToken(Token.value);
            return "success";
        }
    }
}
