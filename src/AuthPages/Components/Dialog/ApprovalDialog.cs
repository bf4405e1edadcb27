/*
 * Renders a MudBlazor confirmation dialog that shows ContentText and two buttons, and reports the
 * user's choice through the dialog instance. Cancel ends the dialog with a cancelled result. The
 * confirm button takes its look from Color, CSS and ButtonText and closes the dialog with
 * Ok(true), so a caller awaiting the result sees either a cancellation or data true.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog
{
    public class ApprovalDialog : ComponentBase
    {
        /// <summary>
        /// An instance cascaded by an ancestor replaces this default when the dialog is shown, and
        /// Submit and Cancel act on whichever instance is held here.
        /// </summary>
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Inject] IDialogService dialog { get; set; } = default!;
        [Parameter] public Color Color { get; set; }
        [Parameter] public string ContentText { get; set; } = string.Empty;
        [Parameter] public string ButtonText { get; set; } = string.Empty;
        [Parameter] public string CSS { get; set; } = string.Empty;
        [Parameter] public EventCallback Close { get; set; }

        /// <summary>
        /// Sequence numbers are fixed literals so that Blazor's diff can match frames across
        /// renders. Each nested fragment builds its own frame list.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudDialog>(0);
            builder.AddAttribute(1, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudText>(2);
                content.AddAttribute(3, "Typo", Typo.subtitle1);
                content.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, ContentText)));
                content.CloseComponent();
            }));
            builder.AddAttribute(6, "DialogActions", (RenderFragment)(actions =>
            {
                actions.OpenComponent<MudButton>(7);
                actions.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
                actions.AddAttribute(9, "ChildContent", (RenderFragment)(text => text.AddContent(10, "Cancel")));
                actions.CloseComponent();

                actions.AddMarkupContent(11, "\n        ");

                actions.OpenComponent<MudButton>(12);
                actions.AddAttribute(13, "Color", Color);
                actions.AddAttribute(14, "Variant", Variant.Filled);
                actions.AddAttribute(15, "Class", CSS);
                actions.AddAttribute(16, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Submit(true)));
                actions.AddAttribute(17, "ChildContent", (RenderFragment)(text => text.AddContent(18, ButtonText)));
                actions.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The only call passes true, so the result data is always the boolean true; declining
        /// comes through Cancel instead.
        /// </summary>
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
