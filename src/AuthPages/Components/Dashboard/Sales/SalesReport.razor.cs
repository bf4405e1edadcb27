/*
 * Shows the sales breakdown for one period inside the dialog opened from the sales cards.
 * OnInitializedAsync fetches session details for the dateStatus parameter, and BuildRenderTree
 * shows a loading skeleton until the flag clears. After that, the period becomes an uppercase
 * title that is passed with the fetched data to SalesBreakdown. Data is loaded only during
 * initialisation, so a later change to dateStatus does not refetch.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientNest.ClientBranchSessionService;
using RaldaTor.Shared.DTOs.BranchDTO;
using RaldaTor.Shared.DTOs.BranchSessionDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Components.Dashboard.Sales
{
    public partial class SalesReport : ComponentBase
    {
        private const string ReportStyle = """
            <style>
                .order-text {
                    font-family: 'Poppins' !important;
                    font-weight: 400 !important;
                    letter-spacing: -.2px !important;
                    font-size: 14px !important;
                    color: #4E5E78 !important;
                    text-transform: uppercase !important;
                }
            </style>
            """;

        [Parameter] public DateStatus? dateStatus { get; set; }
        private bool loadingProgress = true;
        private GetBranchSessionDTO sessionDTO = new GetBranchSessionDTO();

        [Inject] private IJSRuntime JavaScript { get; set; }
        [Inject] private IClientBranchSessionService ClientBranchSessionService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, ReportStyle);

            // The skeleton and the breakdown use different sequence numbers, so the diff replaces
            // one with the other.
            if (loadingProgress)
            {
                builder.OpenComponent<CashDetailsLoading>(1);
                builder.CloseComponent();
                return;
            }

            // For example, Weekly yields WEEKLY. A null or any other value falls to the discard
            // arm and gives null, and then only the style block is rendered.
            string title = dateStatus switch
            {
                DateStatus.Today => "TODAY",
                DateStatus.Weekly => "WEEKLY",
                DateStatus.Monthly => "MONTHLY",
                DateStatus.Yearly => "YEARLY",
                _ => null
            };

            if (title == null)
                return;

            builder.OpenComponent<SalesBreakdown>(2);
            builder.AddAttribute(3, "sessionDTO", sessionDTO);
            builder.AddAttribute(4, "title", title);
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            this.loadingProgress = true;

            // If this call throws, loadingProgress stays true and the skeleton remains on screen.
            sessionDTO = await ClientBranchSessionService.GetSalesDetails(dateStatus);

            this.loadingProgress = false;

        }
    }
}
