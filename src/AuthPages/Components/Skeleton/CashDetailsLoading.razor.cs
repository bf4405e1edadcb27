/*
 * Renders a loading placeholder for a details view: inside a padded div, a wave-animated bar one
 * fifth of the width, then two 400px rectangles with 15px rounded corners. It takes no parameters
 * and keeps no state, so the output never varies.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    public class CashDetailsLoading : ComponentBase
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
            // The my-6 class puts margin both above and below this block, so it also sets the gap
            // to the second rectangle.
            __builder.OpenComponent<MudBlazor.MudSkeleton>(9);
            __builder.AddAttribute(10, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(11, "Class", "my-6");
            __builder.AddAttribute(12, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(13, "Height", "400px");
            __builder.AddAttribute(14, "Style", "border-radius: 15px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(15, "\n    ");
            // No Class is passed here, so the spacing above this rectangle comes only from the
            // my-6 margin of the one before it.
            __builder.OpenComponent<MudBlazor.MudSkeleton>(16);
            __builder.AddAttribute(17, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(18, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(19, "Height", "400px");
            __builder.AddAttribute(20, "Style", "border-radius: 15px;");
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
