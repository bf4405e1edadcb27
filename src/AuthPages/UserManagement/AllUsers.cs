/*
 * Renders an authorized user-management page that lists users in a paged table and lets an
 * operator enable or disable each account. On initialization it fetches the first page through the
 * client user-management service and shows a skeleton until the data arrives. The table's
 * row-size, page and search callbacks all rewrite one shared Paginated request object. TextValue
 * decides whether a reload goes to the plain list request or the search request. Every load copies
 * the response's Count into TotalItems and its ResponseData into GetUsersDTO, and the render reads
 * those two fields back into the table.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RaldaTor.Shared.DTOs.UserManagementDTO;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Services.ClientNest.ClientUserManagementService;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.Client.Response;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.UserManagement
{
    /// <summary>
    /// The route attribute makes this component addressable at /all-users, and Authorize keeps
    /// unauthorized users from reaching it through the router.
    /// </summary>
    [Authorize]
    [Route("/all-users")]
    public class AllUsers : ComponentBase
    {

        /// <summary>
        /// Rendering has two states. While loadingProgress is set, only the skeleton is emitted.
        /// Otherwise the heading, breadcrumbs, create button and paginated table are emitted. The
        /// integer sequence numbers let the renderer match frames between renders, so each one must
        /// stay a fixed literal that is unique within this method.
        /// </summary>
        protected override void BuildRenderTree(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // loadingProgress is true only from construction until OnInitializedAsync finishes.
            // Later reloads toggle tableLoading instead, so the table stays on screen while it
            // refreshes.
            if (loadingProgress)
            {
                __builder.OpenComponent<global::RaldaTor.AuthPages.Components.Skeleton.TableSkeletonLoading>(0);
                __builder.CloseComponent();
            }
            else
            {
                __builder.OpenElement(1, "div");
                __builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");
                __builder.OpenComponent<global::MudBlazor.MudText>(3);
                __builder.AddComponentParameter(4, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.h4));
                __builder.AddAttribute(5, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.AddContent(6, "USERS");
                }
                ));
                __builder.CloseComponent();
                __builder.OpenComponent<global::MudBlazor.MudBreadcrumbs>(7);
                __builder.AddComponentParameter(8, "Items", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Collections.Generic.List<global::MudBlazor.BreadcrumbItem>>(_items));
                __builder.AddComponentParameter(9, "Class", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("ml-n2"));
                __builder.CloseComponent();
                __builder.AddMarkupContent(10, "\n\n        ");
                // AddUser is wired as the create button's click handler.
                __builder.OpenComponent<global::RaldaTor.AuthPages.Components.Buttons.CreateButton>(11);
                __builder.AddComponentParameter(12, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, AddUser)));
                __builder.AddComponentParameter(13, "className", "create-btn");
                __builder.AddComponentParameter(14, "button_name", "Add User");
                __builder.CloseComponent();
                __builder.AddMarkupContent(15, "\n\n        ");
                // The three callbacks wrap methods that return void, so the table cannot await
                // them. THCount of 6 matches the six header cells below: five labelled columns
                // plus one empty column for the action button.
                __builder.OpenComponent<global::RaldaTor.AuthPages.Components.Table.PaginatedTable<global::RaldaTor.Shared.DTOs.UserManagementDTO.GetUsersDTO>>(16);
                __builder.AddComponentParameter(17, "RowsPerPageChanged", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::RaldaTor.Client.Response.TableStates>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Action<global::RaldaTor.Client.Response.TableStates>>(HandleRowsPerPageChangedInRazor)));
                __builder.AddComponentParameter(18, "SearchBar", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::System.String>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Action<global::System.String>>(HandleSearchTextValue)));
                __builder.AddComponentParameter(19, "Paginated", global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<global::RaldaTor.Client.Response.TableStates>(this, global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Action<global::RaldaTor.Client.Response.TableStates>>(HandlePaginatedBtn)));
                __builder.AddComponentParameter(20, "THCount", 6);
                __builder.AddComponentParameter(21, "TotalItems", TotalItems);
                __builder.AddComponentParameter(22, "tableLoading", tableLoading);
                __builder.AddComponentParameter(23, "Title", "USER");
                __builder.AddComponentParameter(24, "Items", GetUsersDTO);
                __builder.AddComponentParameter(26, "TableHeader", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.AddMarkupContent(27, "<th class=\"text-center\">Name</th>\n                ");
                    __builder2.AddMarkupContent(28, "<th class=\"text-center\">Address</th>\n                ");
                    __builder2.AddMarkupContent(29, "<th class=\"text-center\">Contact</th>\n                ");
                    __builder2.AddMarkupContent(30, "<th class=\"text-center\">Email</th>\n                ");
                    __builder2.AddMarkupContent(31, "<th class=\"text-center\">Role</th>\n                <th></th>");
                }
                ));
                // Called once per item in GetUsersDTO. Each cell's data-title repeats its column
                // name, which lets stylesheet rules label cells when the table is stacked on
                // narrow screens.
                __builder.AddComponentParameter(32, "RowTemplate", (global::Microsoft.AspNetCore.Components.RenderFragment<global::RaldaTor.Shared.DTOs.UserManagementDTO.GetUsersDTO>)((global::RaldaTor.Shared.DTOs.UserManagementDTO.GetUsersDTO users) => (__builder2) =>
                {
                    __builder2.OpenElement(33, "td");
                    __builder2.AddAttribute(34, "data-title", "Name");
                    __builder2.AddAttribute(35, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(36, users.FirstName);
                    __builder2.AddContent(37, " ");
                    __builder2.AddContent(38, users.LastName);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(39, "\n                ");
                    __builder2.OpenElement(40, "td");
                    __builder2.AddAttribute(41, "data-title", "Address");
                    __builder2.AddAttribute(42, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddAttribute(43, "style", "white-space: normal !important; min-width: 250px !important");
                    __builder2.AddContent(44, users.Address);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(45, "\n                ");
                    __builder2.OpenElement(46, "td");
                    __builder2.AddAttribute(47, "data-title", "Contact");
                    __builder2.AddAttribute(48, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(49, users.Phone);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(50, "\n                ");
                    __builder2.OpenElement(51, "td");
                    __builder2.AddAttribute(52, "data-title", "Email");
                    __builder2.AddAttribute(53, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(54, users.Email);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(55, "\n                ");
                    __builder2.OpenElement(56, "td");
                    __builder2.AddAttribute(57, "data-title", "Role");
                    __builder2.AddAttribute(58, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(59, users.UserRole);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(60, "\n                ");
                    __builder2.OpenElement(61, "td");
                    __builder2.AddAttribute(62, "class", "text-end text-sm-start");
                    // isActive selects the single action offered: an inactive user gets ENABLE and
                    // an active user gets DISABLE. After a successful toggle and reload, the row
                    // flips to the other button.
                    if (!users.isActive)
                    {
                        __builder2.OpenComponent<global::RaldaTor.AuthPages.Components.Buttons.SubmitButton>(63);
                        __builder2.AddComponentParameter(64, "button_name", "ENABLE");
                        __builder2.AddComponentParameter(65, "className", "enable-btn");
                        // The lambda captures this row's UserId, so each button acts only on its
                        // own user.
                        __builder2.AddComponentParameter(66, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => EnableUser(users.UserId))));
                        __builder2.CloseComponent();
                    }
                    else
                    {
                        __builder2.OpenComponent<global::RaldaTor.AuthPages.Components.Buttons.SubmitButton>(67);
                        __builder2.AddComponentParameter(68, "button_name", "DISABLE");
                        __builder2.AddComponentParameter(69, "className", "disable-btn");
                        __builder2.AddComponentParameter(70, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.EventCallback>(global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, () => DisableUser(users.UserId))));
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
        #pragma warning disable 1591

        /// <summary>
        /// Passed to the table as the total number of matching records, taken from the response
        /// Count rather than from the length of the current page.
        /// </summary>
        private int TotalItems { get; set; }

        /// <summary>
        /// The first render happens at the first await while loadingProgress is still true, so the
        /// skeleton shows during the fetch. Both flags are cleared only after the data and the
        /// script call complete.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;
            // Uses whatever Skip and Take a freshly constructed GetPaginatedDTO carries, because
            // no handler has run yet.
            var response = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
            TotalItems = response.Count;
            GetUsersDTO = response.ResponseData;
            // Calls the page-level JavaScript function named TablePaginate through interop after
            // the data is assigned. If the script call throws, the flags stay set and the skeleton
            // remains.
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }

        private async Task AddUser()
        {
        }

        /// <summary>
        /// Asks for confirmation in an ApprovalDialog, then enables the account and reloads the
        /// list. The dialog's ContentText, ButtonText and Color parameters are passed by name, so
        /// they must match the dialog's parameter names.
        /// </summary>
        private async Task EnableUser(Guid userId)
        {
            var parameters = new DialogParameters();
            parameters.Add("ContentText", "Are you sure you want enable this user?");
            parameters.Add("ButtonText", "Yes");
            parameters.Add("Color", Color.Success);
            var dialog = DialogService.Show<ApprovalDialog>("Enable User", parameters);
            var result = await dialog.Result;
            // Only a bool true result proceeds. A cancelled dialog, a null Data or a non-bool
            // value leaves the account and the table untouched.
            if (result.Data is bool confirmed && confirmed)
            {
                // A result greater than zero counts as success. Zero or less skips the reload, so
                // the row keeps its old button.
                if (await ClientUserManagementService.EnableAccount(userId) > 0)
                {
                    // The reload goes through the list request with the current Paginated, even
                    // when a search term is active. Because this runs as an awaited EventCallback,
                    // the component re-renders after it returns without an explicit
                    // StateHasChanged.
                    var response = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
                    TotalItems = response.Count;
                    GetUsersDTO = response.ResponseData;
                }
            }
        }

        /// <summary>
        /// Same flow as EnableUser, with disable wording and DisableAccount. The same
        /// greater-than-zero rule decides whether to reload.
        /// </summary>
        private async Task DisableUser(Guid userId)
        {
            var parameters = new DialogParameters();
            parameters.Add("ContentText", "Are you sure you want disable this user?");
            parameters.Add("ButtonText", "Yes");
            parameters.Add("Color", Color.Success);
            var dialog = DialogService.Show<ApprovalDialog>("Disable User", parameters);
            var result = await dialog.Result;
            if (result.Data is bool confirmed && confirmed)
            {
                if (await ClientUserManagementService.DisableAccount(userId) > 0)
                {
                    var response = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
                    TotalItems = response.Count;
                    GetUsersDTO = response.ResponseData;
                }
            }
        }

        /// <summary>
        /// Because the table cannot await this handler, it sets tableLoading itself and calls
        /// StateHasChanged once the new data is in place. RowsPerPage is saved here so that
        /// clearing a search later restores this page size.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            RowsPerPage = state.PageSize;
            // Skip is the page index times the page size. For example, Page 2 with PageSize 5
            // gives Skip 10 and Take 5.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            // A non-blank TextValue means a search is active, so the search request is used.
            // Paginated.SearchValue still holds the term set by HandleSearchTextValue.
            var response = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
                : await ClientUserManagementService.SearchUser(Paginated);
            TotalItems = response.Count;
            GetUsersDTO = response.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }

        /// <summary>
        /// TextValue is stored first so that later paging and row-size changes know whether a
        /// search is in effect.
        /// </summary>
        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            // Blank or whitespace-only text is treated as clearing the search.
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                Paginated.SearchValue = textValue;
                Paginated.Skip = 0;
                // The search request sends the whole Paginated object, so Skip, reset to the first
                // page, and the current Take go along with SearchValue.
                var response = await ClientUserManagementService.SearchUser(Paginated);
                TotalItems = response.Count;
                GetUsersDTO = response.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                // Clearing returns to the first page with the last chosen RowsPerPage. If no
                // row-size change has happened yet, that is 5. SearchValue is left as it was, but
                // it is not consulted because TextValue is now blank.
                tableLoading = true;
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;
                var response = await ClientUserManagementService.GetAllUsersPaginated(Paginated);
                TotalItems = response.Count;
                GetUsersDTO = response.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Handles page changes the same way as the row-size handler, except that RowsPerPage is
        /// not updated. Example: Page 3 with PageSize 10 gives Skip 30 and Take 10.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            var response = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientUserManagementService.GetAllUsersPaginated(Paginated)
                : await ClientUserManagementService.SearchUser(Paginated);
            TotalItems = response.Count;
            GetUsersDTO = response.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }

        /// <summary>
        /// The four injected services are set by the framework before OnInitializedAsync runs.
        /// </summary>
        [Inject]
        private IJSRuntime JavaScript { get; set; }

        [Inject]
        private IDialogService DialogService { get; set; }

        [Inject]
        private IClientUserManagementService ClientUserManagementService { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Page size restored when a search is cleared. It is updated only by
        /// HandleRowsPerPageChangedInRazor.
        /// </summary>
        private int RowsPerPage { get; set; } = 5;

        /// <summary>
        /// Holds the last search text. Empty means unfiltered, and every paging handler branches on
        /// it.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;

        /// <summary>
        /// The single request object shared by all load paths. Each handler mutates it in place, so
        /// Skip, Take and SearchValue carry over from one call to the next.
        /// </summary>
        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        /// <summary>
        /// The current page of users, replaced wholesale on every load and handed to the table as
        /// Items.
        /// </summary>
        private List<GetUsersDTO> GetUsersDTO = new List<GetUsersDTO>();
        /// <summary>
        /// Starts true so the very first render shows the skeleton instead of an empty table.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Starts true and is passed to the table as tableLoading. Each load sets it to true before
        /// the request and back to false after the response is assigned.
        /// </summary>
        private bool tableLoading = true;

        /// <summary>
        /// Breadcrumb trail shown under the heading. The first item is constructed with true and
        /// the second with false as their third argument.
        /// </summary>
        private List<BreadcrumbItem> _items = new List<BreadcrumbItem>
        {
            new BreadcrumbItem("Users", "#", true, null),
            new BreadcrumbItem("Manage", "/all-users", false, null)
        };
    }
}
#pragma warning restore 1591
