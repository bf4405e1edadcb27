/*
 * Renders an admin page that lists product categories in a paginated table, written by hand in
 * BuildRenderTree. OnInitializedAsync fetches the first page through the category service, invokes
 * the "TablePaginate" JavaScript function and then clears loadingProgress, replacing the skeleton
 * with the page. Adding or editing opens a SingleProductCategory dialog, and a returned
 * CreateProductCategoryDTO goes to the service before the current page is reloaded. Table events
 * for paging, page size and search all change one shared Paginated object and choose between the
 * listing and search calls depending on whether TextValue is blank.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.AuthPages.Components.Table;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientProductCategoryService;
using RaldaTor.Shared.DTOs.MasterProductDTO;
using RaldaTor.Shared.Models.Products;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.MasterProduct
{
    [Route("/all-categories")]
    public class AllProductCategory : ComponentBase
    {
        [Inject] private IJSRuntime JavaScript { get; set; }
        [Inject] private IDialogService DialogService { get; set; }
        [Inject] private IClientProductCategoryService ClientProductCategoryService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        #region Create Table Details
        /// <summary>
        /// Page size restored when search text is cleared. It is set only in the rows-per-page
        /// handler and starts at 10.
        /// </summary>
        private int RowsPerPage { get; set; } = 10;
        /// <summary>
        /// Overall count from the service response (res.Count), used by the table for paging rather
        /// than the number of rows in ProductCategories.
        /// </summary>
        private int TotalItems { get; set; }
        /// <summary>
        /// Latest search-bar text. Any non-blank value routes later page and page-size changes to
        /// SearchProductCategory.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;
        #endregion

        /// <summary>
        /// Single request object reused by every fetch. Values written by one handler (Skip, Take,
        /// SearchValue) carry into every later request, including the reloads after create and
        /// edit.
        /// </summary>
        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        private List<ProductCategory> ProductCategories = new List<ProductCategory>();
        /// <summary>
        /// Given to the dialog each time it opens. A fresh instance replaces it only after a
        /// successful service call, so a cancelled dialog leaves the same object for the next one.
        /// </summary>
        private CreateProductCategoryDTO createProductCategoryDTO = new CreateProductCategoryDTO();
        /// <summary>
        /// True until OnInitializedAsync completes. If the first fetch or the JavaScript call
        /// throws, it stays true and only the skeleton renders.
        /// </summary>
        private bool loadingProgress = true;
        private bool tableLoading = true;
        /// <summary>
        /// Product and Category are built with the disabled flag set, so Manage is the only link.
        /// </summary>
        private List<BreadcrumbItem> _items =
        [
            new BreadcrumbItem("Product", href: "#", true),
            new BreadcrumbItem("Category", href: "#", true),
            new BreadcrumbItem("Manage", href: "/all-categories")
        ];

        /// <summary>
        /// The sequence numbers are hard-coded per position rather than counted. Blazor pairs old
        /// and new nodes by them during diffing, so each number must keep its place.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Nothing but the skeleton is emitted before the first load, so the button and table
            // appear together once data is ready.
            if (loadingProgress)
            {
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");

            builder.OpenComponent<MudText>(3);
            builder.AddComponentParameter(4, "Typo", Typo.h4);
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(title => title.AddContent(6, "CATEGORY")));
            builder.CloseComponent();

            builder.OpenComponent<MudBreadcrumbs>(7);
            builder.AddComponentParameter(8, "Items", _items);
            builder.AddComponentParameter(9, "Class", "ml-n2");
            builder.CloseComponent();

            builder.OpenComponent<CreateButton>(11);
            // Binding the callback to this component makes Blazor re-render it when
            // CreateCategory's Task completes. That is what shows the reloaded categories.
            builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(CreateCategory)));
            builder.AddComponentParameter(13, "className", "create-btn");
            builder.AddComponentParameter(14, "button_name", "Add Category");
            builder.CloseComponent();

            // The empty third header cell sits above the edit column, giving the three columns
            // declared by THCount.
            RenderFragment headerContent = header =>
            {
                header.AddMarkupContent(27, "<th class=\"text-center\">Id</th>");
                header.AddMarkupContent(28, "<th class=\"text-center\">Category Name</th><th></th>");
            };

            // Produces one row fragment per category, and the table applies it to each item in
            // Items.
            RenderFragment<ProductCategory> rowContent = category => row =>
            {
                row.OpenElement(30, "td");
                row.AddAttribute(31, "data-title", "Id");
                row.AddAttribute(32, "class", "py-sm-5 py-3 text-end text-sm-center");
                row.AddContent(33, category.Id);
                row.CloseElement();

                row.OpenElement(35, "td");
                row.AddAttribute(36, "data-title", "Name");
                row.AddAttribute(37, "class", "py-sm-5 py-3 text-end text-sm-center");
                row.AddContent(38, category.Title);
                row.CloseElement();

                row.OpenElement(40, "td");
                row.AddAttribute(41, "class", "text-end text-sm-start");
                row.OpenComponent<IconButton>(42);
                // Each button's lambda closes over its own category, so Edit targets the row it
                // sits in.
                row.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create(this, new Func<Task>(() => EditCategory(category))));
                row.AddComponentParameter(44, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
                row.AddComponentParameter(45, "className", "edit-icon");
                row.AddComponentParameter(46, "tooltip", "Edit Category");
                row.CloseComponent();
                row.CloseElement();
            };

            // Items, TotalItems and tableLoading are snapshots taken during this render. Updates
            // reach the table only when this component renders again, which the handlers trigger
            // with StateHasChanged.
            builder.OpenComponent<PaginatedTable<ProductCategory>>(16);
            builder.AddComponentParameter(17, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            builder.AddComponentParameter(18, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            builder.AddComponentParameter(19, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            builder.AddComponentParameter(20, "TotalItems", TotalItems);
            builder.AddComponentParameter(21, "tableLoading", tableLoading);
            builder.AddComponentParameter(22, "THCount", 3);
            builder.AddComponentParameter(23, "Title", "CATEGORY");
            builder.AddComponentParameter(24, "Items", ProductCategories);
            builder.AddComponentParameter(26, "TableHeader", headerContent);
            builder.AddComponentParameter(29, "RowTemplate", rowContent);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Loads using Paginated exactly as constructed. "TablePaginate" is invoked before
        /// loadingProgress is cleared, while the skeleton is still the rendered content.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;
            PaginatedTableResponse<ProductCategory> result = await ClientProductCategoryService.GetAllProductCategoryPaginated(Paginated);
            TotalItems = result.Count;
            ProductCategories = result.ResponseData;
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }

        private void ShowProduct(int id)
        {
            // A relative URI resolved against the base address, so id 4 leads to
            // single-category/4.
            NavigationManager.NavigateTo($"single-category/{id}");
        }

        //Create and Edit code
        private async Task CreateCategory()
        {
            // Dialog parameter keys must match property names on SingleProductCategory. The create
            // runs only when result.Data is a CreateProductCategoryDTO, and any other outcome
            // changes nothing.
            var parameters = new DialogParameters();
            parameters.Add("createProductCategoryDTO", createProductCategoryDTO);
            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.Small,
                FullWidth = true,
                CloseButton = true,
            };
            var dialog = DialogService.Show<SingleProductCategory>("", parameters, options);
            var result = await dialog.Result;

            if (result.Data is not null)
            {
                var getResult = result.Data as CreateProductCategoryDTO;
                if (getResult is not null)
                {
                    await ClientProductCategoryService.CreateProductCategory(getResult);
                    // Resets the shared DTO, then refetches the current Skip/Take window through
                    // the plain listing regardless of TextValue.
                    createProductCategoryDTO = new CreateProductCategoryDTO();
                    PaginatedTableResponse<ProductCategory> res = await ClientProductCategoryService.GetAllProductCategoryPaginated(Paginated);
                    TotalItems = res.Count;
                    ProductCategories = res.ResponseData;
                }
            }
        }

        /// <summary>
        /// The dialog gets the row's Id, the shared DTO and the category. The update is addressed
        /// by payload.Id, the clicked row, whatever the dialog returns.
        /// </summary>
        private async Task EditCategory(ProductCategory payload)
        {
            var parameters = new DialogParameters();
            parameters.Add("Id", payload.Id);
            parameters.Add("createProductCategoryDTO", createProductCategoryDTO);
            parameters.Add("singleCategory", payload);
            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.Small,
                FullWidth = true,
                CloseButton = true,
            };
            var dialog = DialogService.Show<SingleProductCategory>("", parameters, options);
            var result = await dialog.Result;
            if (result.Data is not null)
            {
                var getResult = result.Data as CreateProductCategoryDTO;
                if (getResult is not null)
                {
                    await ClientProductCategoryService.UpdateProductCategory(payload.Id, getResult);
                    createProductCategoryDTO = new CreateProductCategoryDTO();
                    PaginatedTableResponse<ProductCategory> res = await ClientProductCategoryService.GetAllProductCategoryPaginated(Paginated);
                    TotalItems = res.Count;
                    ProductCategories = res.ResponseData;
                }
            }
        }
        #region Search and HandlePaginatedBtn function

        /// <summary>
        /// This is async void, so the calling EventCallback finishes at the first await, and
        /// StateHasChanged here shows the new rows. With zero-based pages, page 1 at size 50 gives
        /// Skip 50 and Take 50, and the size is remembered in RowsPerPage.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            RowsPerPage = state.PageSize;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            // Search requests reuse the SearchValue left in Paginated by the latest non-blank
            // search.
            PaginatedTableResponse<ProductCategory> res = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientProductCategoryService.GetAllProductCategoryPaginated(Paginated)
                : await ClientProductCategoryService.SearchProductCategory(Paginated);
            TotalItems = res.Count;
            ProductCategories = res.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }

        /// <summary>
        /// Non-blank text runs a search from the first page at the current size. Blank or whitespace-only
        /// text returns to the first page at RowsPerPage.
        /// </summary>
        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                // Only Skip resets. Take keeps the table's current page size, so results start at
                // record 0 with the same number of rows.
                Paginated.SearchValue = textValue;
                Paginated.Skip = 0;
                PaginatedTableResponse<ProductCategory> res = await ClientProductCategoryService.SearchProductCategory(Paginated);
                TotalItems = res.Count;
                ProductCategories = res.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                tableLoading = true;
                // The listing call goes out with the previous SearchValue still on Paginated, back
                // at the first page with RowsPerPage rows.
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;
                PaginatedTableResponse<ProductCategory> res = await ClientProductCategoryService.GetAllProductCategoryPaginated(Paginated);
                TotalItems = res.Count;
                ProductCategories = res.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Moves between pages without touching RowsPerPage. For example, page 4 at size 10 gives
        /// Skip 40 and Take 10.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            PaginatedTableResponse<ProductCategory> res = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientProductCategoryService.GetAllProductCategoryPaginated(Paginated)
                : await ClientProductCategoryService.SearchProductCategory(Paginated);
            TotalItems = res.Count;
            ProductCategories = res.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
        #endregion
    }
}
