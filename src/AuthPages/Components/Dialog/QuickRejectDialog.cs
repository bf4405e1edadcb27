using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog
{
    /// <summary>
    /// Yes/Cancel dialog asking whether to reject the item named by title.
    /// </summary>
    public class QuickRejectDialog : ComponentBase
    {
        /// <summary>
        /// Has no default, unlike the other dialogs, so Submit and Cancel need the cascaded
        /// MudDialogInstance from MudBlazor's dialog host.
        /// </summary>
        [CascadingParameter] MudDialogInstance MudDialog { get; set; }
        [Parameter] public string title { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDialog>(0);
            builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudText>(2);
                content.AddAttribute(3, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(4, "Are you sure you want to reject this ");
                    text.AddContent(5, title);
                    text.AddContent(6, "?");
                }));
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
                // Returns Ok(true) on Yes; Cancel produces a cancelled result, so callers read
                // rejection from a non-cancelled result.
                actions.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Submit(true)));
                actions.AddAttribute(17, "Class", "mb-1");
                actions.AddAttribute(18, "ChildContent", (RenderFragment)(text => text.AddMarkupContent(19, "\n                Yes\n            ")));
                actions.CloseComponent();
            }));
            builder.CloseComponent();
        }

        void Submit(bool confirmed)
        {
            MudDialog.Close(DialogResult.Ok(confirmed));
        }

        void Cancel()
        {
            MudDialog.Cancel();
        }
    }
}
