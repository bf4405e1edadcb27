/*
 * Renders one fixed, full-viewport image layer from /images/bg/white-bg.jpg, styled by an inline
 * style block under the class name MudImage.
 */
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.Background
{
    public class ZALRIVOBackground : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // z-index -2 puts this layer below any layer at -1, such as the AuthBackground
            // wrapper, when both render on one page; opacity 0.8 lets the page background show
            // through.
            __builder.AddMarkupContent(0, "<style>\n    .MudImage {\n        background-image: url('/images/bg/white-bg.jpg');\n        background-size: cover;\n        background-position: center;\n        background-repeat: no-repeat;\n        position: fixed;\n        top: 0;\n        left: 0;\n        right: 0;\n        bottom: 0;\n        z-index: -2;\n        opacity: 0.8;\n        scale: 1.5;\n    }\n</style>\n\n");
            __builder.AddMarkupContent(1, "<div class=\"MudImage\"></div>");

        }
    }
}
