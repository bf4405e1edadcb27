/*
 * Backs the petty cash list page. It loads a page of entries and an overall total through the
 * client petty cash service, opens a dialog to add an entry, and reloads rows when the page, page
 * size or search text changes. Every load goes through one shared Paginated object, whose Skip,
 * Take and SearchValue the handlers set before each call. TextValue decides whether a paged load
 * uses the search call or the plain list call.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Authorization;
using RaldaTor.Services.ClientNest.ClientPettyCashService;
using RaldaTor.Shared.DTOs.PettyCashDTO;
using RaldaTor.Shared.Response;
using MudBlazor;
using Microsoft.AspNetCore.Components.Forms;
using RaldaTor.AuthPages.Components.Skeleton;
using Microsoft.JSInterop;
using RaldaTor.Client.Response;

namespace RaldaTor.AuthPages.PettyCash
{
    [Authorize]
    [Route("/all-petty-cash")]
    public partial class AllPettyCash
    {
        [Inject] private IJSRuntime JavaScript { get; set; }
        
        [Inject] private IDialogService DialogService { get; set; }
        
        [Inject] IClientPettyCashService ClientPettyCashService { get; set; }

        [Inject] private NavigationManager NavigationManager {get; set;}

        public string TextValue { get; set; } = string.Empty;
        private int RowsPerPage { get; set; } = 5;
        /// <summary>
        /// Each handler writes Skip and Take here before calling the service, so a later load
        /// reuses whatever page the last handler chose.
        /// </summary>
        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        private CreatePettyCash createPettyCash = new CreatePettyCash();
        private List<GetPettyCash> GetPettyCash = new List<GetPettyCash>();
        private int TotalItems { get; set; }
        /// <summary>
        /// Refreshed only on first load and after an add; paging and searching leave it unchanged.
        /// </summary>
        private decimal Total;

        private bool loadingProgress = true;
        private bool tableLoading = true;

        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;
            var response = await ClientPettyCashService.GetAllPettyCashPaginated(Paginated);
            TotalItems = response.Count;
            GetPettyCash = response.ResponseData;
            Total = await ClientPettyCashService.PettyCashTotal();
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }

        private List<BreadcrumbItem> _items = new()
        {
            new BreadcrumbItem("Petty Cash", "#", true),
            new BreadcrumbItem("Manage", "/all-petty-cash")
        };

        private async Task AddPettyCash()
        {
            var parameters = new DialogParameters();
            parameters.Add("createPettyCash", createPettyCash);
            var options = new DialogOptions { MaxWidth = MaxWidth.Medium, FullWidth = true, CloseButton = true };
            // The dialog gets the current createPettyCash and, on submit, returns that same object
            // as its result data.
            var dialog = await DialogService.Show<SinglePettyCash>("", parameters, options).Result;
            if(dialog.Data != null)
            {
                var value = dialog.Data as CreatePettyCash;
                if (value != null)
                {
                    await ClientPettyCashService.AddPettyCash(value);
                    // A fresh object replaces the saved one so the next dialog opens empty instead
                    // of showing the last entry.
                    createPettyCash = new CreatePettyCash();
                    // Reloads with the current Skip and Take through the plain list call, whatever
                    // the search text is.
                    var response = await ClientPettyCashService.GetAllPettyCashPaginated(Paginated);
                    TotalItems = response.Count;
                    GetPettyCash = response.ResponseData;
                    Total = await ClientPettyCashService.PettyCashTotal();
                }
            }
        }

        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            // Remembered so that clearing the search can return to the first page at this size.
            RowsPerPage = state.PageSize;
            // A zero-based page times the size gives the offset: page 2 with 10 rows skips 20 and
            // takes 10.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            // Blank search text means the unfiltered list; otherwise the search call, which reads
            // SearchValue from Paginated.
            var response = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientPettyCashService.GetAllPettyCashPaginated(Paginated)
                : await ClientPettyCashService.SearchPettyCash(Paginated);
            TotalItems = response.Count;
            GetPettyCash = response.ResponseData;
            tableLoading = false;
            // The handler is async void, so the component does not await it and must be told to
            // re-render once the rows arrive.
            StateHasChanged();
        }

        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!String.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                // SearchValue stays set after a search; clearing the box does not reset it, but
                // later paged loads then ignore it.
                Paginated.SearchValue = textValue;
                // Searches with the current Skip and Take, so a search typed while on a later page
                // starts at that offset.
                var response = await ClientPettyCashService.SearchPettyCash(Paginated);
                TotalItems = response.Count;
                GetPettyCash = response.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                tableLoading = true;
                // Clearing the search jumps back to the first page using the remembered page size.
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;
                var response = await ClientPettyCashService.GetAllPettyCashPaginated(Paginated);
                TotalItems = response.Count;
                GetPettyCash = response.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
        }

        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            // Same offset rule as page-size changes, but RowsPerPage is not updated here.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            var response = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientPettyCashService.GetAllPettyCashPaginated(Paginated)
                : await ClientPettyCashService.SearchPettyCash(Paginated);
            TotalItems = response.Count;
            GetPettyCash = response.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
    }
}
