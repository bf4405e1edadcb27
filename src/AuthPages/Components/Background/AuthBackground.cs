/*
 * Renders a full-viewport background layer for the auth pages: a style block that defines the .bg
 * class, then a fixed wrapper holding one element of that class.
 */
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.Background
{
    public class AuthBackground : ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<style>\n    .bg {\n        background: linear-gradient(-45deg, #D9DEE8, #D9DEE8, #D9DEE8, #D9DEE8);\n        background-size: 400% 400%;\n        animation: gradient 6s ease infinite;\n        height: 100vh;\n    }\n</style>\n\n");
            // Pinned to all four edges at z-index -1, the wrapper stays behind page content and
            // does not move when the page scrolls.
            __builder.AddMarkupContent(1, @"<div style=""position: fixed; top: 0; left: 0; bottom: 0; right: 0; z-index: -1""><div class=""bg""></div></div>");
        }
    }
}
