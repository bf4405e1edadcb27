/*
 * Drives a paged, searchable master-product list whose state lives in the shared Paginated request
 * and the loading flags. Startup loads the first page and calls the JavaScript function
 * TablePaginate before clearing the loading flags. The paging and search handlers set Skip, Take
 * and SearchValue, then fetch either all products or search results depending on whether TextValue
 * is blank. Adding navigates to a separate page. Editing opens a dialog and then refetches through
 * GetAllProductPaginated with the stored Paginated state, whether or not changes were saved.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.JSInterop;
using MudBlazor;
using MudBlazor.Utilities;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientMasterProductService;
using RaldaTor.Services.ClientNest.ClientMasterSettingService;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Response;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.MasterProduct
{
    public partial class AllMasterProduct : ComponentBase
    {
        /// <summary>
        /// Remembered page size, restored as Take when the search text is cleared.
        /// </summary>
        private int RowsPerPage { get; set; } = 10;
        private int TotalItems { get; set; } = 0;

        public string TextValue { get; set; } = string.Empty;

        /// <summary>
        /// Shared request that every handler changes in place, so paging and search values persist
        /// between fetches.
        /// </summary>
        private GetPaginatedDTO Paginated = new();

        private List<GetMasterProduct> GetMasterProducts = new();

        [Inject]
        private IJSRuntime JavaScript { get; set; }

        [Inject]
        private IDialogService DialogService { get; set; }

        [Inject]
        private IClientMasterProductService ClientMasterProductService { get; set; }

        [Inject]
        private IClientMasterSettingService ClientMasterSettingService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        private AddMasterProduct addMasterProduct = new AddMasterProduct();
        /// <summary>
        /// The same instance is handed to the edit dialog on each open.
        /// </summary>
        private UpdateMasterProduct updateMasterProduct = new UpdateMasterProduct();

        private bool loadingProgress = true;

        private bool tableLoading = true;

        #region breadcrumbs
        List<BreadcrumbItem> _items = new()
        {
            new BreadcrumbItem("MASTER PRODUCT", href: "#", true),
            new BreadcrumbItem("Manage", href: "/all-masterproducts")
        };
        #endregion


        /// <summary>
        /// Blazor renders while this awaits and again after it completes, so clearing the flags
        /// here is enough to show the table.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;
            var result = await ClientMasterProductService.GetAllProductPaginated(Paginated);
            TotalItems = result.Count;
            GetMasterProducts = result.ResponseData;
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }

        #region add product

        private void AddProduct()
        {
            NavigationManager.NavigateTo("/add-masterproducts");
        }

        #endregion

        #region edit product

        /// <summary>
        /// Opens SingleMasterProduct with the row's Id, the product, the shared updateMasterProduct
        /// and an include flag.
        /// </summary>
        private async Task EditProduct(GetMasterProduct payload)
        {
            // AbsolutePath drops the host and query, so a URI ending "/all-masterproducts?x=1"
            // yields "/all-masterproducts" and sets include to true.
            var include = NavigationManager.ToAbsoluteUri(NavigationManager.Uri).AbsolutePath;
            var parameters = new DialogParameters
            {
                {"Id",payload.Id },
                {"singleProduct",payload },
                {"updateMasterProduct",updateMasterProduct },
                {"include",include == "/jsp/0" || include == "/all-masterproducts"}
            };

            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.Medium,
                FullWidth = true,
                CloseButton = true
            };

            var dialog = await DialogService.Show<SingleMasterProduct>(string.Empty, parameters, options).Result;

            // Unlike a save, a close with null Data skips the update but still refetches the list.
            if (dialog.Data != null)
            {
                // Non-null data of any other type neither saves nor refetches.
                if (dialog.Data is UpdateMasterProduct data)
                {
                    await ClientMasterProductService.UpdateMasterProduct(payload.Id, data);
                    var result = await ClientMasterProductService.GetAllProductPaginated(Paginated);
                    TotalItems = result.Count;
                    GetMasterProducts = result.ResponseData;
                }
            } else
            {
                var result = await ClientMasterProductService.GetAllProductPaginated(Paginated);
                TotalItems = result.Count;
                GetMasterProducts = result.ResponseData;
            }
        }

        #endregion

        #region rows per page changed

        /// <summary>
        /// Page is taken as zero-based: Page 1 with PageSize 10 gives Skip 10 and Take 10; the new
        /// size is also kept in RowsPerPage.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            RowsPerPage = state.PageSize;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            var result = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientMasterProductService.GetAllProductPaginated(Paginated)
                : await ClientMasterProductService.SearchProduct(Paginated);
            TotalItems = result.Count;
            GetMasterProducts = result.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }

        #endregion

        #region search keyup

        /// <summary>
        /// Non-blank text searches from the first page with the current Take. Blank text restores
        /// Take from RowsPerPage and returns to the unfiltered first page.
        /// </summary>
        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                Paginated.SearchValue = textValue;
                Paginated.Skip = 0;
                var result = await ClientMasterProductService.SearchProduct(Paginated);
                TotalItems = result.Count;
                GetMasterProducts = result.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                tableLoading = true;
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;
                var result = await ClientMasterProductService.GetAllProductPaginated(Paginated);
                TotalItems = result.Count;
                GetMasterProducts = result.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
        }

        #endregion

        #region paginated

        /// <summary>
        /// As async void, this calls StateHasChanged itself once the fetch completes, since the
        /// table cannot await it.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            Paginated.Skip = (state.Page * state.PageSize);
            Paginated.Take = state.PageSize;
            var result = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientMasterProductService.GetAllProductPaginated(Paginated)
                : await ClientMasterProductService.SearchProduct(Paginated);
            TotalItems = result.Count;
            GetMasterProducts = result.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }

        #endregion
    }
}
