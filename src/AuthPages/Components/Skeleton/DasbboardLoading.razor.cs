/*
 * Renders three skeletons side by side in the markup with no wrapping element and no animation
 * set, so their layout is decided by wherever the component is placed.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    public class DasbboardLoading : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // No attributes are set on this first skeleton, so its shape and size are
            // MudSkeleton's own defaults.
            __builder.OpenComponent<MudBlazor.MudSkeleton>(0);
            __builder.CloseComponent();
            __builder.AddMarkupContent(1, "\n");
            __builder.OpenComponent<MudBlazor.MudSkeleton>(2);
            // The circle is 50px square, and the rectangle after it is 200px by 110px.
            __builder.AddAttribute(3, "SkeletonType", MudBlazor.SkeletonType.Circle);
            __builder.AddAttribute(4, "Width", "50px");
            __builder.AddAttribute(5, "Height", "50px");
            __builder.CloseComponent();
            __builder.AddMarkupContent(6, "\n");
            __builder.OpenComponent<MudBlazor.MudSkeleton>(7);
            __builder.AddAttribute(8, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(9, "Width", "200px");
            __builder.AddAttribute(10, "Height", "110px");
            __builder.CloseComponent();
        }
    }
}
