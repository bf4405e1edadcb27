/*
 * Renders a loading placeholder inside a padded div: a wave-animated title bar one fifth wide, a
 * 63px header rectangle, then a 700px body rectangle. It takes no parameters and keeps no state,
 * so each render gives the same tree.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    public class OrderDetailsLoading : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "pb-5 px-5");
            __builder.OpenComponent<MudBlazor.MudSkeleton>(2);
            __builder.AddAttribute(3, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(4, "Width", "20%");
            __builder.AddAttribute(5, "Height", "37px;");
            __builder.AddAttribute(6, "Class", "mb-2");
            __builder.AddAttribute(7, "Style", "border-radius: 7px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(8, "\n    ");
            // The my-6 margin separates this short header block from both the title bar above and
            // the tall block below.
            __builder.OpenComponent<MudBlazor.MudSkeleton>(9);
            __builder.AddAttribute(10, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(11, "Class", "my-6");
            __builder.AddAttribute(12, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(13, "Height", "63px");
            __builder.AddAttribute(14, "Style", "border-radius: 12px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(15, "\n    ");
            // The pb-5 class adds padding inside this tall block's own box rather than margin
            // after it.
            __builder.OpenComponent<MudBlazor.MudSkeleton>(16);
            __builder.AddAttribute(17, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(18, "Class", "pb-5");
            __builder.AddAttribute(19, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(20, "Height", "700px");
            __builder.AddAttribute(21, "Style", "border-radius: 15px;");
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
