/*
 * Shows a loading placeholder shaped like a titled table: two short wave-animated bars, 25% and
 * 35% wide, followed by a 700px rounded rectangle, all inside one padded div.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    public class TableSkeletonLoading : ComponentBase
    {
        protected override void BuildRenderTree (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // This uses the same responsive padding as the other skeletons: 5 on the smallest
            // screens and 10 from the sm breakpoint. Class works as class because attribute names
            // are case-insensitive.
            __builder.AddAttribute(1, "Class", "pa-sm-10 pa-5");
            __builder.OpenComponent<global::MudBlazor.MudSkeleton>(2);
            __builder.AddComponentParameter(3, "Animation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Animation>((global::MudBlazor.Animation)(Animation.Wave)));
            // Widths are percentages of the div's content width; in an 800px-wide content area
            // this bar is 200px and the next one 280px.
            __builder.AddComponentParameter(4, "Width", (object)"25%");
            __builder.AddComponentParameter(5, "Height", (object)"37px;");
            // mb-2 under the first bar and mb-7 under the second leave a small gap between the
            // bars and a larger one before the rectangle.
            __builder.AddComponentParameter(6, "Class", (object)"mb-2");
            __builder.AddComponentParameter(7, "Style", (object)"border-radius: 7px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(8, "\n    ");
            __builder.OpenComponent<global::MudBlazor.MudSkeleton>(9);
            __builder.AddComponentParameter(10, "Animation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Animation>((global::MudBlazor.Animation)(Animation.Wave)));
            __builder.AddComponentParameter(11, "Width", (object)"35%");
            __builder.AddComponentParameter(12, "Height", (object)"25px;");
            __builder.AddComponentParameter(13, "Class", (object)"mb-7");
            __builder.AddComponentParameter(14, "Style", (object)"border-radius: 7px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(15, "\n    ");
            __builder.OpenComponent<global::MudBlazor.MudSkeleton>(16);
            __builder.AddComponentParameter(17, "Animation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Animation>((global::MudBlazor.Animation)(Animation.Wave)));
            // Only this skeleton sets SkeletonType.Rectangle with a fixed 700px height, so it
            // alone makes up the bulk of the placeholder.
            __builder.AddComponentParameter(18, "SkeletonType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.SkeletonType>((global::MudBlazor.SkeletonType)(SkeletonType.Rectangle)));
            __builder.AddComponentParameter(19, "Height", (object)"700px");
            __builder.AddComponentParameter(20, "Style", (object)"border-radius: 15px;");
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
