/*
 * Asks the user to confirm rejecting the item named by title and collects a free-text reason. The
 * reason field is bound both ways through Value and ValueChanged, so each edit is stored before
 * Yes is pressed. Submit then closes the dialog with that text as its result data, while Cancel
 * ends it without data.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog
{
    /// <summary>
    /// Yes/Cancel dialog asking whether to reject the item named by title, and why.
    /// </summary>
    public class QuickRejectDialog : ComponentBase
    {
        [CascadingParameter] MudDialogInstance MudDialog { get; set; }
        [Parameter] public string title { get; set; } = string.Empty;
        /// <summary>
        /// Holds the text typed in the Reason field. It stays empty if the user presses Yes without
        /// typing, so callers can receive an empty string as the reason.
        /// </summary>
        private string reason = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDialog>(0);
            builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudText>(2);
                content.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(4, "Are you sure you want to reject this ");
                    // Because title is added with AddContent, it goes in as encoded text between
                    // the two fixed phrases; title "request" gives "Are you sure you want to
                    // reject this request?".
                    text.AddContent(5, title);
                    text.AddContent(6, "?");
                }));
                content.CloseComponent();

                // These frames live in the content fragment's own builder, so 20 to 26 only need
                // to come after 2 and 3 there. They don't clash with the outer builder's numbers.
                content.OpenComponent<MudTextField<string>>(20);
                content.AddAttribute(21, "Label", "Reason");
                content.AddAttribute(22, "Lines", 3);
                content.AddAttribute(23, "Variant", Variant.Outlined);
                content.AddAttribute(24, "Class", "mt-3");
                content.AddAttribute(25, "Value", reason);
                // Copies each change into reason, which is the value Submit reads; reason is then
                // fed back as Value on the next render.
                content.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<string>(this, value => reason = value));
                content.CloseComponent();
            }));
            builder.AddAttribute(7, "DialogActions", (RenderFragment)(actions =>
            {
                actions.OpenComponent<MudButton>(8);
                actions.AddAttribute(9, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                actions.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, "Cancel")));
                actions.CloseComponent();

                actions.AddMarkupContent(12, "\n            ");

                actions.OpenComponent<MudButton>(13);
                actions.AddAttribute(14, "Variant", Variant.Filled);
                actions.AddAttribute(15, "Color", Color.Error);
                // Returns Ok(reason) on Yes; Cancel produces a cancelled result, so callers read
                // rejection from a non-cancelled result.
                actions.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
                actions.AddAttribute(17, "Class", "mb-1");
                actions.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(19, "\n                Yes\n            ")));
                actions.CloseComponent();
            }));
            builder.CloseComponent();
        }

        void Submit()
        {
            MudDialog.Close(DialogResult.Ok(reason));
        }

        void Cancel()
        {
            MudDialog.Cancel();
        }
    }
}
