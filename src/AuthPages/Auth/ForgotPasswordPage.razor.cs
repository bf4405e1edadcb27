/*
 * Runs a three-step password reset: email the user a code, check that code, then submit a new
 * password. Each step's visibility is held in a class string that switches between "show-" and
 * "hide-" values. SendVerificationCode, or IHaveCode when the user already has a code, opens the
 * code step, and a successful VerifyCode opens the password step. Email and code are shared by all
 * three steps and are copied into each step's DTO just before its AuthService call. Rejected input
 * puts an error class on the field for 500 ms, then clears it.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.Layout;
using RaldaTor.Services.ClientAuthService;
using RaldaTor.Shared.DTOs.AuthDTO;
namespace RaldaTor.AuthPages.Auth
{
    [Layout(typeof(AuthMainLayout))]
    [Route("/forgot-password")]


    public partial class ForgotPasswordPage : ComponentBase
    {
        /// <summary>
        /// Supplies the three server calls, one per step: SendVerification, VerifyCode and
        /// ForgotPass.
        /// </summary>
        [Inject]
        private IClientAuthService AuthService { get; set; }

        [Inject]
        private ISnackbar snackbar { get; set; }
        /// <summary>
        /// Bound to the email input and reused by all three steps, so it must still be filled when
        /// the later steps run.
        /// </summary>
        public string Email { get; set; } = string.Empty;
        public string code { get; set; } = string.Empty;

        /// <summary>
        /// Per-field error classes. Each one is set only briefly during a 500 ms flash and is empty
        /// otherwise.
        /// </summary>
        public string EmailFieldClass = string.Empty;
        public string CodeFieldClass = string.Empty;
        public string NewPassClass = string.Empty;
        public string ConfirmPassClass = string.Empty;

        /// <summary>
        /// Request objects that are refilled from Email and code on every submit, so only the
        /// latest input is sent.
        /// </summary>
        public ForgotPasswordDTO forgotPass { get; set; } = new ForgotPasswordDTO();
        public VerifyCodeDTO VerificationCode { get; set; } = new VerifyCodeDTO();
        public  EmailVerificationDTO emailVerificationDTO { get; set; } = new EmailVerificationDTO();
        /// <summary>
        /// Step visibility classes. OnInitialized shows only the send step.
        /// </summary>
        public string SendCodeClass = string.Empty;
        public string VerifyCodeClass = string.Empty;
        public string ForgotPassClass = string.Empty;

        /// <summary>
        /// Set to true once a code has been sent, and set back to false by ShowSendCode.
        /// </summary>
        public bool isVerified { get; set; }
        /// <summary>
        /// True while a server call is in flight, during any of the three steps.
        /// </summary>
        public bool isVerifying { get; set; }
        /// <summary>
        /// True during the 30-second countdown that follows a successful send.
        /// </summary>
        public bool isRetrying { get; set; }
        protected override void OnInitialized()
        {
            if (!string.IsNullOrEmpty(Email))
            {
                EmailFieldClass = string.Empty;
            }

            SendCodeClass = "show-send-code";
            VerifyCodeClass = "hide-verify-code";
            ForgotPassClass = "hide-forgot-pass";
        }

        /// <summary>
        /// An empty Email flashes the email field without calling the server. Otherwise a result of
        /// 1 counts as success, and any other value flashes the email field.
        /// </summary>
        private async Task SendVerificationCode()
        {
            if (!string.IsNullOrEmpty(Email))
            {
                isVerifying = true;

                // isVerifying is not reset if this call throws.
                var result = await AuthService.SendVerification(emailVerificationDTO, Email);

                isVerifying = false;
                if (result != 1)
                {
                    EmailFieldClass = "invalid";
                    // Blazor re-renders an async handler when it first awaits and again when it
                    // finishes, so the "invalid" class is visible for about this delay.
                    await Task.Delay(500);
                    EmailFieldClass = string.Empty;
                }
                else if(result == 1)
                {
                    // Success hides the send step and opens the code step.
                    isRetrying = true;
                    isVerified = true;
                    SendCodeClass = "hide-send-code";

                    ShowVerifyCode();

                    // Worked numbers: Value starts at 30 and each pass decrements it before
                    // waiting one second, so the user sees 29, 28 … 0 over about 30 seconds.
                    Value = 30;

                    while (Value > 0)
                    {
                        Value--;

                        // An explicit render is needed on each pass because the handler's
                        // automatic renders happen only at its first await and at its end.
                        StateHasChanged();
                        await Task.Delay(1000);
                    }
                 
                    // isRetrying is cleared only after the whole countdown ends, even if the user
                    // has already moved on to another step.
                    isRetrying = false;                   
                }
            }
            else
            {
                EmailFieldClass = "invalid";

                await Task.Delay(500);

                EmailFieldClass = string.Empty;
            }
        }

        /// <summary>
        /// Goes back to the send step. ForgotPassClass is left as it is.
        /// </summary>
        private void ShowSendCode()
        {
            isVerified = false;
            SendCodeClass = "show-send-code";
            VerifyCodeClass = "hide-verify-code";          
        }

        /// <summary>
        /// Copies Email and code into the request first. An empty code is flashed as invalid
        /// without calling the server. A result of 1 closes the code step and opens the password
        /// step, and any other result flashes the code field.
        /// </summary>
        private async Task VerifyCode()
        {
            VerificationCode.Email = Email;
            VerificationCode.Code = code;
            if (!string.IsNullOrEmpty(VerificationCode.Code))
            {
                isVerifying = true;

                var result = await AuthService.VerifyCode(VerificationCode);

                isVerifying = false;

                if (string.IsNullOrEmpty(VerificationCode.Code) || result == 1)
                {
                    VerifyCodeClass = "hide-verify-code";

                    ShowForgotPass();
                }
                else if (result != 1)
                {
                    CodeFieldClass = "invalid-code";

                    await Task.Delay(500);

                    CodeFieldClass = string.Empty;
                }

            }
            else
            {
                CodeFieldClass = "invalid-code";

                await Task.Delay(500);

                CodeFieldClass = string.Empty;
            }
        }
        /// <summary>
        /// Also hides the password step, so reopening the code step never leaves both visible.
        /// </summary>
        private void ShowVerifyCode()
        {
            VerifyCodeClass = "show-verify-code";
            ForgotPassClass = "hide-forgot-pass";
        }
        /// <summary>
        /// Skips sending and goes straight to the code step. It does not touch isVerified or
        /// ForgotPassClass.
        /// </summary>
        private void IHaveCode()
        {
            SendCodeClass = "hide-send-code";
            VerifyCodeClass = "show-verify-code";
        }

        /// <summary>
        /// Submits only when NewPassword is non-empty and equals ConfirmPassword. A missing
        /// password flashes the new-password field, and a mismatch flashes the confirm field.
        /// </summary>
        private async Task ForgotPass()
        {

            // Email and code come from the earlier steps, so a reset uses the same address and
            // code that were verified.
            forgotPass.Email = Email;
            forgotPass.Code = code;
            if (!string.IsNullOrEmpty(forgotPass.NewPassword))
            {
                if (forgotPass.ConfirmPassword == forgotPass.NewPassword)
                {
                    isVerifying = true;

                    // The call's result is not checked here, and no message is shown afterwards.
                    await AuthService.ForgotPass(forgotPass);

                    isVerifying = false;
                }
                else
                {
                    ConfirmPassClass = "invalid-confirm-pass";

                    await Task.Delay(500);

                    ConfirmPassClass = string.Empty;
                }

            }
            else
            {
                NewPassClass = "invalid-new-pass";

                await Task.Delay(500);

                NewPassClass = string.Empty;
            }

        }

        /// <summary>
        /// Reveals the password step. It is called only from VerifyCode after a success.
        /// </summary>
        private void ShowForgotPass()
        {
            ForgotPassClass = "show-forgot-pass";
        }

        /// <summary>
        /// Seconds left in the resend countdown, from 30 down to 0.
        /// </summary>
        public int Value;


        /// <summary>
        /// SVG path markup for the new-password visibility icon. This starting value is the one the
        /// hidden state restores.
        /// </summary>
        private string NewPassIcon = @"<path d=""M0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0z"" fill=""none""/><path d=""M12 6.5c2.76 0 5 2.24 5 5 0 .51-.1 1-.24 1.46l3.06 3.06c1.39-1.23 2.49-2.77 3.18-4.53C21.27 7.11 17 4 12 4c-1.27 0-2.49.2-3.64.57l2.17 2.17c.47-.14.96-.24 1.47-.24zM2.71 3.16c-.39.39-.39 1.02 0 1.41l1.97 1.97C3.06 7.83 1.77 9.53 1 11.5 2.73 15.89 7 19 12 19c1.52 0 2.97-.3 4.31-.82l2.72 2.72c.39.39 1.02.39 1.41 0 .39-.39.39-1.02 0-1.41L4.13 3.16c-.39-.39-1.03-.39-1.42 0zM12 16.5c-2.76 0-5-2.24-5-5 0-.77.18-1.5.49-2.14l1.57 1.57c-.03.18-.06.37-.06.57 0 1.66 1.34 3 3 3 .2 0 .38-.03.57-.07L14.14 16c-.65.32-1.37.5-2.14.5zm2.97-5.33c-.15-1.4-1.25-2.49-2.64-2.64l2.64 2.64z""/>";

        /// <summary>
        /// Type of the new-password input, starting as Password and switched to Text while the
        /// password is shown.
        /// </summary>
        private InputType NewPassType = InputType.Password;

        private string ConfirmPassIcon = @"<path d=""M0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0z"" fill=""none""/><path d=""M12 6.5c2.76 0 5 2.24 5 5 0 .51-.1 1-.24 1.46l3.06 3.06c1.39-1.23 2.49-2.77 3.18-4.53C21.27 7.11 17 4 12 4c-1.27 0-2.49.2-3.64.57l2.17 2.17c.47-.14.96-.24 1.47-.24zM2.71 3.16c-.39.39-.39 1.02 0 1.41l1.97 1.97C3.06 7.83 1.77 9.53 1 11.5 2.73 15.89 7 19 12 19c1.52 0 2.97-.3 4.31-.82l2.72 2.72c.39.39 1.02.39 1.41 0 .39-.39.39-1.02 0-1.41L4.13 3.16c-.39-.39-1.03-.39-1.42 0zM12 16.5c-2.76 0-5-2.24-5-5 0-.77.18-1.5.49-2.14l1.57 1.57c-.03.18-.06.37-.06.57 0 1.66 1.34 3 3 3 .2 0 .38-.03.57-.07L14.14 16c-.65.32-1.37.5-2.14.5zm2.97-5.33c-.15-1.4-1.25-2.49-2.64-2.64l2.64 2.64z""/>";
        private InputType ConfirmPassType = InputType.Password;
        /// <summary>
        /// Visibility flags for the two password inputs, flipped by the toggle methods below.
        /// </summary>
        bool isNewPassShown = false;
        bool isConfirmPassShown = false;
        /// <summary>
        /// Flips the flag, then sets the icon and input type together so the two always match it:
        /// Text with the shown icon, or Password with the original icon.
        /// </summary>
        private void ToggleNewPass()
        {
            isNewPassShown = !isNewPassShown;

            if (isNewPassShown)
            {
                NewPassIcon = @"<path d=""M0 0h24v24H0V0z"" fill=""none""/><path d=""M12 4C7 4 2.73 7.11 1 11.5 2.73 15.89 7 19 12 19s9.27-3.11 11-7.5C21.27 7.11 17 4 12 4zm0 12.5c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z""/>";
                NewPassType = InputType.Text;
            }
            else
            {
                // After the Replace, this string equals the starting value of NewPassIcon.
                NewPassIcon = @"<path d=""M0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0z"" fill=""none""/><path d=""M12 6.5c2.76 0 5 2.24 5 5 0 .51-.1 1-.24 1.46l3.06 3.06c1.39-1.23 2.49-2.77 3.18-4.53C21.27 7.11 17 4 12 4c-1.27 0-2.49.2-3.64.57l2.17 2.17c.47-.14.96-.24 1.47-.24zM2.71 3.16c-.39.39-.39 1.02 0 1.41l1.97 1.97C3.06 7.83 1.77 9.530 1 11.5 2.73 15.89 7 19 12 19c1.52 0 2.97-.3 4.31-.82l2.72 2.72c.39.39 1.02.39 1.41 0 .39-.39.39-1.02 0-1.41L4.13 3.16c-.39-.39-1.03-.39-1.42 0zM12 16.5c-2.76 0-5-2.24-5-5 0-.77.18-1.5.49-2.14l1.57 1.57c-.03.18-.06.37-.06.57 0 1.66 1.34 3 3 3 .2 0 .38-.03.57-.07L14.14 16c-.65.32-1.37.5-2.14.5zm2.97-5.33c-.15-1.4-1.25-2.49-2.64-2.64l2.64 2.64z""/>".Replace("9.530", "9.53");
                NewPassType = InputType.Password;
            }
        }
        /// <summary>
        /// Does the same as ToggleNewPass, but for the confirm-password input, which has its own
        /// flag.
        /// </summary>
        private void ToggleConfirmPass()
        {
            isConfirmPassShown = !isConfirmPassShown;

            if (isConfirmPassShown)
            {
                ConfirmPassIcon = @"<path d=""M0 0h24v24H0V0z"" fill=""none""/><path d=""M12 4C7 4 2.73 7.11 1 11.5 2.73 15.89 7 19 12 19s9.27-3.11 11-7.5C21.27 7.11 17 4 12 4zm0 12.5c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z""/>";
                ConfirmPassType = InputType.Text;
            }
            else
            {
                ConfirmPassIcon = @"<path d=""M0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0zm0 0h24v24H0V0z"" fill=""none""/><path d=""M12 6.5c2.76 0 5 2.24 5 5 0 .51-.1 1-.24 1.46l3.06 3.06c1.39-1.23 2.49-2.77 3.18-4.53C21.27 7.11 17 4 12 4c-1.27 0-2.49.2-3.64.57l2.17 2.17c.47-.14.96-.24 1.47-.24zM2.71 3.16c-.39.39-.39 1.02 0 1.41l1.97 1.97C3.06 7.83 1.77 9.53 1 11.5 2.73 15.89 7 19 12 19c1.52 0 2.97-.3 4.31-.82l2.72 2.72c.39.39 1.02.39 1.41 0 .39-.39.39-1.02 0-1.41L4.13 3.16c-.39-.39-1.03-.39-1.42 0zM12 16.5c-2.76 0-5-2.24-5-5 0-.77.18-1.5.49-2.14l1.57 1.57c-.03.18-.06.37-.06.57 0 1.66 1.34 3 3 3 .2 0 .38-.03.57-.07L14.14 16c-.65.32-1.37.5-2.14.5zm2.97-5.33c-.15-1.4-1.25-2.49-2.64-2.64l2.64 2.64z""/>";
                ConfirmPassType = InputType.Password;
            }
        }


    }
}
