/*
 * Shows a loading placeholder of three wave-animated rectangular skeletons stacked in one div: a
 * 400px block, a 40px bar and a 100px block. That adds up to 540px of skeleton before margins. It
 * keeps no state and renders the same tree each time.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    public class PaymentLoading : ComponentBase
    {
        protected override void BuildRenderTree (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // pb-5 px-5 pads the bottom and both sides but not the top, so the first skeleton
            // starts flush with the div's upper edge.
            __builder.AddAttribute(1, "class", "pb-5 px-5");
            __builder.OpenComponent<global::MudBlazor.MudSkeleton>(2);
            __builder.AddComponentParameter(3, "Animation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Animation>((global::MudBlazor.Animation)(Animation.Wave)));
            __builder.AddComponentParameter(4, "SkeletonType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.SkeletonType>((global::MudBlazor.SkeletonType)(SkeletonType.Rectangle)));
            __builder.AddComponentParameter(5, "Height", (object)"400px");
            // The first block uses a 15px corner radius, larger than the 12px used by the two
            // smaller skeletons below it.
            __builder.AddComponentParameter(6, "Style", (object)"border-radius: 15px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(7, "\n    ");
            __builder.OpenComponent<global::MudBlazor.MudSkeleton>(8);
            __builder.AddComponentParameter(9, "Animation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Animation>((global::MudBlazor.Animation)(Animation.Wave)));
            // my-6 adds margin above and below the 40px bar; the neighbours set no margins of
            // their own, so without it all three skeletons would touch.
            __builder.AddComponentParameter(10, "Class", (object)"my-6");
            __builder.AddComponentParameter(11, "SkeletonType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.SkeletonType>((global::MudBlazor.SkeletonType)(SkeletonType.Rectangle)));
            __builder.AddComponentParameter(12, "Height", (object)"40px");
            __builder.AddComponentParameter(13, "Style", (object)"border-radius: 12px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(14, "\n    ");
            __builder.OpenComponent<global::MudBlazor.MudSkeleton>(15);
            __builder.AddComponentParameter(16, "Animation", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Animation>((global::MudBlazor.Animation)(Animation.Wave)));
            __builder.AddComponentParameter(17, "Class", (object)"");
            __builder.AddComponentParameter(18, "SkeletonType", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.SkeletonType>((global::MudBlazor.SkeletonType)(SkeletonType.Rectangle)));
            // The last block is 100px tall, a quarter of the first block's 400px.
            __builder.AddComponentParameter(19, "Height", (object)"100px");
            __builder.AddComponentParameter(20, "Style", (object)"border-radius: 12px;");
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
