/*
 * Renders a static SVG wave in the darker navy used for the webinar section, on a 1440 by 320 view
 * box. The path closes along the top edge, so the fill sits above the curve as the section's lower
 * border.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RaldaTor.Pages.Components.Waves
{
    public class WebinarBottomWave : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, "<svg class=\"responsive-svg\" xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 1440 320\"><path fill=\"#101642\" fill-opacity=\"1\" d=\"M0,192L80,165.3C160,139,320,85,480,96C640,107,800,181,960,\n             197.3C1120,213,1280,171,1360,149.3L1440,128L1440,0L1360,\n             0C1280,0,1120,0,960,0C800,0,640,0,480,0C320,0,160,0,80,0L0,0Z\"></path></svg>");
        }
    }
}
