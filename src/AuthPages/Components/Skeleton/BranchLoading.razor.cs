/*
 * Renders a fixed loading placeholder: a padded div holding a short wave-animated title bar, then
 * four full-width 50px rectangles with 12px rounded corners stacked one under another. It takes no
 * parameters and keeps no state, so every render produces the same tree.
 */
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    /// <summary>
    /// Only BuildRenderTree is overridden, so the component can be dropped into markup as a tag
    /// with no logic of its own.
    /// </summary>
    public class BranchLoading : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // This div is closed by the last CloseElement, so every skeleton between them is its
            // child and sits inside its pb-5 px-5 padding.
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "pb-5 px-5");
            // The sequence numbers on each builder call rise from 0 to 35 and must stay unique and
            // constant, since Blazor's diff matches frames between renders by them; a new element
            // needs numbers of its own.
            __builder.OpenComponent<MudBlazor.MudSkeleton>(2);
            __builder.AddAttribute(3, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(4, "Width", "20%");
            __builder.AddAttribute(5, "Height", "37px;");
            __builder.AddAttribute(6, "Class", "mb-2 mb-6");
            __builder.AddAttribute(7, "Style", "border-radius: 7px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(8, "\n    ");
            // This rectangle and the next two are built the same way apart from their sequence
            // numbers; each one's mb-6 class opens the gap above the following one.
            __builder.OpenComponent<MudBlazor.MudSkeleton>(9);
            __builder.AddAttribute(10, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(11, "Class", "mb-6");
            __builder.AddAttribute(12, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(13, "Height", "50px");
            __builder.AddAttribute(14, "Style", "border-radius: 12px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(15, "\n    ");
            __builder.OpenComponent<MudBlazor.MudSkeleton>(16);
            __builder.AddAttribute(17, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(18, "Class", "mb-6");
            __builder.AddAttribute(19, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(20, "Height", "50px");
            __builder.AddAttribute(21, "Style", "border-radius: 12px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(22, "\n    ");
            __builder.OpenComponent<MudBlazor.MudSkeleton>(23);
            __builder.AddAttribute(24, "Animation", MudBlazor.Animation.Wave);
            __builder.AddAttribute(25, "Class", "mb-6");
            __builder.AddAttribute(26, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(27, "Height", "50px");
            __builder.AddAttribute(28, "Style", "border-radius: 12px;");
            __builder.CloseComponent();
            __builder.AddMarkupContent(29, "\n    ");
            __builder.OpenComponent<MudBlazor.MudSkeleton>(30);
            __builder.AddAttribute(31, "Animation", MudBlazor.Animation.Wave);
            // An empty Class gives this last rectangle no bottom margin, so only the div's pb-5
            // padding follows it.
            __builder.AddAttribute(32, "Class", "");
            __builder.AddAttribute(33, "SkeletonType", MudBlazor.SkeletonType.Rectangle);
            __builder.AddAttribute(34, "Height", "50px");
            __builder.AddAttribute(35, "Style", "border-radius: 12px;");
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
