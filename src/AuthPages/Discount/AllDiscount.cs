/*
 * Renders an authorized page listing discounts in a paged, searchable table, with buttons to add,
 * edit, enable and disable discounts. The page builds its render tree by hand. Every fetch goes
 * through one shared Paginated object that holds Skip, Take and the search value. Each fetch
 * result replaces both TotalItems and the GetDiscountDTO list. Add and edit open a SingleDiscount
 * dialog, while enable and disable ask for a yes/no through an ApprovalDialog. Every action that
 * changes data refetches the current page through the same Paginated state.
 */
using RaldaTor.AuthPages.Components.Table;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using System.Collections.Generic;
using RaldaTor.AuthPages.Components;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientDiscountService;
using RaldaTor.Shared.DTOs.DiscountDTO;
using RaldaTor.Shared.Response;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Discount
{
    /// <summary>
    /// Only authorized users reach this component, and it is served at the /all-discounts route.
    /// </summary>
    [Authorize]
    [Route("/all-discounts")]
    public class AllDiscount : ComponentBase
    {
        [Inject] private IJSRuntime JavaScript { get; set; } = default!;
        [Inject] private IDialogService DialogService { get; set; } = default!;
        [Inject] private IClientDiscountService ClientDiscountService { get; set; } = default!;
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;

        /// <summary>
        /// Holds the page size last reported by the table, starting at 5, so that clearing the
        /// search can restore Take to it.
        /// </summary>
        private int RowsPerPage { get; set; } = 5;
        /// <summary>
        /// Holds the current search text; the paging handlers call the search endpoint whenever it
        /// is not blank.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;

        /// <summary>
        /// Holds the one paging and search state sent with every fetch, so its Skip, Take and
        /// SearchValue carry over between calls.
        /// </summary>
        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        /// <summary>
        /// Passed into the add and edit dialogs, and replaced with a fresh instance only after a
        /// save goes through.
        /// </summary>
        private CreateDiscountDTO createDiscountDTO = new CreateDiscountDTO();

        /// <summary>
        /// Holds the rows of the current page, replaced wholesale by each fetch and handed to the
        /// table as Items.
        /// </summary>
        private List<GetDiscountDTO> GetDiscountDTO = new List<GetDiscountDTO>();

        /// <summary>
        /// While true the whole page shows only a skeleton; it is cleared once the first load ends.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Passed to the table so it can show its own loading state during later fetches.
        /// </summary>
        private bool tableLoading = true;

        /// <summary>
        /// The third argument marks the first crumb as disabled, so only "Manage" is a live link.
        /// </summary>
        private List<BreadcrumbItem> _items = new()
        {
            new BreadcrumbItem("Discount", href: "#", true),
            new BreadcrumbItem("Manage", href: "/all-discounts", false),
        };

        /// <summary>
        /// Sequence numbers are fixed constants, so the renderer can match each frame against the
        /// one from the previous render when it diffs.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returns early, so nothing else is built until OnInitializedAsync clears the flag.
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
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(title => title.AddContent(6, "DISCOUNT")));
            builder.CloseComponent();

            builder.OpenComponent<MudBreadcrumbs>(7);
            builder.AddComponentParameter(8, "Items", _items);
            builder.AddComponentParameter(9, "Class", "ml-n2");
            builder.CloseComponent();

            builder.AddMarkupContent(10, "\n\n        ");

            builder.OpenComponent<CreateButton>(11);
            builder.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create(this, AddDiscount));
            builder.AddComponentParameter(13, "className", "create-btn");
            builder.AddComponentParameter(14, "button_name", "Add Discount");
            builder.CloseComponent();

            builder.AddMarkupContent(15, "\n\n        ");

            // These nine header cells (seven labelled and two blank) line up with the nine td
            // cells that each row emits, and with THCount below.
            RenderFragment headerContent = header =>
            {
                header.AddMarkupContent(27, "<th class=\"text-center\">Id</th>\n                ");
                header.AddMarkupContent(28, "<th class=\"text-center\">Code</th>\n                ");
                header.AddMarkupContent(29, "<th class=\"text-center\">Discount Type</th>\n                ");
                header.AddMarkupContent(30, "<th class=\"text-center\">Amount</th>\n                ");
                header.AddMarkupContent(31, "<th class=\"text-center\">Percentage</th>\n                ");
                header.AddMarkupContent(32, "<th class=\"text-center\">Start</th>\n                ");
                header.AddMarkupContent(33, "<th class=\"text-center\">End</th>\n                <th></th>\n                <th></th>");
            };

            // Runs once per item; each button lambda captures its own discount, so it acts on that
            // row's Id.
            RenderFragment<GetDiscountDTO> rowContent = discount => row =>
            {
                row.OpenElement(35, "td");
                row.AddAttribute(36, "data-title", "ID");
                row.AddAttribute(37, "class", "py-sm-5 py-3 text-end text-sm-center");
                row.AddContent(38, discount.Id);
                row.CloseElement();
                row.AddMarkupContent(39, "\n                ");

                row.OpenElement(40, "td");
                row.AddAttribute(41, "data-title", "Code");
                row.AddAttribute(42, "class", "py-sm-5 py-3 text-end text-sm-center");
                row.AddContent(43, discount.Code);
                row.CloseElement();
                row.AddMarkupContent(44, "\n                ");

                row.OpenElement(45, "td");
                row.AddAttribute(46, "data-title", "Discount Type");
                row.AddAttribute(47, "class", "py-sm-5 py-3 text-end text-sm-center");
                row.AddContent(48, discount.DiscType);
                row.CloseElement();
                row.AddMarkupContent(49, "\n                ");

                row.OpenElement(50, "td");
                row.AddAttribute(51, "data-title", "Amount");
                row.AddAttribute(52, "class", "py-sm-5 py-3 text-end text-sm-center");
                row.AddContent(53, "P ");
                // N2 always gives two decimals with the current culture's group separator, so an
                // Amount of 1234.5 shows as "P 1,234.50".
                row.AddContent(54, string.Format("{0:N2}", discount.Amount));
                row.CloseElement();
                row.AddMarkupContent(55, "\n                ");

                row.OpenElement(56, "td");
                row.AddAttribute(57, "data-title", "Percentage");
                row.AddAttribute(58, "class", "py-sm-5 py-3 text-end text-sm-center");
                // N0 rounds to a whole number, so a Percentage of 12.6 shows as "13%".
                row.AddContent(59, string.Format("{0:N0}", discount.Percentage));
                row.AddContent(60, "%");
                row.CloseElement();
                row.AddMarkupContent(61, "\n                ");

                row.OpenElement(62, "td");
                row.AddAttribute(63, "data-title", "Start");
                row.AddAttribute(64, "class", "py-sm-5 py-3 text-end text-sm-center");
                // From and To must hold values, because .Value on a null nullable throws during
                // rendering.
                row.AddContent(65, discount.From.Value.ToString("MM/dd/yyyy"));
                row.CloseElement();
                row.AddMarkupContent(66, "\n                ");

                row.OpenElement(67, "td");
                row.AddAttribute(68, "data-title", "End");
                row.AddAttribute(69, "class", "py-sm-5 py-3 text-end text-sm-center");
                row.AddContent(70, discount.To.Value.ToString("MM/dd/yyyy"));
                row.CloseElement();
                row.AddMarkupContent(71, "\n                ");

                row.OpenElement(72, "td");
                row.AddAttribute(73, "class", "text-end text-sm-start");
                row.OpenComponent<IconButton>(74);
                row.AddComponentParameter(75, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
                row.AddComponentParameter(76, "className", "edit-icon");
                row.AddComponentParameter(77, "tooltip", "Edit Discount");
                // EditDiscount returns a Task, so the framework awaits it and re-renders when it
                // finishes.
                row.AddComponentParameter(78, "OnClick", EventCallback.Factory.Create(this, () => EditDiscount(discount)));
                row.CloseComponent();
                row.CloseElement();
                row.AddMarkupContent(79, "\n                ");

                row.OpenElement(80, "td");
                row.AddAttribute(81, "class", "text-end text-sm-start");
                // Shows exactly one toggle: ENABLE for an inactive discount and DISABLE for an
                // active one.
                if (!discount.IsActive)
                {
                    row.OpenComponent<SubmitButton>(82);
                    row.AddComponentParameter(83, "button_name", "ENABLE");
                    row.AddComponentParameter(84, "className", "enable-btn");
                    row.AddComponentParameter(85, "OnClick", EventCallback.Factory.Create(this, () => EnableDiscount(discount.Id)));
                    row.CloseComponent();
                }
                else
                {
                    row.OpenComponent<SubmitButton>(86);
                    row.AddComponentParameter(87, "button_name", "DISABLE");
                    row.AddComponentParameter(88, "className", "disable-btn");
                    row.AddComponentParameter(89, "OnClick", EventCallback.Factory.Create(this, () => DisableDiscount(discount.Id)));
                    row.CloseComponent();
                }
                row.CloseElement();
            };

            // The table reports paging, page-size and search changes back through these three
            // callbacks.
            builder.OpenComponent<PaginatedTable<GetDiscountDTO>>(16);
            builder.AddComponentParameter(17, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            builder.AddComponentParameter(18, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            builder.AddComponentParameter(19, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            // Must equal the number of header cells above.
            builder.AddComponentParameter(20, "THCount", 9);
            // Total count from the last fetch, which the table uses to work out its pages.
            builder.AddComponentParameter(21, "TotalItems", TotalItems);
            builder.AddComponentParameter(22, "tableLoading", tableLoading);
            builder.AddComponentParameter(23, "Title", "DISCOUNT");
            builder.AddComponentParameter(24, "Items", GetDiscountDTO);
            builder.AddComponentParameter(26, "TableHeader", headerContent);
            builder.AddComponentParameter(34, "RowTemplate", rowContent);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Fetches the first page with the initial Paginated values. The skeleton stays up until
        /// the data is assigned and the TablePaginate script call has finished.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;

            var discountDetails = await ClientDiscountService.GetAllDiscountPaginated(Paginated);
            TotalItems = discountDetails.Count;
            GetDiscountDTO = discountDetails.ResponseData;

            // Runs after the data is assigned but before the loading flags are cleared.
            await JavaScript.InvokeVoidAsync("TablePaginate");

            loadingProgress = false;
            tableLoading = false;
        }

        /// <summary>
        /// Opens the discount dialog with the shared createDiscountDTO. The list is refetched only
        /// when the dialog returns a CreateDiscountDTO. On cancel, or on any other result, nothing
        /// is saved and the same instance is reused next time.
        /// </summary>
        private async Task AddDiscount()
        {
            DialogParameters parameters = new DialogParameters();
            parameters.Add("createDiscountDTO", createDiscountDTO);

            var options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = true };

            var dialog = DialogService.Show<SingleDiscount>("", parameters, options);
            var result = await dialog.Result;

            if (result.Data != null)
            {
                // Yields null when the dialog returns data of another type, which skips the save.
                var data = result.Data as CreateDiscountDTO;

                if (data != null) 
                { 
                    await ClientDiscountService.CreateDiscount(data);

                    // Replaced only after a create, so the next Add dialog starts from a new,
                    // empty object.
                    createDiscountDTO = new CreateDiscountDTO();
                    // Reuses the current Skip, Take and SearchValue. This call always hits the
                    // unfiltered list endpoint, even while a search is active.
                    var getDiscountDetails = await ClientDiscountService.GetAllDiscountPaginated(Paginated);
                    TotalItems = getDiscountDetails.Count;
                    GetDiscountDTO = getDiscountDetails.ResponseData;
                }
            }
        }

        private int TotalItems { get; set; }
        /// <summary>
        /// Opens the same dialog as AddDiscount, this time also passing the row's Id and its
        /// current values. It updates by payload.Id only when a CreateDiscountDTO comes back, and
        /// then refetches the current page.
        /// </summary>
        private async Task EditDiscount(GetDiscountDTO payload)
        {
            var parameters = new DialogParameters();
            parameters.Add("Id", payload.Id);
            parameters.Add("getDiscountDTO", payload);
            parameters.Add("createDiscountDTO", createDiscountDTO);

            var options = new DialogOptions { MaxWidth = MaxWidth.Large, FullWidth = true, CloseButton = true };

            var dialog = DialogService.Show<SingleDiscount>("", parameters, options);
            var result = await dialog.Result;

            if (result.Data != null)
            {
                var data = result.Data as CreateDiscountDTO;
                if (data != null)
                { 
                    await ClientDiscountService.UpdateDiscount(payload.Id, data);

                    createDiscountDTO = new CreateDiscountDTO();
                    var paginatedDiscountDetails = await ClientDiscountService.GetAllDiscountPaginated(Paginated);
                    TotalItems = paginatedDiscountDetails.Count;
                    GetDiscountDTO = paginatedDiscountDetails.ResponseData;
                }
            }
        }

        /// <summary>
        /// Asks for confirmation and then enables the discount. The page is refetched only when the
        /// service returns a value above zero; otherwise the table is left as it was.
        /// </summary>
        private async Task EnableDiscount(int id)
        {
            var parameters = new DialogParameters();
            parameters.Add("ContentText", "Are you sure you want enable this discount?");
            parameters.Add("ButtonText", "Yes");
            parameters.Add("Color", Color.Success);

            var dialog = DialogService.Show<ApprovalDialog>("Enable Discount", parameters);
            var result = await dialog.Result;

            // Proceeds only on a boolean true; a cancelled dialog or a non-bool result does
            // nothing.
            if (result.Data is bool isconfirmed && isconfirmed)
            {
                var confirmUpdate = await ClientDiscountService.EnableDiscount(id);

                if (confirmUpdate > 0) 
                { 
                    var paginatedDiscountDetails = await ClientDiscountService.GetAllDiscountPaginated(Paginated);
                    TotalItems = paginatedDiscountDetails.Count;
                    GetDiscountDTO = paginatedDiscountDetails.ResponseData;
                }
            }
        }

        /// <summary>
        /// Works the same way as EnableDiscount but calls DisableDiscount, and again refetches only
        /// when the returned value is above zero.
        /// </summary>
        private async Task DisableDiscount(int id)
        {
            var parameters = new DialogParameters();
            parameters.Add("ContentText", "Are you sure you want disable this discount?");
            parameters.Add("ButtonText", "Yes");
            parameters.Add("Color", Color.Success);

            var dialog = DialogService.Show<ApprovalDialog>("Disable Discount", parameters);
            var result = await dialog.Result;

            if (result.Data is bool isconfirmed && isconfirmed)
            {
                var confirmUpdate = await ClientDiscountService.DisableDiscount(id);

                if (confirmUpdate > 0) 
                { 
                    var paginatedDiscountDetails = await ClientDiscountService.GetAllDiscountPaginated(Paginated);
                    TotalItems = paginatedDiscountDetails.Count;
                    GetDiscountDTO = paginatedDiscountDetails.ResponseData;
                }
            }
        }

        /// <summary>
        /// This handler is async void, so the event callback cannot await it. The render that
        /// follows the callback happens before the fetch finishes, which is why StateHasChanged is
        /// called explicitly at the end.
        /// </summary>
        async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;

            // Handle the event here
            RowsPerPage = state.PageSize;

            // Page is zero-based under this formula; for example, page 2 with a size of 5 gives
            // Skip 10 and Take 5.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // A non-blank TextValue routes the request to the search endpoint, so paging stays
            // inside the search results.
            var paginatedDiscountDetails = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientDiscountService.GetAllDiscountPaginated(Paginated)
                : await ClientDiscountService.SearchDiscount(Paginated);
            TotalItems = paginatedDiscountDetails.Count;
            GetDiscountDTO = paginatedDiscountDetails.ResponseData;

            tableLoading = false;

            StateHasChanged();
        }

        /// <summary>
        /// When the text is non-blank, it is stored and a search is run with the current Skip and
        /// Take. When the text is blank, the handler jumps back to the first page at RowsPerPage
        /// and loads the unfiltered list. Like the other async void handlers, it redraws through
        /// StateHasChanged once the fetch returns.
        /// </summary>
        async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;

                // SearchValue is left in Paginated afterwards, so later paging keeps this search
                // until the box is cleared.
                Paginated.SearchValue = textValue;
                var paginatedSearchResult = await ClientDiscountService.SearchDiscount(Paginated);
                TotalItems = paginatedSearchResult.Count;
                GetDiscountDTO = paginatedSearchResult.ResponseData;

                tableLoading = false;

                StateHasChanged();
            }
            else
            {
                tableLoading = true;

                // Resets to the first page; for example, with RowsPerPage at 10 this gives Skip 0
                // and Take 10.
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;
                var getDiscountDetails = await ClientDiscountService.GetAllDiscountPaginated(Paginated);
                TotalItems = getDiscountDetails.Count;
                GetDiscountDTO = getDiscountDetails.ResponseData;

                tableLoading = false;

                StateHasChanged();
            }
        }

        /// <summary>
        /// Handles page-button clicks and computes Skip and Take the same way as the page-size
        /// handler. It picks the search or list endpoint from TextValue.
        /// </summary>
        async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;

            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            var changePageStates = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientDiscountService.GetAllDiscountPaginated(Paginated)
                : await ClientDiscountService.SearchDiscount(Paginated);
            TotalItems = changePageStates.Count;
            GetDiscountDTO = changePageStates.ResponseData;

            tableLoading = false;

            // Needed because this async void handler finishes after the callback's own render has
            // already run.
            StateHasChanged();
        }
    }
}
