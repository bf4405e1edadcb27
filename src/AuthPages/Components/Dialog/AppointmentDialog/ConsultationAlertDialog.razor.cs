/*
 * Renders a modal warning that the free consultation has already been used and offers Cancel and
 * Confirm buttons. BuildRenderTree opens a MudDialog and passes RenderContent and RenderActions as
 * its content and action fragments. MudDialog runs those fragments when it renders. Both buttons
 * end the dialog through the cascaded dialog instance: Cancel reports a canceled result and
 * Confirm a normal close, so the code awaiting the dialog can tell which button was pressed.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Dialog.AppointmentDialog;

public class ConsultationAlertDialog : ComponentBase
{
    /// <summary>
    /// SVG path markup handed straight to MudIcon as its Icon value; ErrorDialog keeps its own copy
    /// of the same markup.
    /// </summary>
    private const string WarningIcon =
        "<path d=\"M4.47 21h15.06c1.54 0 2.5-1.67 1.73-3L13.73 4.99c-.77-1.33-2.69-1.33-3.46 0L2.74 18c-.77 1.33.19 3 1.73 3zM12 14c-.55 0-1-.45-1-1v-2c0-.55.45-1 1-1s1 .45 1 1v2c0 .55-.45 1-1 1zm1 4h-2v-2h2v2z\"/>";

    /// <summary>
    /// Supplied by the enclosing dialog when this component is shown through the dialog service;
    /// the new() default only keeps the property non-null before that happens.
    /// </summary>
    [CascadingParameter] public MudDialogInstance MudDialog { get; set; } = new();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudBlazor.MudDialog>(0);
        builder.AddComponentParameter(1, "Style", "border-radius: 15px !important; max-width: 500px;");
        builder.AddAttribute(2, "DialogContent", (RenderFragment)RenderContent);
        // Numbering continues past the 3 to 14 used inside RenderContent, so every sequence number
        // in this component stays unique.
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
        builder.AddComponentParameter(8, "Color", Color.Warning);
        builder.CloseComponent();

        builder.AddMarkupContent(9, "\n            ");

        builder.OpenComponent<MudText>(10);
        builder.AddComponentParameter(11, "Typo", Typo.subtitle1);
        builder.AddComponentParameter(12, "Color", Color.Warning);
        builder.AddAttribute(13, "ChildContent", (RenderFragment)(text =>
            text.AddMarkupContent(14, "\n                You have already used your FREE consultation. You can avail our PAID service for further consultations.\n            ")));
        builder.CloseComponent();

        builder.CloseElement();
    }

    private void RenderActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(16);
        builder.AddComponentParameter(17, "Variant", Variant.Text);
        // Cancel hands the awaiting caller a canceled result, which sets it apart from the Close
        // on Confirm below.
        builder.AddComponentParameter(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Cancel()));
        builder.AddAttribute(19, "ChildContent", (RenderFragment)(text => text.AddContent(20, "Cancel")));
        builder.CloseComponent();

        // This whitespace sits between the two buttons, just as whitespace between elements would
        // in markup.
        builder.AddMarkupContent(21, "\n        ");

        builder.OpenComponent<MudButton>(22);
        builder.AddComponentParameter(23, "Variant", Variant.Filled);
        builder.AddComponentParameter(24, "Class", "submit-btn");
        builder.AddComponentParameter(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MudDialog.Close()));
        builder.AddAttribute(26, "ChildContent", (RenderFragment)(text => text.AddContent(27, "Confirm")));
        builder.CloseComponent();
    }
}
