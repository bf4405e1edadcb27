/*
 * Shows users with the warehouse supervisor role in a paginated, searchable table on an authorized
 * page. While loadingProgress is true the page renders only a skeleton. Otherwise it renders a
 * heading, breadcrumbs and a PaginatedTable wired to three callbacks. The first load fetches with
 * the shared Paginated request and then calls the TablePaginate script. The page, page-size and
 * search callbacks each change that same request object. Each then fetches either the full list or
 * search results, depending on whether TextValue is blank, replaces the rows and TotalItems, and
 * re-renders.
 */
using RaldaTor.AuthPages.Components.Table;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Authorization;
using RaldaTor.Services.ClientNest.ClientUserManagementService;
using RaldaTor.Shared.Response;
using MudBlazor;
using RaldaTor.Shared.DTOs.UserManagementDTO;
using Microsoft.JSInterop;
using RaldaTor.Client.Response;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Shared.Enum;
using Task = System.Threading.Tasks.Task;

namespace RaldaTor.AuthPages.UserManagement;

[Authorize]
[Route("/all-warehouse")]
public class AllWarehouse : ComponentBase
{
    [Inject] private IJSRuntime JavaScript { get; set; } = default!;
    [Inject] private IDialogService DialogService { get; set; } = default!;
    [Inject] private IClientUserManagementService ClientUserManagementService { get; set; } = default!;
    [Inject] private NavigationManager NavigationManager { get; set; } = default!;

    /// <summary>
    /// Rows handed to the table as Items; every fetch replaces the whole list.
    /// </summary>
    List<GetUsersDTO> GetUsersDTO = new();
    /// <summary>
    /// Changed only by the page-size handler. It restores Take when a search is cleared, so a
    /// cleared search shows this many rows.
    /// </summary>
    private int RowsPerPage { get; set; } = 5;
    /// <summary>
    /// One request object shared by every fetch. Skip, Take, UserRole and SearchValue persist
    /// between calls, so a value set by one handler carries into the next unless that handler
    /// overwrites it.
    /// </summary>
    private GetPaginatedDTO Paginated = new();
    /// <summary>
    /// Gates the whole page and is only turned off once, after the first load; later fetches show
    /// progress through tableLoading instead.
    /// </summary>
    private bool loadingProgress = true;
    private bool tableLoading = true;
    private int TotalItems { get; set; }
    /// <summary>
    /// Last text received from the search bar. When it is not blank, the paging and page-size
    /// handlers fetch through SearchUser instead of the full list.
    /// </summary>
    public string TextValue {get;set;} = string.Empty;

    //Views
    private List<BreadcrumbItem> _items =
[
        new BreadcrumbItem("Warehouse", href: "#", disabled: true),
        new BreadcrumbItem("Manage", href: "/all-warehouse", disabled: false),
    ];

    /// <summary>
    /// The render tree is built by hand. The sequence numbers let the diff match frames between
    /// renders, so each one must stay fixed to its position when editing.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Returning here means nothing below is built until the first load finishes.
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
        builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(6, "USERS")));
        builder.CloseComponent();

        builder.OpenComponent<MudBreadcrumbs>(7);
        builder.AddComponentParameter(8, "Items", _items);
        builder.AddComponentParameter(9, "Class", "ml-n2 mb-n5");
        builder.CloseComponent();

        builder.AddMarkupContent(10, "\n\n        ");

        // The table raises RowsPerPageChanged, SearchBar and Paginated back to this page and
        // receives TotalItems, the loading flag and the current rows.
        builder.OpenComponent<PaginatedTable<GetUsersDTO>>(11);
        builder.AddComponentParameter(12, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
        builder.AddComponentParameter(13, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
        builder.AddComponentParameter(14, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
        builder.AddComponentParameter(16, "TotalItems", TotalItems);
        builder.AddComponentParameter(17, "tableLoading", tableLoading);
        builder.AddComponentParameter(18, "Title", "USER");
        builder.AddComponentParameter(19, "Items", GetUsersDTO);
        builder.AddComponentParameter(21, "TableHeader", (RenderFragment)(header =>
        {
            header.AddMarkupContent(22, "<th class=\"text-center\">Name</th>\n                ");
            header.AddMarkupContent(23, "<th class=\"text-center\">Address</th>\n                ");
            header.AddMarkupContent(24, "<th class=\"text-center\">Contact</th>\n                ");
            header.AddMarkupContent(25, "<th class=\"text-center\">Email</th>\n                ");
            header.AddMarkupContent(26, "<th class=\"text-center\">Attendance Pin</th>");
        }));
        // Builds one row's cells per user in the same order as the header cells. Each cell's
        // data-title names its column.
        builder.AddComponentParameter(27, "RowTemplate", (RenderFragment<GetUsersDTO>)(users => row =>
        {
            row.OpenElement(28, "td");
            row.AddAttribute(29, "data-title", "Name");
            row.AddAttribute(30, "class", "py-sm-5 py-3 text-end text-sm-center");
            // The Name cell joins FirstName and LastName with a single space.
            row.AddContent(31, users.FirstName);
            row.AddContent(32, " ");
            row.AddContent(33, users.LastName);
            row.CloseElement();
            row.AddMarkupContent(34, "\n                ");

            row.OpenElement(35, "td");
            row.AddAttribute(36, "data-title", "Address");
            row.AddAttribute(37, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddAttribute(38, "style", "white-space: normal !important; min-width: 250px !important");
            row.AddContent(39, users.Address);
            row.CloseElement();
            row.AddMarkupContent(40, "\n                ");

            row.OpenElement(41, "td");
            row.AddAttribute(42, "data-title", "Contact");
            row.AddAttribute(43, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(44, users.Phone);
            row.CloseElement();
            row.AddMarkupContent(45, "\n                ");

            row.OpenElement(46, "td");
            row.AddAttribute(47, "data-title", "Email");
            row.AddAttribute(48, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(49, users.Email);
            row.CloseElement();
            row.AddMarkupContent(50, "\n                ");

            row.OpenElement(51, "td");
            row.AddAttribute(52, "data-title", "Attendance Pin");
            row.AddAttribute(53, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(54, users.AttendancePin);
            row.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    #region Loaders
    /// <summary>
    /// Sets only UserRole before fetching, so the first page uses whatever Skip and Take the new
    /// request object starts with.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        tableLoading = true;
        Paginated.UserRole = UserRole.WareHouseSupervisor;
        var response = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
        TotalItems = response.Count;
        GetUsersDTO = response.ResponseData;

        // Awaited before the flags are cleared, so the skeleton stays up until the script call
        // returns.
        await JavaScript.InvokeVoidAsync("TablePaginate");
        
        loadingProgress = false;
        tableLoading = false;
    }
    #endregion
    /// <summary>
    /// Because this is async void, the callback's automatic re-render happens at the first await,
    /// before the data arrives. The StateHasChanged call at the end is what shows the new rows.
    /// </summary>
    private async void HandleRowsPerPageChangedInRazor(TableStates state) {
        tableLoading = true;
        RowsPerPage = state.PageSize;

        // Page is multiplied by page size, so a zero-based page 2 of size 10 gives Skip 20 and
        // Take 10.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;

        Paginated.UserRole = UserRole.WareHouseSupervisor;
        // With search text present, SearchUser runs with the SearchValue stored by the last
        // non-blank search, so paging stays inside the filtered results.
        var response = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
            : await ClientUserManagementService.SearchUser(Paginated);
        TotalItems = response.Count;
        GetUsersDTO = response.ResponseData;

        tableLoading = false;
        StateHasChanged();
    }
      
    //Search
    private async void HandleSearchTextValue(string textValue)
    {
        // Stored before branching so that later paging knows whether a search is active.
        TextValue = textValue;
        if (!string.IsNullOrWhiteSpace(textValue)){   
            tableLoading = true;
            Paginated.SearchValue = textValue;
            Paginated.Skip = 0;

            Paginated.UserRole = UserRole.WareHouseSupervisor;
            // Search starts at the first row and reuses the Take left by the last paging or
            // page-size change.
            var response = await ClientUserManagementService.SearchUser(Paginated);
            TotalItems = response.Count;
            GetUsersDTO = response.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
        else{
            // Clearing the search returns to the first page of the full list, with Take reset to
            // RowsPerPage. SearchValue is left as it was, but GetAllUsersPaginated is the call
            // used here.
            tableLoading = true;
            Paginated.Skip = 0;
            Paginated.Take = RowsPerPage;
            Paginated.UserRole = UserRole.WareHouseSupervisor;
            var response = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
            TotalItems = response.Count;
            GetUsersDTO = response.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
    }
    //Pagination
    private async void HandlePaginatedBtn(TableStates state){
        // Uses the same skip calculation and the same list-or-search choice as the page-size
        // handler.
        tableLoading = true;
        // For example, page 0 with size 5 gives Skip 0 and Take 5, and page 3 gives Skip 15.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;

        Paginated.UserRole = UserRole.WareHouseSupervisor;
        var response = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
            : await ClientUserManagementService.SearchUser(Paginated);
        TotalItems = response.Count;
        GetUsersDTO = response.ResponseData;

        tableLoading = false;
        // Needed for the same reason as in the page-size handler: the async void callback returns
        // before the fetch completes.
        StateHasChanged();
    }   
}
