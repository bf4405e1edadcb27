/*
 * Lists admin-role users in a paged table at /all-franchisees for signed-in users, loading each
 * page from the user management service. One GetPaginatedDTO instance is shared and mutated by
 * every handler, so Skip, Take, SearchValue and role carry over from one call to the next. Page
 * and page-size changes call the search endpoint or the plain listing depending on whether
 * TextValue holds text, which only the search handler sets. A row action opens the AddBranch
 * dialog for a user id.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientUserManagementService;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;
using RaldaTor.Shared.DTOs.AuthDTO;
using RaldaTor.Shared.DTOs.UserManagementDTO;

namespace  RaldaTor.AuthPages.UserManagement;

[Route("/all-franchisees")]
[Authorize]

public partial class AllFranchisees
{
    [Inject] private IJSRuntime JavaScript { get; set; } = null!;
    [Inject] private IDialogService DialogService { get; set; }
    [Inject] private IClientUserManagementService ClientUserManagementService { get; set; } = null!;
    [Inject] private NavigationManager NavigationManager { get; set; }

    private int RowsPerPage {get; set;} = 5;
    private int TotalItems {get; set;}
    public string TextValue {get; set; } = string.Empty;

    /// <summary>
    /// Shared request state; every fetch sends this same object after setting its fields.
    /// </summary>
    private GetPaginatedDTO Paginated = new();

    private List<GetUsersDTO> GetUsersDTO = new();

    private  CreateBranchDTO createBranch = new();
    private bool loadingProgress = true;
    private bool tableLoading = true;


    /// <summary>
    /// Both loading flags start true so the first render shows progress until the first page and
    /// the TablePaginate script call finish.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        tableLoading = true;
         Paginated.UserRole = UserRole.Admin;
        var Users = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
        // TotalItems takes the response Count, which drives the table's page count.
        TotalItems = Users.Count;
        GetUsersDTO = Users.ResponseData;
        await JavaScript.InvokeVoidAsync("TablePaginate");
        loadingProgress = false;
        tableLoading = false;

    }


     /// <summary>
     /// The "Franchisees" crumb is created disabled; only "Manage" is a link.
     /// </summary>
     private List<BreadcrumbItem> _items = new()
    {
        new BreadcrumbItem("Franchisees", "#", true),
        new BreadcrumbItem("Manage", "/all-franchisees", false)
    };


    /// <summary>
    /// Passes the user id and this page's single CreateBranchDTO instance to the dialog, so the
    /// dialog receives the same object on each open.
    /// </summary>
    private async Task AddBranch(Guid userId)
    {
        var parameters = new DialogParameters();
        parameters.Add("userId", userId);
        parameters.Add("CreateBranchDTO",createBranch);

        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.Medium,
            FullWidth = true,
            CloseButton = true
        };
        var dialog = await DialogService.Show<RaldaTor.AuthPages.Branch.AddBranch>("", parameters, options).Result;
    }



    /// <summary>
    /// Rebuilds the request from the table state; for example, page 2 with size 5 gives Skip 10 and
    /// Take 5.
    /// </summary>
    private async void HandleRowsPerPageChangedInRazor(TableStates state)
    {
        tableLoading = true;
        RowsPerPage = state.PageSize;

        // Update the GetPaginatedDTO with the new Skip and Take values
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        Paginated.UserRole = UserRole.Admin;

        // A non-blank search box keeps paging within search results instead of the full list.
        var Response = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
            : await ClientUserManagementService.SearchUser(Paginated);
        TotalItems = Response.Count;
        GetUsersDTO = Response.ResponseData;
        tableLoading = false;
        // Requests a re-render so the new rows and the cleared loading flag appear.
        StateHasChanged();
    }

    private async void HandleSearchTextValue(string textValue)
    {
        TextValue = textValue;
        if(string.IsNullOrWhiteSpace(textValue) is false)
        {
            tableLoading = true;
            // The search starts at the first result and sends whatever Take the last page change left in Paginated.
            Paginated.Skip = 0;
            Paginated.SearchValue = textValue;
            Paginated.UserRole = UserRole.Admin;
            var response = await ClientUserManagementService.SearchUser(Paginated);
            TotalItems = response.Count;
            GetUsersDTO = response.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
        else
        {
            // Clearing the search goes back to the first page of the full list at the current
            // rows-per-page size.
            tableLoading = true;
            Paginated.Skip = 0;
            Paginated.Take = RowsPerPage;
            Paginated.UserRole = UserRole.Admin;
            var Response = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
            TotalItems = Response.Count;
            GetUsersDTO = Response.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Same request rebuild as the page-size handler: Skip is page index times page size.
    /// </summary>
    private async void HandlePaginatedBtn(TableStates state)
    {
        tableLoading = true;

        // Update the GetPaginatedDTO with the new Skip and Take values
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        Paginated.UserRole = UserRole.Admin;

        var Response = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
            : await ClientUserManagementService.SearchUser(Paginated);
        TotalItems = Response.Count;
        GetUsersDTO = Response.ResponseData;
        tableLoading = false;
        StateHasChanged();
    }
}
