/*
 * Renders a static dark-blue SVG wave on a 1440 by 320 view box. The path closes along the bottom
 * edge, so the fill covers the area beneath the curve, leading into the services section above it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RaldaTor.Pages.Components.Waves
{
    public class ServicesWave : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Same fill colour and view box as ServicesBottomWave, so the two ends of the section
            // match.
            __builder.AddMarkupContent(0, "<svg class=\"responsive-svg\" xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 1440 320\"><path fill=\"#002760\" fill-opacity=\"1\" d=\"M0,160L60,165.3C120,171,240,\n              181,360,170.7C480,160,600,128,\n              720,101.3C840,75,960,53,1080,\n              53.3C1200,53,1320,75,1380,85.3L1440,\n              96L1440,320L1380,320C1320,320,\n              1200,320,1080,320C960,320,840,\n              320,720,320C600,320,480,320,360,\n              320C240,320,120,320,60,320L0,320Z\"></path></svg>");
        }
    }
}
