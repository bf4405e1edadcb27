/*
 * Renders a MudBlazor dialog telling the user that a service was availed and that staff will phone
 * them. BuildRenderTree builds the render tree by hand. It emits a style block, then a MudDialog
 * whose DialogContent fragment shows a heading, a divider, a phone image and a message. Its
 * DialogActions fragment holds a single Ok button, which navigates to the service-table route.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RaldaTor.Services.ClientRaldaTor;

namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog
{
    public class PhoneCallDialog : ComponentBase
    {
        [Parameter]
        public int Response { get; set; }

        [Inject]
        private IDialogService dialog { get; set; } = default!;

        [Inject]
        private NavigationManager navigationManager { get; set; } = default!;

        /// <summary>
        /// Supplied by MudBlazor when the dialog is shown through a dialog provider; the new()
        /// initializer only remains if nothing cascades a value.
        /// </summary>
        [CascadingParameter]
        private MudDialogInstance? MudDialog { get; set; } = new();

        [Inject]
        private IClientCompanyProfileService companyProfileService { get; set; } = default!;

        [Parameter]
        public string Service { get; set; } = string.Empty;

        /// <summary>
        /// Sequence numbers are literal constants that rise in source order so Blazor's diffing can
        /// match frames between renders; renumbering or reusing one changes how updates are
        /// matched.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Emitted at sequence 0, before the dialog, so these page-wide CSS rules render
            // together with the dialog.
            builder.AddMarkupContent(0, "<style>\n    .btn-submit:hover {\n        background-color: #060817 !important;\n    }\n\n    .mud-input.mud-input-outlined {\n        background: white !important;\n        border-radius: 5px !important;\n    }\n\n    .mud-input.mud-input-outlined.mud-input-adorned-end {\n        background: white !important;\n        border-radius: 5px !important;\n    }\n\n    @media screen and (max-width: 350px)\n    {\n        .phone-dialog {\n            width: 100%;\n        }\n    }\n</style>\n\n");

            builder.OpenComponent<MudBlazor.MudDialog>(1);
            builder.AddComponentParameter(2, "Class", "phone-dialog");
            builder.AddComponentParameter(3, "Style", "border-radius: 15px; width: 350px; margin: 0 20px;");
            // Each RenderFragment lambda receives its own builder, yet its sequence numbers
            // continue on from the outer ones and stay unique across the whole method.
            builder.AddAttribute(4, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenElement(5, "div");

                content.OpenElement(6, "div");
                content.AddMarkupContent(7, "<p style=\"color: #101642; font-weight: 600;\">Service successfully availed!</p>\n                ");
                content.OpenComponent<MudDivider>(8);
                content.CloseComponent();
                content.CloseElement();

                content.AddMarkupContent(9, "\n            ");

                content.OpenElement(10, "div");
                content.AddAttribute(11, "class", "d-flex align-center justify-center");
                content.OpenComponent<MudImage>(12);
                content.AddComponentParameter(13, "Src", "./images/phone-call.png");
                // The cast makes the boxed value an int? to match the Height parameter's type.
                content.AddComponentParameter(14, "Height", (int?)300);
                content.AddComponentParameter(15, "Alt", "Phone call svg");
                content.CloseComponent();
                content.CloseElement();

                content.AddMarkupContent(16, "\n            ");
                content.AddMarkupContent(17, "<p style=\"color: #101642; font-weight: 200 !important\">Thank you for availing our service. Our staff will call you shortly to assist you further. Please stay on the line and wait for their call.</p>");

                content.CloseElement();
            }));
            builder.AddAttribute(18, "DialogActions", (RenderFragment)(actions =>
            {
                actions.OpenElement(19, "div");
                actions.AddAttribute(20, "class", "my-2 px-5");

                actions.OpenComponent<MudButton>(21);
                actions.AddComponentParameter(22, "OnClick",
                    EventCallback.Factory.Create<MouseEventArgs>(this, () => navigationManager.NavigateTo("service-table", false, false)));
                actions.AddComponentParameter(23, "Variant", Variant.Filled);
                actions.AddComponentParameter(24, "Class", "submit-btn");
                // The label is passed as ChildContent, so the button renders the text Ok inside
                // itself.
                actions.AddAttribute(25, "ChildContent", (RenderFragment)(label => label.AddContent(26, "Ok")));
                actions.CloseComponent();

                actions.CloseElement();
            }));
            // Closes the MudDialog opened at sequence 1; every Open call must be matched by a
            // Close or the frame tree is unbalanced.
            builder.CloseComponent();
        }
    }
}
