/*
 * Renders a static navy SVG wave on a 1440 by 320 view box. The path closes along the bottom edge,
 * so the fill lies under the curve as the webinar section's upper border.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RaldaTor.Pages.Components.Waves
{
    public class WebinarWave : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Shares its fill colour with WebinarBottomWave so the section edges match.
            __builder.AddMarkupContent(0, "<svg class=\"responsive-svg\" xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 1440 320\"><path fill=\"#101642\" fill-opacity=\"1\" d=\"M0,128L60,144C120,160,240,192,360,202.7C480,\n              213,600,203,720,165.3C840,128,960,64,1080,\n              64C1200,64,1320,128,1380,160L1440,192L1440,\n              320L1380,320C1320,320,1200,320,1080,320C960,\n              320,840,320,720,320C600,320,480,320,360,\n              320C240,320,120,320,60,320L0,320Z\"></path></svg>");
        }
    }
}
