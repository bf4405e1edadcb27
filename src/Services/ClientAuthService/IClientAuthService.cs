/*
 * Client-side auth operations the pages call. Login, Register and RefreshToken answer "success" or
 * the server's message, Logout answers "success" or "failed", and the int-returning calls pass on
 * the server's code.
 */
using RaldaTor.Client.Response;
using RaldaTor.Shared.DTOs.AuthDTO;

namespace RaldaTor.Services.ClientAuthService
{
    public interface IClientAuthService
    {
        /// <summary>
        /// The access token of the signed-in user; empty when nobody is signed in.
        /// </summary>
        Token Token { get; set; }
        Task<string> Login(string email, string password);
        Task<string> Register(RegisterDTO registerDTO);
        Task<string> RefreshToken();
        Task<string> Logout();
        Task<int> SendVerification(EmailVerificationDTO emailVerificationDTO, string email);
        Task<int> VerifyCode(VerifyCodeDTO verifyCodeDTO);
        Task<int> ForgotPass(ForgotPasswordDTO forgotPasswordDTO);
        /// <summary>
        /// Returns null when the server does not answer with success.
        /// </summary>
        Task<EditProfileDTO> GetSingleUser();
        Task<int> UpdateUser(EditProfileDTO editProfileDTO);
    }
}
