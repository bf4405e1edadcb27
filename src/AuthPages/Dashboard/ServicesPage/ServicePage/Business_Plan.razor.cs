/*
 * Shows a page with one fixed heading at the path in its Route attribute, with a skeleton branch
 * for the loading state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientRaldaTor;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage.ServicePage
{
    [Route("/avail/Business Plan")]
    public class BusinessPlan : ComponentBase
    {
        [Parameter] public string ServiceTitle { get; set; } = string.Empty;
        private bool isLoading;
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // While isLoading is true, only the skeleton is emitted and the method returns early,
            // so no heading markup appears.
            if (isLoading)
            {
                __builder.OpenComponent<TableSkeletonLoading>(0);
                __builder.CloseComponent();

                return;
            }

            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");

            __builder.OpenComponent<MudBlazor.MudText>(3);
            __builder.AddComponentParameter(4, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Typo.h4));
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(6, "Welcome to Business Plan");
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        /// <summary>
        /// Both assignments run synchronously with no await between them. The task therefore
        /// completes before the first render, and that render already sees isLoading as false.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            isLoading = true;
            isLoading = false;
        }
    }
}
