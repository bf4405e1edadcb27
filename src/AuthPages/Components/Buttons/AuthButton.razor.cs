/*
 * Renders a large filled submit button whose label, inline style and classes come from the parent,
 * and passes its clicks to the parent's OnClick callback. When isLoading is true, the button is
 * disabled and shows only an indeterminate spinner, with no text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class AuthButton : ComponentBase
    {
        [Parameter] public EventCallback OnClick { get; set; }
        [Parameter] public bool isLoading { get; set; }
        [Parameter] public string button_name { get; set; } = string.Empty;
        [Parameter] public string css { get; set; } = string.Empty;
        [Parameter] public string className { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "Class", className);
            // With the submit type, a click inside a form also submits that form, in addition to
            // invoking OnClick.
            builder.AddComponentParameter(2, "ButtonType", ButtonType.Submit);
            // Disabling the button while loading stops a second submit or click while the parent's
            // work is still running; the parent decides when loading ends.
            builder.AddComponentParameter(3, "Disabled", isLoading);
            builder.AddComponentParameter(4, "Variant", Variant.Filled);
            builder.AddComponentParameter(5, "Size", Size.Large);
            builder.AddComponentParameter(6, "Style", css);
            builder.AddComponentParameter(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            builder.AddComponentParameter(8, "DropShadow", false);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)RenderContent);
            builder.CloseComponent();
        }

        private void RenderContent(RenderTreeBuilder builder)
        {
            if (!isLoading)
            {
                builder.OpenComponent<MudText>(10);
                // The inline colour carries !important so the label stays white over the filled
                // button colour.
                builder.AddComponentParameter(11, "Style", "letter-spacing: .5px; font-family: 'Poppins'; color: white!important;");
                builder.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, button_name)));
                builder.CloseComponent();
                return;
            }

            // Unlike the cart button, the loading branch shows no text beside the spinner.
            builder.OpenComponent<MudProgressCircular>(14);
            builder.AddComponentParameter(15, "Color", Color.Primary);
            builder.AddComponentParameter(16, "Size", Size.Small);
            builder.AddComponentParameter(17, "Indeterminate", true);
            builder.CloseComponent();
        }
    }
}
