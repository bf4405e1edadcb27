/*
 * Renders a small filled MudButton whose label, inline style, CSS classes and start icon all come
 * from the parent, and forwards its clicks to the parent's OnClick callback. While the parent sets
 * isLoading, the button is disabled and its label is replaced by a spinner and the fixed text
 * PROCESSING. Further clicks cannot reach OnClick until the parent clears the flag.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class AddtoCartButton : ComponentBase
    {
        /// <summary>
        /// Shared by the normal label and the PROCESSING text so both states keep the same text
        /// size and spacing.
        /// </summary>
        private const string TextStyle = "font-size: 14px; letter-spacing: .5px;";

        [Parameter] public EventCallback OnClick { get; set; }
        /// <summary>
        /// Owned by the parent; nothing here sets it, so the parent must clear it or the button
        /// stays disabled.
        /// </summary>
        [Parameter] public bool isLoading { get; set; }
        [Parameter] public string button_name { get; set; } = string.Empty;
        [Parameter] public string css { get; set; } = string.Empty;
        [Parameter] public string className { get; set; } = string.Empty;
        [Parameter] public string icon { get; set; } = string.Empty;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudButton>(0);
            builder.AddComponentParameter(1, "Class", className);
            // ButtonType.Button keeps a click from submitting an enclosing form, so only OnClick
            // runs.
            builder.AddComponentParameter(2, "ButtonType", ButtonType.Button);
            builder.AddComponentParameter(3, "Variant", Variant.Filled);
            builder.AddComponentParameter(4, "Size", Size.Small);
            builder.AddComponentParameter(5, "StartIcon", icon);
            builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnClick.InvokeAsync()));
            builder.AddComponentParameter(7, "Style", css);
            builder.AddComponentParameter(8, "Disabled", isLoading);
            builder.AddComponentParameter(9, "DropShadow", false);
            builder.AddAttribute(10, "ChildContent", (RenderFragment)RenderContent);
            builder.CloseComponent();
        }

        private void RenderContent(RenderTreeBuilder builder)
        {
            // Picks the child content from isLoading on each render: false gives the button_name
            // text, and true gives a spinner followed by PROCESSING.
            if (!isLoading)
            {
                builder.OpenComponent<MudText>(11);
                builder.AddComponentParameter(12, "style", TextStyle);
                builder.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, button_name)));
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudProgressCircular>(15);
            builder.AddComponentParameter(16, "Color", Color.Primary);
            builder.AddComponentParameter(17, "Size", Size.Small);
            builder.AddComponentParameter(18, "Indeterminate", true);
            builder.AddComponentParameter(19, "Class", "mr-2");
            builder.CloseComponent();
            builder.AddMarkupContent(20, "\n        ");
            builder.OpenComponent<MudText>(21);
            builder.AddComponentParameter(22, "style", TextStyle);
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(text => text.AddContent(24, "PROCESSING")));
            builder.CloseComponent();
        }
    }
}
