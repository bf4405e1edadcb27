/*
 * Shows a paged, searchable table of users with the CLIENT role. OnInitializedAsync loads the
 * first page through the user-management service, calls the JavaScript function TablePaginate,
 * then clears the loading flags so the render swaps the skeleton for PaginatedTable. The table
 * reports row-count changes, search text and page clicks through three callbacks. Each handler
 * rewrites the shared Paginated request and fetches again, using SearchUser when TextValue holds
 * non-blank text and GetAllUsersPaginated otherwise. The handlers then replace TotalItems and
 * GetUsersDTO and call StateHasChanged to redraw.
 */
using RaldaTor.AuthPages.Components.Table;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientUserManagementService;
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.UserManagementDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using EventCallback = Microsoft.AspNetCore.Components.EventCallback;

namespace RaldaTor.AuthPages.Clients
{
    [Authorize]
    [Route("/all-clients")]
    public class AllClientsServices : ComponentBase
    {
        [Inject] private IJSRuntime JavaScript { get; set; }
        [Inject] private IDialogService DialogService { get; set; }
        [Inject] private IClientUserManagementService ClientUserManagementService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }
        
        /// <summary>
        /// The total record count from the response's Count, which the table uses to size its
        /// pager; it is not the length of the current page list.
        /// </summary>
        private int TotalItems { get; set; }
        /// <summary>
        /// Starts at 5 and is updated only by the rows-per-page handler; clearing the search reads
        /// it back into Take.
        /// </summary>
        private int RowsPerPage { get; set; } = 5;
        /// <summary>
        /// The last search text; while it is non-blank, paging and row-count changes go through
        /// SearchUser instead of the full list.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;
       
        /// <summary>
        /// One request object shared by every handler and changed in place, so a field set by one
        /// handler, such as SearchValue, is still set on later calls. The first load sends it with
        /// only UserRole assigned and the DTO's default Skip and Take.
        /// </summary>
        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        private List<GetUsersDTO> GetUsersDTO = new List<GetUsersDTO>();
        private CreateBranchDTO createBranch = new CreateBranchDTO();
        /// <summary>
        /// While true, the render shows only the skeleton; it stays true until the first load
        /// finishes.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Passed to the table and set around every fetch, so the table can show its own busy state
        /// without hiding the page.
        /// </summary>
        private bool tableLoading = true;

        /// <summary>
        /// The first crumb is a disabled label and the second links back to this route.
        /// </summary>
        private List<BreadcrumbItem> _items = new List<BreadcrumbItem>
        {
            new BreadcrumbItem("Clients", href: "#", disabled: true),
            new BreadcrumbItem("Services", href: "/all-clients", disabled: false),

        };

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The early return draws the skeleton alone during the first load; once
            // OnInitializedAsync finishes, Blazor renders again and takes the full path below.
            if (loadingProgress)
            {
                __builder.OpenComponent<TableSkeletonLoading>(0);
                __builder.CloseComponent();
                return;
            }

            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");
            __builder.OpenComponent<MudText>(3);
            __builder.AddComponentParameter(4, "Typo", Typo.h4);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(6, "CLIENTS");
            }
            ));
            __builder.CloseComponent();
            __builder.OpenComponent<MudBreadcrumbs>(7);
            __builder.AddComponentParameter(8, "Items", _items);
            __builder.AddComponentParameter(9, "Class", "ml-n2 mb-n5");
            __builder.CloseComponent();
            __builder.AddMarkupContent(10, "\n\n        ");
            // THCount of 4 matches the four header cells in TableHeader and the four td cells that
            // RowTemplate emits per user.
            __builder.OpenComponent<PaginatedTable<GetUsersDTO>>(11);
            __builder.AddComponentParameter(12, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            __builder.AddComponentParameter(13, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            __builder.AddComponentParameter(14, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            __builder.AddComponentParameter(15, "THCount", 4);
            __builder.AddComponentParameter(16, "TotalItems", TotalItems);
            __builder.AddComponentParameter(17, "tableLoading", tableLoading);
            __builder.AddComponentParameter(18, "Title", "CLIENTS");
            __builder.AddComponentParameter(19, "Items", GetUsersDTO);
            __builder.AddComponentParameter(21, "TableHeader", (RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(22, "<th class=\"text-center\">Name</th>\n                ");
                __builder2.AddMarkupContent(23, "<th class=\"text-center\">Address</th>\n                ");
                __builder2.AddMarkupContent(24, "<th class=\"text-center\">Contact</th>\n                ");
                __builder2.AddMarkupContent(25, "<th class=\"text-center\">Email</th>");
            }
            ));
            // Runs once per GetUsersDTO item; the Name cell joins FirstName and LastName with one
            // space, so a user with no last name gets a trailing space.
            __builder.AddComponentParameter(26, "RowTemplate", (RenderFragment<GetUsersDTO>)((users) => (__builder2) =>
            {
                __builder2.OpenElement(27, "td");
                __builder2.AddAttribute(28, "data-title", "Name");
                __builder2.AddAttribute(29, "class", "py-sm-5 py-3 text-end text-sm-center");
                __builder2.AddContent(30, users.FirstName);
                __builder2.AddContent(31, " ");
                __builder2.AddContent(32, users.LastName);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(33, "\n                ");
                __builder2.OpenElement(34, "td");
                __builder2.AddAttribute(35, "data-title", "Address");
                __builder2.AddAttribute(36, "class", "py-sm-5 py-3 text-end text-sm-center");
                // The inline style lets long addresses wrap and keeps the column at least 250px
                // wide.
                __builder2.AddAttribute(37, "style", "white-space: normal !important; min-width: 250px !important");
                __builder2.AddContent(38, users.Address);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(39, "\n                ");
                __builder2.OpenElement(40, "td");
                __builder2.AddAttribute(41, "data-title", "Contact");
                __builder2.AddAttribute(42, "class", "py-sm-5 py-3 text-end text-sm-center");
                __builder2.AddContent(43, users.Phone);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(44, "\n                ");
                __builder2.OpenElement(45, "td");
                __builder2.AddAttribute(46, "data-title", "Email");
                __builder2.AddAttribute(47, "class", "py-sm-5 py-3 text-end text-sm-center");
                __builder2.AddContent(48, users.Email);
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        /// <summary>
        /// The results are assigned before the loading flags are cleared, so the first full render
        /// already has data.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;
            Paginated.UserRole = UserRole.CLIENT;
            var data = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
            TotalItems = data.Count;
            GetUsersDTO = data.ResponseData;

            // The function is called by name and must be defined in the page's scripts, otherwise
            // JSInterop throws and the flags below are never cleared.
            await JavaScript.InvokeVoidAsync("TablePaginate");

            loadingProgress = false;
            tableLoading = false;
        }

        /// <summary>
        /// Skip is Page times PageSize, so page 2 at 10 rows gives Skip 20 and Take 10. The new
        /// size is also kept in RowsPerPage for when a search is cleared.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            RowsPerPage = state.PageSize;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            Paginated.UserRole = UserRole.CLIENT;
            var data = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
                : await ClientUserManagementService.SearchUser(Paginated);
            TotalItems = data.Count;
            GetUsersDTO = data.ResponseData;
            tableLoading = false;
            // The results arrive after an await that outlives the callback's synchronous part, so
            // an explicit StateHasChanged is needed to show them.
            StateHasChanged();
        }

        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            // Non-blank text runs a search from the first page with whatever Take was last set; blank or
            // whitespace text returns to the first page of the full list.
            if (!String.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                // Skip goes back to 0 so a new search starts at its first page. SearchValue is
                // written only here, so later page or size changes that go through SearchUser
                // reuse this text.
                Paginated.Skip = 0;
                Paginated.SearchValue = textValue;
                Paginated.UserRole = UserRole.CLIENT;
                var data = await ClientUserManagementService.SearchUser(Paginated);
                TotalItems = data.Count;
                GetUsersDTO = data.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                tableLoading = true;
                Paginated.Skip = 0;
                // Take is restored from RowsPerPage, 5 unless the user changed the page size.
                Paginated.Take = RowsPerPage;
                Paginated.UserRole = UserRole.CLIENT;
                var data = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
                TotalItems = data.Count;
                GetUsersDTO = data.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Same Skip arithmetic as the rows-per-page handler, so page 3 at 5 rows gives Skip 15 and
        /// Take 5. RowsPerPage is left unchanged here.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            Paginated.UserRole = UserRole.CLIENT;
            var data = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
                : await ClientUserManagementService.SearchUser(Paginated);
            TotalItems = data.Count;
            GetUsersDTO = data.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
    }
}
