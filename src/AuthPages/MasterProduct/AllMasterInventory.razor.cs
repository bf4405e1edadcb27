/*
 * Renders a paged, searchable inventory table in C# through BuildRenderTree, showing a skeleton
 * until the first page has loaded. OnInitializedAsync fetches the first page, calls the JavaScript
 * function TablePaginate, then clears both loading flags so the table replaces the skeleton.
 * Events raised by PaginatedTable change the shared Paginated request (Skip, Take, SearchValue)
 * and refetch. The refetch uses the full list when TextValue is blank and search results
 * otherwise. Editing opens a dialog and, when it returns inventory changes, saves them and
 * refetches the list through GetAllProductPaginated with the stored Paginated state.
 */
using MudBlazor;
using RaldaTor.Services.ClientNest.ClientMasterProductService;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.AuthPages.Components.Table;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Response;
using System.Collections.Generic;
using System.Threading.Tasks;
using RaldaTor.Client.Response;

namespace RaldaTor.AuthPages.MasterProduct
{
    [Route("/all-inventories")]
    public class AllMasterInventory : ComponentBase
    {
        /// <summary>
        /// Last page size chosen in the table; the search handler reuses it as Take when the search
        /// box is cleared.
        /// </summary>
        private int RowsPerPage { get; set; } = 10;
        /// <summary>
        /// Copied from each response's Count and handed to the table as its TotalItems parameter.
        /// </summary>
        private int TotalItems { get; set; } = 0;

        /// <summary>
        /// Last search text; when blank, the paging handlers fetch through GetAllProductPaginated,
        /// otherwise through SearchProduct.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;

        [Inject]
        private IJSRuntime JavaScript { get; set; }

        [Inject]
        private IDialogService DialogService { get; set; }

        [Inject]
        private IClientMasterProductService ClientMasterProductService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// One request object that every handler changes in place, so Skip, Take and SearchValue
        /// carry over from one fetch to the next.
        /// </summary>
        private GetPaginatedDTO Paginated = new();

        private List<GetMasterProduct> GetMasterProducts = new();

        /// <summary>
        /// The same instance is passed to the edit dialog on every open.
        /// </summary>
        private UpdateMasterInventory updateMasterInventory = new();

        /// <summary>
        /// While true, BuildRenderTree renders only the skeleton and returns early.
        /// </summary>
        private bool loadingProgress = true;

        private bool tableLoading = true;

        private const string CellClass = "py-sm-5 py-3 text-end text-sm-center";

        /// <summary>
        /// Applied to both the name and the quantity cells of a row whose quantity is below 50.
        /// </summary>
        private const string LowStockStyle = "color: #FF5B5B!important";

        /// <summary>
        /// SVG path markup passed as the icon parameter of the edit button.
        /// </summary>
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

        #region breadcrumbs
        List<BreadcrumbItem> _items = new()
        {
            new BreadcrumbItem("Inventory", href: "#", true),
            new BreadcrumbItem("Manage", href: "/all-inventories")
        };
        #endregion

        #region layout

        /// <summary>
        /// Each builder call keeps a fixed sequence number per call site, which Blazor's diffing
        /// uses to match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (loadingProgress)
            {
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");

            builder.OpenComponent<MudText>(3);
            builder.AddAttribute(4, "Typo", Typo.h4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(title => title.AddContent(6, "INVENTORY")));
            builder.CloseComponent();

            builder.OpenComponent<MudBreadcrumbs>(7);
            builder.AddAttribute(8, "Items", _items);
            builder.AddAttribute(9, "Class", "ml-n2 mb-n5");
            builder.CloseComponent();

            // Eight markup entries, the last adding an empty header for the edit column, give nine
            // columns to match THCount.
            RenderFragment header = head =>
            {
                head.AddMarkupContent(0, "<th class=\"text-center\">Id</th>");
                head.AddMarkupContent(1, "<th class=\"text-center\">Product Name</th>");
                head.AddMarkupContent(2, "<th class=\"text-center\">QTY</th>");
                head.AddMarkupContent(3, "<th class=\"text-center\">Current Price</th>");
                head.AddMarkupContent(4, "<th class=\"text-center\">Previous Price</th>");
                head.AddMarkupContent(5, "<th class=\"text-center\">AT COST</th>");
                head.AddMarkupContent(6, "<th class=\"text-center\">FP</th>");
                head.AddMarkupContent(7, "<th class=\"text-center\">WHP</th><th></th>");
            };

            // Within a row, the helper cells start 10 apart because each helper uses up to
            // sequence+4, so their frames never share a number.
            RenderFragment<GetMasterProduct> rowTemplate = product => row =>
            {
                AddCell(row, 0, "ID", product.Id, null);

                // Quantity 49 colours the name and quantity cells; quantity 50 leaves them
                // unstyled.
                var style = product.MasterInventory.Qty < 50 ? LowStockStyle : null;
                AddCell(row, 10, "Name", product.Title, style);
                AddCell(row, 20, "Qty", product.MasterInventory.Qty, style);

                AddPriceCell(row, 30, "Curr Price", product.MasterInventory.CurrentPrice);
                AddPriceCell(row, 40, "Prev Price", product.MasterInventory.PreviousPrice);
                AddPriceCell(row, 50, "AT COST", product.MasterInventory.SRP);
                AddPriceCell(row, 60, "FP", product.MasterInventory.DCP);
                AddPriceCell(row, 70, "WHP", product.MasterInventory.WSP);

                row.OpenElement(80, "td");
                row.AddAttribute(81, "class", "text-end text-sm-start");
                row.OpenComponent<IconButton>(82);
                // The lambda captures this row's product, so a click edits that row.
                row.AddAttribute(83, "OnClick", EventCallback.Factory.Create(this, () => EditInventory(product)));
                row.AddAttribute(84, "icon", EditIcon);
                row.AddAttribute(85, "className", "edit-icon");
                row.AddAttribute(86, "tooltip", "Edit Inventory");
                row.CloseComponent();
                row.CloseElement();
            };

            builder.OpenComponent<PaginatedTable<GetMasterProduct>>(10);
            builder.AddAttribute(11, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            builder.AddAttribute(12, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            builder.AddAttribute(13, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            builder.AddAttribute(14, "TotalItems", TotalItems);
            builder.AddAttribute(15, "tableLoading", tableLoading);
            // Must agree with the nine header cells built above.
            builder.AddAttribute(16, "THCount", 9);
            builder.AddAttribute(17, "Title", "INVENTORY");
            builder.AddAttribute(18, "Items", GetMasterProducts);
            builder.AddAttribute(20, "TableHeader", header);
            builder.AddAttribute(21, "RowTemplate", rowTemplate);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Writes one td using offsets sequence to sequence+4; when style is null the Style
        /// attribute is simply left out.
        /// </summary>
        private static void AddCell(RenderTreeBuilder row, int sequence, string title, object value, string? style)
        {
            row.OpenElement(sequence, "td");
            row.AddAttribute(sequence + 1, "data-title", title);
            row.AddAttribute(sequence + 2, "class", CellClass);
            if (style != null)
            {
                row.AddAttribute(sequence + 3, "Style", style);
            }
            row.AddContent(sequence + 4, value);
            row.CloseElement();
        }

        /// <summary>
        /// Prefixes "P " and formats with N2 under the current culture; for example, 1234.5 renders
        /// as "P 1,234.50" under en-US.
        /// </summary>
        private static void AddPriceCell(RenderTreeBuilder row, int sequence, string title, object price)
        {
            row.OpenElement(sequence, "td");
            row.AddAttribute(sequence + 1, "data-title", title);
            row.AddAttribute(sequence + 2, "class", CellClass);
            row.AddContent(sequence + 3, "P ");
            row.AddContent(sequence + 4, string.Format("{0:N2}", price));
            row.CloseElement();
        }

        #endregion

        /// <summary>
        /// Blazor renders once while this awaits, which shows the skeleton, and renders again after
        /// it completes, so no explicit StateHasChanged is needed.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;
            var result = await ClientMasterProductService.GetAllProductPaginated(Paginated);
            TotalItems = result.Count;
            GetMasterProducts = result.ResponseData;
            // Called only after the data is in place; both loading flags are cleared afterwards.
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }

        #region edit product

        /// <summary>
        /// Passes the row's Id, the product itself and the shared updateMasterInventory to the
        /// SingleMasterInventory dialog.
        /// </summary>
        private async Task EditInventory(GetMasterProduct payload)
        {
            var parameters = new DialogParameters
            {
                {"Id",payload.Id },
                {"singleProduct",payload },
                {"updateMasterInventory",updateMasterInventory }
            };

            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.Medium,
                FullWidth = true,
                CloseButton = true
            };

            // Awaiting Result waits until the dialog closes; a close that returns no data leaves
            // Data null, and then nothing is saved or refetched.
            var dialog = await DialogService.Show<SingleMasterInventory>(string.Empty, parameters, options).Result;

            if (dialog.Data != null)
            {
                // Only an UpdateMasterInventory result triggers the save; data of any other type
                // is ignored.
                if (dialog.Data is UpdateMasterInventory data)
                {
                    await ClientMasterProductService.UpdateMasterInventory(payload.Id, data);
                    // Because this handler is wired through EventCallback and returns a Task, the
                    // component re-renders once it finishes.
                    var result = await ClientMasterProductService.GetAllProductPaginated(Paginated);
                    TotalItems = result.Count;
                    GetMasterProducts = result.ResponseData;
                }
            }
        }

        #endregion

        #region rows per page changed

        /// <summary>
        /// Being async void, the table cannot await this handler, so it calls StateHasChanged
        /// itself after the data arrives.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            RowsPerPage = state.PageSize;
            // Page is treated as zero-based: Page 2 with PageSize 25 gives Skip 50 and Take 25.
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
        /// Non-blank text stores the term and resets Skip to 0 to restart at the first page,
        /// keeping the current Take. Blank text also resets Skip, restores Take from RowsPerPage
        /// and fetches the full list.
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
        /// Same fetch as the rows-per-page handler except that RowsPerPage is left unchanged.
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
