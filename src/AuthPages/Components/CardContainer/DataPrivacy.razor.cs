/*
 * Tracks two checkboxes, notice and consent, and clears both on initialisation. Each change stores
 * the new value and then reports to the parent whether both are now checked.
 */
using Microsoft.AspNetCore.Components;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public partial class DataPrivacy
    {
        [Parameter] public EventCallback<bool> CheckDataPrivacy { get; set; }
        public bool Notice { get; set; }
        public bool Consent { get; set; }
        protected override async Task OnInitializedAsync()
        {
            Notice = false;
            Consent = false;
        }

        private void CheckNotice(bool noticeVal)
        {
            Notice = noticeVal;
            CheckPrivacy();
        }

        private void CheckConsent(bool consentVal)
        {
            Consent = consentVal;
            CheckPrivacy();
        }

        private void CheckPrivacy()
        {
            // The parent receives true only when both boxes are checked; unchecking either one
            // sends false.
            var userResponse = Notice == true && Consent == true;
            this.CheckDataPrivacy.InvokeAsync(userResponse);
        }
    }
}
