/*
 * Renders a fixed confirmation dialog for a completed payment. A style block comes first, then a
 * MudDialog whose body shows an illustration and a notice that an admin must still approve the
 * transaction. Its single OK button closes the dialog. Apart from the cascaded dialog instance,
 * nothing is read from parameters or state, so every render produces the same tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog.PaymentDialog
{
    public class SuccessfulPaymentDialog : ComponentBase
    {
        /// <summary>
        /// The dialog service cascades the real instance here, and the initializer only keeps the
        /// property non-null until a cascade supplies one.
        /// </summary>
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The style block is a sibling of MudDialog, not part of it. Its media rule swaps the
            // fixed 500px width for full width on screens 500px wide or less.
            builder.AddMarkupContent(0, "<style>\n    .success-dialog {\n        border-radius: 15px;\n        margin: 30px;\n        width: 500px;\n    }\n\n    @media screen and (max-width: 500px)\n    {\n        .success-dialog{\n            width: 100%;\n        }\n    }\n</style>\n\n");

            // Sequence numbers stay literal constants so the diff can match frames between
            // renders. The fragments below restart at 0 because the component receiving each
            // fragment renders it.
            builder.OpenComponent<MudDialog>(1);
            builder.AddComponentParameter(2, "Class", "success-dialog");
            // DialogContent and DialogActions are RenderFragment parameters, so they are passed
            // with AddAttribute and a cast rather than as plain values.
            builder.AddAttribute(3, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenElement(0, "div");
                content.AddAttribute(1, "class", "px-0 px-sm-4");

                content.OpenElement(2, "div");
                content.AddAttribute(3, "style", "padding: 20px 50px;");
                content.OpenComponent<MudImage>(4);
                content.AddComponentParameter(5, "Src", "./images/payment/successful-payment.png");
                content.AddComponentParameter(6, "Alt", "Successful payment illustration");
                content.AddComponentParameter(7, "ObjectFit", ObjectFit.Contain);
                content.AddComponentParameter(8, "ObjectPosition", ObjectPosition.Center);
                content.AddComponentParameter(9, "Style", "width: 100%; padding: 20px;");
                content.CloseComponent();
                content.CloseElement();

                content.AddMarkupContent(10, "\n            ");

                content.OpenComponent<MudText>(11);
                content.AddComponentParameter(12, "Style", "\n                font-size: 15px !important;\n                font-weight: 500 !important;\n                letter-spacing: .2px !important;\n                text-transform: none !important;\n                color: #536B89 !important;");
                content.AddAttribute(13, "ChildContent", (RenderFragment)(text =>
                    text.AddContent(0, "Your payment has been successfully processed. Please allow time for the admin to review and approve your transaction.")));
                content.CloseComponent();

                content.CloseElement();
            }));
            builder.AddAttribute(4, "DialogActions", (RenderFragment)(actions =>
            {
                actions.OpenElement(0, "div");
                actions.AddAttribute(1, "class", "mb-5 pr-3 mt-n1 mr-4");
                actions.OpenElement(2, "div");
                actions.AddAttribute(3, "class", "pt-2 mt-n1");

                actions.OpenComponent<MudButton>(4);
                actions.AddComponentParameter(5, "Variant", Variant.Filled);
                actions.AddComponentParameter(6, "Class", "btn-submit submit-btn");
                actions.AddComponentParameter(7, "DropShadow", false);
                actions.AddComponentParameter(8, "Color", Color.Primary);
                actions.AddComponentParameter(9, "Size", Size.Medium);
                // Close(), unlike Cancel(), ends the dialog with a non-cancelled result for
                // whoever awaits it.
                actions.AddComponentParameter(10, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Close()));
                actions.AddAttribute(11, "ChildContent", (RenderFragment)(label => label.AddContent(0, "OK")));
                actions.CloseComponent();

                actions.CloseElement();
                actions.CloseElement();
            }));
            // Every caller opens this dialog while the payment dialog is still closing; a default
            // focus would then be aimed at an element already gone ("Unable to focus an invalid element").
            builder.AddComponentParameter(5, "DefaultFocus", DefaultFocus.None);
            builder.CloseComponent();
        }
    }
}
