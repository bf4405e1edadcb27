/*
 * Renders a static SVG wave in dark blue on a 1440 by 320 view box. The path closes along the top
 * edge, so the fill covers the area above the curve. It is used as a decorative divider below the
 * services section.
 */
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RaldaTor.Pages.Components.Waves
{
    public class ServicesBottomWave : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The responsive-svg class is the only hook for sizing the wave from outside.
            __builder.AddMarkupContent(0, "<svg class=\"responsive-svg\" xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 1440 320\"><path fill=\"#002760\" fill-opacity=\"1\" d=\"M0,128L60,122.7C120,117,240,107,360,122.7C480,\n              139,600,181,720,208C840,235,960,245,1080,\n              234.7C1200,224,1320,192,1380,176L1440,160L1440,\n              0L1380,0C1320,0,1200,0,1080,0C960,0,840,0,720,\n              0C600,0,480,0,360,0C240,0,120,0,60,0L0,0Z\"></path></svg>");
        }
    }
}
