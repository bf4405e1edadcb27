/*
 * Renders an error dialog saying the email already exists, with a single Confirm button.
 * BuildRenderTree opens a MudDialog and supplies RenderContent and RenderActions as its content
 * and action fragments. The content stacks an error-coloured icon above the message text in a
 * centred column. Confirm closes the dialog through the cascaded dialog instance with a normal
 * result, and no cancel button is rendered.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog.AppointmentDialog;

public class ErrorDialog : ComponentBase
{
    private const string WarningIcon =
        "<path d=\"M4.47 21h15.06c1.54 0 2.5-1.67 1.73-3L13.73 4.99c-.77-1.33-2.69-1.33-3.46 0L2.74 18c-.77 1.33.19 3 1.73 3zM12 14c-.55 0-1-.45-1-1v-2c0-.55.45-1 1-1s1 .45 1 1v2c0 .55-.45 1-1 1zm1 4h-2v-2h2v2z\"/>";

    /// <summary>
    /// Set by the enclosing dialog when shown through the dialog service; the new() default only
    /// prevents null before the cascade arrives.
    /// </summary>
    [CascadingParameter] public MudDialogInstance MudDialog { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudDialog>(0);
        builder.AddComponentParameter(1, "Style", "border-radius: 15px !important; max-width: 400 !important;");
        builder.AddAttribute(2, "DialogContent", (RenderFragment)RenderContent);
        // Sequence 15 follows the numbers RenderContent uses, keeping each one unique across the
        // component.
        builder.AddAttribute(15, "DialogActions", (RenderFragment)RenderActions);
        builder.CloseComponent();
    }

    private void RenderContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "d-flex flex-column align-center");

        builder.OpenComponent<MudIcon>(5);
        builder.AddComponentParameter(6, "Icon", WarningIcon);
        builder.AddComponentParameter(7, "Size", Size.Large);
        builder.AddComponentParameter(8, "Color", Color.Error);
        builder.CloseComponent();

        // Literal whitespace between the icon and the text, kept as its own markup frame.
        builder.AddMarkupContent(9, "\n            ");

        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(12, "Color", Color.Error);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(text =>
            text.AddMarkupContent(14, "\n                The email already exists. Please verify your credentials or use a different email.\n            ")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(16);
        builder.AddComponentParameter(17, "Variant", Variant.Filled);
        builder.AddComponentParameter(18, "Class", "submit-btn");
        // This is the dialog's only button; it closes with a normal result that the caller
        // awaiting the dialog receives.
        builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Close()));
        builder.AddAttribute(20, "ChildContent", (RenderFragment)(text => text.AddContent(21, "Confirm")));
        builder.CloseComponent();
    }
}
