/*
 * Renders a centred row of two filled icon buttons, each inside an arrowed MudTooltip, and reports
 * their clicks to the parent through the Edit and Remove callbacks. The style block is emitted as
 * raw markup on every render and supplies the icon-edit and icon-remove classes the buttons use.
 * Its !important rules let those colours win over the MudBlazor Success and Error colours also
 * passed in. The component keeps no state of its own.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class AddRemoveProduct : ComponentBase
    {
        /// <summary>
        /// Emitted verbatim as a style element ahead of the buttons, so each instance of the
        /// component adds its own copy to the page.
        /// </summary>
        private const string Styles = "<style>\n    .icon-edit {\n        color: #FBFFFD !important;\n        background: #00A850 !important;\n        border-radius: 7px !important;\n    }\n\n    .icon-remove {\n        color: #FFF8F8 !important;\n        background: #FF6F6F !important;\n        border-radius: 7px !important;\n    }\n</style>\n\n";
        /// <summary>
        /// SVG path markup given to MudIconButton as its Icon string, not an icon name or URL.
        /// </summary>
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
        private const string RemoveIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13H5v-2h14v2z\"/>";

        /// <summary>
        /// An unbound callback is a default EventCallback, so clicking its button with no handler
        /// set does nothing.
        /// </summary>
        [Parameter] public EventCallback Edit { get; set; }
        [Parameter] public EventCallback Remove { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "d-flex justify-content-center mt-2");

            builder.OpenComponent<MudTooltip>(3);
            builder.AddComponentParameter(4, "Text", "Edit");
            builder.AddComponentParameter(5, "Arrow", true);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(edit =>
            {
                edit.OpenComponent<MudIconButton>(7);
                edit.AddComponentParameter(8, "Icon", EditIcon);
                edit.AddComponentParameter(9, "Class", "mr-2 icon-edit");
                edit.AddComponentParameter(10, "Variant", Variant.Filled);
                edit.AddComponentParameter(11, "Color", Color.Success);
                edit.AddComponentParameter(12, "Size", Size.Medium);
                edit.AddComponentParameter(13, "DropShadow", false);
                // The MouseEventArgs are dropped, so the parent only receives a parameterless
                // signal; passing this as the receiver lets this component handle the event, and
                // the inner InvokeAsync then runs the parent's handler.
                edit.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Edit.InvokeAsync()));
                edit.CloseComponent();
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(15, "\n\n     ");

            builder.OpenComponent<MudTooltip>(16);
            builder.AddComponentParameter(17, "Text", "Remove");
            builder.AddComponentParameter(18, "Arrow", true);
            builder.AddAttribute(19, "ChildContent", (RenderFragment)(remove =>
            {
                remove.OpenComponent<MudIconButton>(20);
                remove.AddComponentParameter(21, "Icon", RemoveIcon);
                remove.AddComponentParameter(22, "Class", "icon-remove");
                remove.AddComponentParameter(23, "Variant", Variant.Filled);
                remove.AddComponentParameter(24, "Color", Color.Error);
                remove.AddComponentParameter(25, "Size", Size.Medium);
                remove.AddComponentParameter(26, "DropShadow", false);
                remove.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Remove.InvokeAsync()));
                remove.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
