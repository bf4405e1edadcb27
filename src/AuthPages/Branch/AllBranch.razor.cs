/*
 * Shows a paged, searchable table of branches. Paginated is request state shared by the handlers:
 * paging writes Skip and Take from the table state, and search writes SearchValue and resets Skip.
 * Each handler calls SearchBranch when TextValue is non-blank and GetAllBranchesPaginated
 * otherwise. Each response's Count goes to TotalItems and its ResponseData replaces the rows.
 * tableLoading is raised around each call, and the handlers call StateHasChanged after updating.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientBranchService;
using RaldaTor.Shared.DTOs.BranchDTO;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Branch
{
    [Authorize]
    [Route("/all-branches")]
    public partial class AllBranch : ComponentBase
    {
       
        /// <summary>
        /// Kept so that clearing the search can restore the page size last chosen in the table.
        /// </summary>
        private int RowsPerPage { get; set; } = 5;
        public string TextValue { get; set; } = string.Empty;

        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        private int TotalItems { get; set; }
        private List<GetBranchDTO> GetBranchDTO = new List<GetBranchDTO>();


        // SKEL LOADING //
        private bool loadingProgress = true;
        private bool tableLoading = true;


        // BreadCrumbs //
        private List<BreadcrumbItem> _items = new List<BreadcrumbItem>()
        {
            new BreadcrumbItem("Branch", "#", true),
            new BreadcrumbItem("Manage", "/all-branches", false),
        };


        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;

            // The first load uses whatever Skip and Take defaults GetPaginatedDTO starts with. The
            // response Count becomes TotalItems for the pager.
            var response = await ClientBranchService.GetAllBranchesPaginated(Paginated);
            TotalItems = response.Count;
            GetBranchDTO = response.ResponseData;
            
            // Runs the JavaScript function TablePaginate after the rows are set and before the
            // loading flags drop.
            await JavaScript.InvokeVoidAsync("TablePaginate");

            loadingProgress = false;
            tableLoading = false;
        }

        /// <summary>
        /// For example, zero-based page 2 at 10 rows per page gives Skip 20 and Take 10. The page
        /// size is also stored in RowsPerPage.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            RowsPerPage = state.PageSize;

            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // While a search is active, paging goes to SearchBranch, which reuses the SearchValue
            // already stored on Paginated.
            var response = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientBranchService.GetAllBranchesPaginated(Paginated)
                : await ClientBranchService.SearchBranch(Paginated);
            TotalItems = response.Count;
            GetBranchDTO = response.ResponseData;

            tableLoading = false;

            StateHasChanged();
        }

        /// <summary>
        /// Non-blank text searches from Skip 0 with the current Take; blank text returns to the
        /// first page of the unfiltered list.
        /// </summary>
        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                // SearchValue stays on Paginated afterwards, so later paging keeps this search
                // until the box is cleared.
                Paginated.SearchValue = textValue;
                Paginated.Skip = 0;

                var response = await ClientBranchService.SearchBranch(Paginated);
                TotalItems = response.Count;
                GetBranchDTO = response.ResponseData;


                tableLoading = false;

                StateHasChanged();
            }
            else
            {
                // Skip goes to 0 and Take to RowsPerPage, so clearing the search shows the first
                // unfiltered page at the chosen size.
                tableLoading = true;

                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;

                var response = await ClientBranchService.GetAllBranchesPaginated(Paginated);
                TotalItems = response.Count;
                GetBranchDTO = response.ResponseData;

                tableLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Uses the same Skip and Take arithmetic as the rows-per-page handler, but leaves
        /// RowsPerPage unchanged.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;

            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            var response = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientBranchService.GetAllBranchesPaginated(Paginated)
                : await ClientBranchService.SearchBranch(Paginated);
            TotalItems = response.Count;
            GetBranchDTO = response.ResponseData;


            tableLoading = false;

            StateHasChanged();
        }



        /// <summary>
        /// Only OnInitializedAsync uses this, for the TablePaginate call.
        /// </summary>
        [Inject] private IJSRuntime JavaScript { get; set; }
        [Inject] private IDialogService DialogService { get; set; }
        [Inject] private IClientBranchService ClientBranchService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
    }
}
