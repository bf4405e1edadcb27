/*
 * Lists master products in a paginated, searchable table and lets the user create, edit, enable or
 * disable them through dialogs. The page's state is held in fields. Paginated carries the skip,
 * take and search value sent to the client service. GetMasterProducts and TotalItems hold the
 * latest page of rows and the total count that the table renders. Each change first asks for input
 * or confirmation in a dialog, then calls the service and reloads rows with the same Paginated
 * object. The table's paging, page-size and search events rewrite Paginated and choose the
 * unfiltered or search query depending on whether TextValue is blank.
 */
#pragma warning disable 1591

namespace RaldaTor.AuthPages.MasterProduct
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.JSInterop;
    using MudBlazor;

    /// <summary>
    /// The page is served at /all-products, the same path the second breadcrumb links back to.
    /// </summary>
    [Microsoft.AspNetCore.Components.RouteAttribute("/all-products")]
    public class AllMasterProducts : Microsoft.AspNetCore.Components.ComponentBase
    {
        #pragma warning disable 1998
        /// <summary>
        /// Renders either a skeleton or the full page, depending on loadingProgress. The integer
        /// first arguments are the sequence numbers Blazor uses to match frames between renders, so
        /// each must stay fixed for its position in the markup.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The skeleton replaces the whole page, including the heading and the create button,
            // until the first fetch in OnInitializedAsync finishes.
            if (loadingProgress)
            {
                __builder.OpenComponent<RaldaTor.AuthPages.Components.Skeleton.TableSkeletonLoading>(0);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenElement(1, "div");
                __builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");
                __builder.OpenComponent<MudBlazor.MudText>(3);
                __builder.AddComponentParameter(4, "Typo", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>(MudBlazor.Typo.h4));
                __builder.AddComponentParameter(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddContent(6, "PRODUCTS");
                }
                ));
                __builder.CloseComponent();
                __builder.OpenComponent<MudBlazor.MudBreadcrumbs>(7);
                // Items come from the _items field, so the trail is the same on every render.
                __builder.AddComponentParameter(8, "Items", _items);
                __builder.AddComponentParameter(9, "Class", "ml-n2");
                __builder.CloseComponent();
                __builder.AddMarkupContent(10, "\n\n         ");
                __builder.OpenComponent<RaldaTor.AuthPages.Components.Buttons.CreateButton>(11);
                // CreateProduct returns a Task, and the EventCallback awaits it before
                // re-rendering, so rows reloaded inside it appear without an explicit
                // StateHasChanged.
                __builder.AddComponentParameter(12, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, CreateProduct));
                __builder.AddComponentParameter(13, "className", "create-btn");
                __builder.AddComponentParameter(14, "button_name", "Add Product");
                __builder.CloseComponent();
                __builder.AddMarkupContent(15, "\n\n         ");
                // The table gets the current page of rows, the total count and its loading flag
                // from this component, and reports paging, page-size and search changes back
                // through three callbacks.
                __builder.OpenComponent<RaldaTor.AuthPages.Components.Table.PaginatedTable<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct>>(16);
                // Fires when the user picks a new page size, and carries the page index and page
                // size in TableStates.
                __builder.AddComponentParameter(17, "RowsPerPageChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<RaldaTor.Client.Response.TableStates>(this, HandleRowsPerPageChangedInRazor));
                // Receives the raw search text; an empty or whitespace value switches the table
                // back to the unfiltered list.
                __builder.AddComponentParameter(18, "SearchBar", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.String>(this, HandleSearchTextValue));
                // Fires on page navigation, with the same TableStates shape as the page-size
                // callback.
                __builder.AddComponentParameter(19, "Paginated", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<RaldaTor.Client.Response.TableStates>(this, HandlePaginatedBtn));
                // TotalItems is the count reported by the service, not the number of rows in
                // GetMasterProducts, so the table can page beyond the rows currently loaded.
                __builder.AddComponentParameter(20, "TotalItems", TotalItems);
                __builder.AddComponentParameter(21, "tableLoading", tableLoading);
                __builder.AddComponentParameter(24, "Items", GetMasterProducts);
                // There are ten header cells: a blank one over the image, seven titled columns,
                // and two blanks over the edit and enable/disable buttons. They must stay in step
                // with the ten cells emitted per row in RowTemplate.
                __builder.AddComponentParameter(26, "TableHeader", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.AddMarkupContent(27, "<th class=\"text-center\"></th>\n                 ");
                    __builder2.AddMarkupContent(28, "<th class=\"text-center\">Product Name</th>\n                 ");
                    __builder2.AddMarkupContent(29, "<th class=\"text-center\">Category</th>\n                 ");
                    __builder2.AddMarkupContent(30, "<th class=\"text-center\">Brand</th>\n                 ");
                    __builder2.AddMarkupContent(31, "<th class=\"text-center\">SKU</th>\n                 ");
                    __builder2.AddMarkupContent(32, "<th class=\"text-center\">UOM</th>\n                 ");
                    __builder2.AddMarkupContent(33, "<th class=\"text-center\">Packaging Qty</th>\n                 ");
                    __builder2.AddMarkupContent(34, "<th class=\"text-center\">Packaging Cost</th>\n                 <th></th>\n                 <th></th>");
                }
                ));
                // Called once per item in GetMasterProducts. Every lambda inside captures this
                // row's product, so each row's buttons act on their own product.
                __builder.AddComponentParameter(35, "RowTemplate", (Microsoft.AspNetCore.Components.RenderFragment<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct>)((product) => (__builder2) => {
                    __builder2.OpenElement(36, "td");
                    __builder2.AddAttribute(37, "class", "text-end text-sm-center");
                    __builder2.OpenComponent<MudBlazor.MudAvatar>(38);
                    __builder2.AddAttribute(39, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        // An empty ProductImageURLs list falls through to the fixed placeholder
                        // image in the else branch.
                        if (product.ProductImageURLs.Count > 0)
                        {
                            __builder3.OpenComponent<MudBlazor.MudImage>(40);
                            // Uses the first image entry whose MasterProductId equals the row's
                            // Id, not simply the first entry in the list.
                            __builder3.AddComponentParameter(41, "Src", product.ProductImageURLs.FirstOrDefault(prod => prod.MasterProductId == product.Id).ProductImageURL);
                            __builder3.CloseComponent();
                        }
                        else
                        {
                            __builder3.OpenComponent<MudBlazor.MudImage>(42);
                            __builder3.AddComponentParameter(43, "Src", "images/form_imgs/noimg.jpg");
                            __builder3.CloseComponent();
                        }
                    }
                    ));
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(44, "\n                ");
                    __builder2.OpenElement(45, "td");
                    // Each data cell carries a data-title naming its column, next to the
                    // responsive text-end and text-sm-center classes.
                    __builder2.AddAttribute(46, "data-title", "Name");
                    __builder2.AddAttribute(47, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(48, product.Title);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(49, "\n                ");
                    __builder2.OpenElement(50, "td");
                    __builder2.AddAttribute(51, "data-title", "Category");
                    __builder2.AddAttribute(52, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(53, product.ProductCategory);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(54, "\n                ");
                    __builder2.OpenElement(55, "td");
                    __builder2.AddAttribute(56, "data-title", "Brand");
                    __builder2.AddAttribute(57, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(58, product.ProductBrand);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(59, "\n                ");
                    __builder2.OpenElement(60, "td");
                    __builder2.AddAttribute(61, "data-title", "SKU");
                    __builder2.AddAttribute(62, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(63, product.SKU);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(64, "\n                ");
                    __builder2.OpenElement(65, "td");
                    __builder2.AddAttribute(66, "data-title", "UOM");
                    __builder2.AddAttribute(67, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(68, product.UOM);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(69, "\n                ");
                    __builder2.OpenElement(70, "td");
                    __builder2.AddAttribute(71, "data-title", "PkgQty");
                    __builder2.AddAttribute(72, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(73, product.PkgQnty);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(74, "\n                ");
                    __builder2.OpenElement(75, "td");
                    __builder2.AddAttribute(76, "data-title", "PkgCost");
                    __builder2.AddAttribute(77, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(78, product.PkgCost);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(79, "\n                ");
                    __builder2.OpenElement(80, "td");
                    __builder2.AddAttribute(81, "class", "text-end text-sm-start");
                    __builder2.OpenComponent<RaldaTor.AuthPages.Components.Buttons.IconButton>(82);
                    // The whole row DTO is handed to EditProduct, which passes it on to the dialog
                    // as the existing product.
                    __builder2.AddComponentParameter(83, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => EditProduct(product)));
                    // The icon is passed as SVG path markup in a string, together with a CSS class
                    // name and tooltip text.
                    __builder2.AddComponentParameter(84, "icon", @"<path d=""M0 0h24v24H0z"" fill=""none""/><path d=""M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z""/>");
                    __builder2.AddComponentParameter(85, "className", "edit-icon");
                    __builder2.AddComponentParameter(86, "tooltip", "Edit Product");
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(87, "\n                ");
                    __builder2.OpenElement(88, "td");
                    __builder2.AddAttribute(89, "class", "text-end text-sm-start");
                    // Inactive products get an ENABLE button and active products a DISABLE button,
                    // so only one toggle is shown per row.
                    if (!product.IsActive)
                    {
                        __builder2.OpenComponent<RaldaTor.AuthPages.Components.Buttons.SubmitButton>(90);
                        __builder2.AddComponentParameter(91, "button_name", "ENABLE");
                        __builder2.AddComponentParameter(92, "className", "enable-btn");
                        __builder2.AddComponentParameter(93, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => EnableProduct(product.Id)));
                        __builder2.CloseComponent();
                    }
                    else
                    {
                        __builder2.OpenComponent<RaldaTor.AuthPages.Components.Buttons.SubmitButton>(94);
                        __builder2.AddComponentParameter(95, "button_name", "DISABLE");
                        __builder2.AddComponentParameter(96, "className", "disable-btn");
                        __builder2.AddComponentParameter(97, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => DisableProduct(product.Id)));
                        __builder2.CloseComponent();
                    }
                    __builder2.CloseElement();
                }
                ));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
        }
        #pragma warning restore 1998

    [Inject]
    private IJSRuntime JavaScript { get; set; }


    [Inject]
    private IDialogService DialogService { get; set; }


    /// <summary>
    /// All product reads and writes on this page go through this service.
    /// </summary>
    [Inject]
    private RaldaTor.Services.ClientNest.ClientMasterProductService.IClientMasterProductService ClientMasterProductService { get; set; }


    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Remembers the last page size chosen in the table, and is used only to restore Take when the
    /// search text is cleared.
    /// </summary>
    private int RowsPerPage { get; set; } = 10;
    /// <summary>
    /// Set from the Count of each service response and passed to the table as its total.
    /// </summary>
    private int TotalItems { get; set; } = 0;

    /// <summary>
    /// Holds the last search text. The paging handlers check it to decide between SearchProduct and
    /// GetAllProductPaginated, while Paginated.SearchValue is what the search query receives.
    /// </summary>
    public string TextValue { get; set; } = string.Empty;



    /// <summary>
    /// One instance is created here and never replaced. Every handler mutates its Skip, Take and
    /// SearchValue, and every fetch sends it, so paging and search settings carry over between
    /// calls.
    /// </summary>
    private RaldaTor.Shared.Response.GetPaginatedDTO Paginated = new();


    /// <summary>
    /// Replaced wholesale by each fetch, never modified in place.
    /// </summary>
    private List<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> GetMasterProducts = new List<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct>();
    /// <summary>
    /// This single object is passed to every create and edit dialog, since the field is never
    /// reassigned.
    /// </summary>
    private RaldaTor.Shared.DTOs.MasterProductDTO.CreateMasterProduct createMasterProduct = new RaldaTor.Shared.DTOs.MasterProductDTO.CreateMasterProduct();

    /// <summary>
    /// Controls the full-page skeleton, and is only true until the first fetch finishes.
    /// </summary>
    private bool loadingProgress = true;
    /// <summary>
    /// Passed to the table. Each handler sets it to true before a fetch and back to false
    /// afterwards.
    /// </summary>
    private bool tableLoading = true;




    /// <summary>
    /// Loads the first page and then calls the JavaScript function TablePaginate. Blazor renders
    /// after the first incomplete await, so the skeleton shows while the data is loading.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        //For Table Skeleton Loading State
        loadingProgress = true;
        tableLoading = true;


        // The first request sends Paginated as it was constructed; RowsPerPage is not copied into
        // Take here.
        RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> productResponse = await ClientMasterProductService.GetAllProductPaginated(Paginated!);

        TotalItems = productResponse.Count;
        GetMasterProducts = productResponse.ResponseData;

        // Runs only after the rows are assigned, and before the flags are cleared so the real
        // table can render.
        await JavaScript.InvokeVoidAsync("TablePaginate");


        //End Of Table Skeleton Loading
        loadingProgress = false;
        tableLoading = false;

    }


    /// <summary>
    /// The first crumb is disabled with a placeholder href, and the second links to this page's
    /// route.
    /// </summary>
    private List<BreadcrumbItem> _items = new List<BreadcrumbItem>
             {
                 new BreadcrumbItem("Products", href: "#",disabled:true),
                 new BreadcrumbItem("Manage", href: "/all-products"),
             };


    /// <summary>
    /// Opens SingleMasterProduct in create mode, meaning no Id or singleProduct is given. It saves
    /// only when the dialog returns a CreateMasterProduct.
    /// </summary>
    private async Task CreateProduct()
    {
        var parameters = new DialogParameters();
        parameters.Add("createMasterProduct", createMasterProduct);



        // Uses an extra-extra-large, full-width dialog with a close button; the same options are
        // used for editing.
        var options = new DialogOptions { MaxWidth = MaxWidth.ExtraExtraLarge, FullWidth = true, CloseButton = true };

        // Awaiting Result waits until the dialog closes, and the empty title leaves the heading to
        // the dialog component.
        var result = await DialogService.Show<SingleMasterProduct>("", parameters, options).Result;

        // A null result, or data of any other type, skips both the save and the reload.
        if (result.Data != null)
        {
            if (result.Data is RaldaTor.Shared.DTOs.MasterProductDTO.CreateMasterProduct data)
            {
                await ClientMasterProductService.CreateMasterProduct(data);


                // Reloads with the unfiltered query whatever TextValue holds, keeping the current
                // Skip and Take.
                RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> listOfProducts = await ClientMasterProductService.GetAllProductPaginated(Paginated!);
                TotalItems = listOfProducts.Count;
                GetMasterProducts = listOfProducts.ResponseData;

            }
        }
    }


    /// <summary>
    /// Opens the same dialog as CreateProduct, prefilled with the selected row, and sends any
    /// returned CreateMasterProduct as an update.
    /// </summary>
    private async Task EditProduct(RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct payload)
    {
        var parameters = new DialogParameters();
        // The Id, the row DTO and the shared createMasterProduct object are all passed, so the
        // dialog gets both the existing values and the object used for form data.
        parameters.Add("Id", payload.Id);
        parameters.Add("singleProduct", payload);
        parameters.Add("createMasterProduct", createMasterProduct);



        var options = new DialogOptions { MaxWidth = MaxWidth.ExtraExtraLarge, FullWidth = true, CloseButton = true };

        var result = await DialogService.Show<SingleMasterProduct>("", parameters, options).Result;

        if (result.Data != null)
        {
            if (result.Data is RaldaTor.Shared.DTOs.MasterProductDTO.CreateMasterProduct data)
            {
                // The product to update is identified by the row's Id, not by anything inside the
                // returned data.
                await ClientMasterProductService.UpdateMasterProduct(payload.Id, data);


                RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> listOfProducts = await ClientMasterProductService.GetAllProductPaginated(Paginated!);
                TotalItems = listOfProducts.Count;
                GetMasterProducts = listOfProducts.ResponseData;

            }
        }
    }



    /// <summary>
    /// Asks for confirmation through ApprovalDialog, then enables the product and refreshes the
    /// rows if the service reports a change.
    /// </summary>
    private async Task EnableProduct(int id)
    {
        var parameters = new DialogParameters();
        parameters.Add("ContentText", "Are you sure you want enable this product?");
        parameters.Add("ButtonText", "Yes");
        parameters.Add("Color", Color.Success);



        var result = await DialogService.Show<AuthPages.Components.Dialog.ApprovalDialog>("Enable Product", parameters).Result;

        if (result.Data != null)
        {
            object data = result.Data;

            // Only a boolean true counts as confirmation; false or any other type does nothing.
            if (data is bool responseResult && responseResult is true)
            {
                int updated = await ClientMasterProductService.EnableProduct(id);

                // A result of zero or less is treated as no change, and the table keeps its
                // current rows.
                if(updated > 0)
                {
                    RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> listOfProducts = await ClientMasterProductService.GetAllProductPaginated(Paginated!);

                    TotalItems = listOfProducts.Count;
                    GetMasterProducts = listOfProducts.ResponseData;
                }

            }
        }
    }



    /// <summary>
    /// Mirrors EnableProduct, with disable wording and the DisableProduct service call.
    /// </summary>
    private async Task DisableProduct(int id)
    {
        var parameters = new DialogParameters();
        parameters.Add("ContentText", "Are you sure you want disable this product?");
        parameters.Add("ButtonText", "Yes");
        parameters.Add("Color", Color.Success);



        var result = await DialogService.Show<AuthPages.Components.Dialog.ApprovalDialog>("Disable Product", parameters).Result;

        if (result.Data != null)
        {
            object data = result.Data;

            if (data is bool responseResult && responseResult is true)
            {
                // As with enabling, the reload below depends on this count being above zero.
                int updated = await ClientMasterProductService.DisableProduct(id);


                if (updated > 0)
                {

                    RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> listOfProducts = await ClientMasterProductService.GetAllProductPaginated(Paginated!);

                    TotalItems = listOfProducts.Count;
                    GetMasterProducts = listOfProducts.ResponseData;
                }
            }
        }
    }




    //Handle Update The Table States
    private async void HandleRowsPerPageChangedInRazor(Client.Response.TableStates state)
    {
        // This handler is async void, so the table cannot await it. The explicit StateHasChanged
        // at the end is what shows the new rows and clears the loading state.
        tableLoading = true;

        RowsPerPage = state.PageSize;
        // Skip is the page index times the page size. For example, Page 2 with PageSize 25 gives
        // Skip 50 and Take 25.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;

        // A blank or whitespace TextValue selects the unfiltered list, and otherwise the search
        // query runs with the SearchValue already stored in Paginated.
        RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> listOfProducts = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientMasterProductService.GetAllProductPaginated(Paginated!)
            : await ClientMasterProductService.SearchProduct(Paginated!);


        TotalItems = listOfProducts.Count;
        GetMasterProducts = listOfProducts.ResponseData;


        tableLoading = false;

        StateHasChanged();

    }




    /// <summary>
    /// Stores the text, then either runs a search from the first match or restores the unfiltered
    /// first page. Like the other table handlers, it is async void and ends with StateHasChanged.
    /// </summary>
    private async void HandleSearchTextValue(string textValue)
    {
        // Stored before branching so that later paging and page-size events pick the matching
        // query.
        TextValue = textValue;

        if (!string.IsNullOrWhiteSpace(textValue))
        {
            tableLoading = true;

            // The search uses the same Paginated object, starting from the first match with the
            // current Take.
            Paginated.Skip = 0;
            // Only Skip and SearchValue change here; Take keeps whatever page size was last set,
            // so a search shows the same number of rows as the list.
            Paginated.SearchValue = textValue;

            RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> listOfProducts = await ClientMasterProductService.SearchProduct(Paginated!);

            TotalItems = listOfProducts.Count;
            GetMasterProducts = listOfProducts.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
        else
        {
            tableLoading = true;
            // Clearing the search returns to the first page. Take is reset from RowsPerPage, so a
            // page size chosen earlier still applies.
            Paginated.Skip = 0;
            Paginated.Take = RowsPerPage;


            RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> listOfProducts = await ClientMasterProductService.GetAllProductPaginated(Paginated!);
            TotalItems = listOfProducts.Count;
            GetMasterProducts = listOfProducts.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }

    }



    /// <summary>
    /// Handles page navigation using the same Skip and Take arithmetic as the page-size handler,
    /// without updating RowsPerPage.
    /// </summary>
    private async void HandlePaginatedBtn(Client.Response.TableStates state)
    {
        tableLoading = true;

        // For example, Page 3 with PageSize 10 gives Skip 30 and Take 10.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;


        // The current TextValue decides whether the new page comes from the search results or from
        // the full list.
        RaldaTor.Shared.Response.PaginatedTableResponse<RaldaTor.Shared.DTOs.MasterProductDTO.GetMasterProduct> products = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientMasterProductService.GetAllProductPaginated(Paginated!)
            : await ClientMasterProductService.SearchProduct(Paginated!);

        TotalItems = products.Count;
        GetMasterProducts = products.ResponseData;


        tableLoading = false;
        // Needed because the table cannot await this async void handler, so nothing else
        // re-renders after the fetch completes.
        StateHasChanged();


    }
    }
}


#pragma warning restore 1591
