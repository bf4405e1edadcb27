/*
 * Shows a loading placeholder: one wave-animated rectangular MudSkeleton, 400px tall with 15px
 * rounded corners, inside a padded div.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    public class POSLoading : ComponentBase
    {
        protected override void BuildRenderTree (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // Padding is 5 on the smallest screens and 10 from the sm breakpoint up; HTML
            // attribute names are case-insensitive, so Class acts as class.
            __builder.AddAttribute(1, "Class", "pa-sm-10 pa-5");
            __builder.OpenComponent<global::MudBlazor.MudSkeleton>(2);
            __builder.AddComponentParameter(3, "Animation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Animation>((global::MudBlazor.Animation)(Animation.Wave)));
            __builder.AddComponentParameter(4, "SkeletonType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.SkeletonType>((global::MudBlazor.SkeletonType)(SkeletonType.Rectangle)));
            __builder.AddComponentParameter(5, "Height", (object)"400px");
            __builder.AddComponentParameter(6, "Style", (object)"border-radius: 15px;");
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
