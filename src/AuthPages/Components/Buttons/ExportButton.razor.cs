/*
 * Renders a fixed EXPORT button with its own style block and SVG start icon. It takes no
 * parameters and binds no OnClick, so clicks run no .NET code here. The export-excel id gives
 * other code a fixed handle on the rendered element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class ExportButton : ComponentBase
    {
        /// <summary>
        /// Emitted as a style element on each render. Hover swaps the background and text colours,
        /// and at widths up to 600px the button stretches to full width.
        /// </summary>
        private const string Styles = "<style>\n    .export-btn {\n        font-family: 'Poppins' !important;\n        background: #E8FFEF !important;\n        color: #3FE56E !important;\n        font-weight: 400 !important;\n        font-size: 13px !important;\n        border-radius: 10px;\n        padding-top: 10px;\n        padding-bottom: 10px;\n        transition: .3s ease;\n        letter-spacing: .3px!important;\n    }\n\n    .export-btn:hover {\n        background: #3FE56E !important;\n        color: #E8FFEF !important;\n    }\n\n\n    @media only screen and (max-width: 600px)\n    {\n        .export-btn{\n            width: 100%;\n        }\n    }\n</style>\n\n";
        private const string ExportIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96zM14 13v4h-4v-4H7l5-5 5 5h-3z\"/>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "pt-2 mt-5 mb-0 ml-3");
            builder.OpenComponent<MudButton>(3);
            builder.AddComponentParameter(4, "id", "export-excel");
            builder.AddComponentParameter(5, "Class", "export-btn");
            builder.AddComponentParameter(6, "StartIcon", ExportIcon);
            builder.AddComponentParameter(7, "ButtonType", ButtonType.Button);
            builder.AddComponentParameter(8, "Variant", Variant.Filled);
            builder.AddComponentParameter(9, "Color", Color.Info);
            builder.AddComponentParameter(10, "Size", Size.Medium);
            builder.AddComponentParameter(11, "DropShadow", false);
            // This is markup content, so the surrounding whitespace collapses when the HTML is
            // rendered and the visible label is just EXPORT.
            builder.AddAttribute(12, "ChildContent", (RenderFragment)(content => content.AddMarkupContent(13, "\n        EXPORT\n    ")));
            builder.CloseComponent();
            builder.CloseElement();
        }
    }
}
