/*
 * Shows pending master expenses in a paged, searchable table where each row can be viewed,
 * approved or rejected. OnInitializedAsync loads the first page with the shared Paginated object
 * and then calls the JavaScript function TablePaginate. The table's page, page-size and search
 * callbacks all change that same Paginated object (Skip, Take, SearchValue). When TextValue is
 * blank they call GetAllPendingExpensesPaginated, otherwise SearchPendingExpenses, and they
 * replace MasterExpenses and TotalItems with the result. Approve and reject first ask for
 * confirmation in a dialog, then call the service and reload the current page through the
 * unfiltered pending query.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.AuthPages.Components.Table;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientMasterExpenseService;
using RaldaTor.Shared.DTOs.MasterExpenseDTO;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.MasterExpense;

/// <summary>
/// The page is reached at /all-expense-approval, the same address the second breadcrumb links to.
/// </summary>
[Route("/all-expense-approval")]
public class AllMasterExpenseApproval : ComponentBase
{
    [Inject] private IJSRuntime JavaScript { get; set; }
    [Inject] private IDialogService DialogService { get; set; }
    [Inject] private IClientMasterExpenseService ClientMasterExpenseService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }
    /// <summary>
    /// Starts at 5 and follows the table's page size, so clearing the search can restore the page
    /// size the user last chose.
    /// </summary>
    private int RowsPerPage { get; set; } = 5;
    /// <summary>
    /// Holds the last text from the search bar; whether it is blank decides which service query the
    /// paging handlers call.
    /// </summary>
    public string TextValue { get; set; } = string.Empty;
    private int TotalItems { get; set; }

    /*PAGINATED */
    private GetPaginatedDTO Paginated = new()
    {
        
    };
    
    /// <summary>
    /// Holds only the rows of the current page; TotalItems holds the count the service reports,
    /// which the table uses for its pager.
    /// </summary>
    private List<GetMasterExpenseDTO> MasterExpenses = new();
    private GetMasterExpenseDTO singleMasterExpenses = new();
    private CreateMasterExpenseDTO createMasterExpense = new();
    private PaginatedCountsResponse PaginatedCounts = new();
    /// <summary>
    /// loadingProgress shows a skeleton instead of the whole page during the first load only, while
    /// tableLoading is passed to the table for later reloads.
    /// </summary>
    private bool loadingProgress = true;
    private bool tableLoading = true;

    /// <summary>
    /// The first crumb is disabled and only labels the section; the second links back to this page.
    /// </summary>
    List<BreadcrumbItem> _items = new List<BreadcrumbItem>
    {
        new("Expense", href: "#", disabled: true),
        new("For Approval", href: "/all-expense-approval")
    };

    /// <summary>
    /// The integer arguments are sequence numbers the renderer uses to match output between
    /// renders, so each one must stay tied to its place in the code.
    /// </summary>
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Until OnInitializedAsync clears this flag, only the skeleton is rendered and the table
        // is not built.
        if (loadingProgress)
        {
            __builder.OpenComponent<TableSkeletonLoading>(0);
            __builder.CloseComponent();
        }
        else
        {
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");
            __builder.OpenComponent<MudText>(3);
            __builder.AddAttribute(4, "Typo", MudBlazor.Typo.h4);
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(6, "EXPENSES");
            }));
            __builder.CloseComponent();
            __builder.OpenComponent<MudBreadcrumbs>(7);
            __builder.AddAttribute(8, "Items", _items);
            __builder.AddAttribute(9, "Class", "ml-n2 mb-n5");
            __builder.CloseComponent();
            __builder.AddMarkupContent(10, "\n\n        ");
            __builder.OpenComponent<PaginatedTable<GetMasterExpenseDTO>>(11);
            // The three callbacks send page-size changes, search text and page changes back to
            // this component, which refetches and re-renders.
            __builder.AddComponentParameter(12, "RowsPerPageChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            __builder.AddComponentParameter(13, "SearchBar", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            __builder.AddComponentParameter(14, "Paginated", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            __builder.AddComponentParameter(15, "THCount", 7);
            __builder.AddComponentParameter(16, "TotalItems", TotalItems);
            __builder.AddComponentParameter(17, "tableLoading", tableLoading);
            __builder.AddComponentParameter(18, "Title", "EXPENSE");
            __builder.AddComponentParameter(19, "Items", MasterExpenses);
            // The header cells follow the same order as the cells in RowTemplate, and the last,
            // empty header sits above the action buttons.
            __builder.AddComponentParameter(21, "TableHeader", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    __builder2.AddMarkupContent(22, "<th class=\"text-center\">Id</th>\n                ");
                    __builder2.AddMarkupContent(23, "<th class=\"text-center\">Expense Date</th>\n                ");
                    __builder2.AddMarkupContent(24, "<th class=\"text-center\">Category</th>\n                ");
                    __builder2.AddMarkupContent(25, "<th class=\"text-center\">Paid Company</th>\n                ");
                    __builder2.AddMarkupContent(26, "<th class=\"text-center\">Amount</th>\n                <th></th>");
                }));
            // Builds one row for each expense, with a view button, an approve button and a reject
            // button in its last cell.
            __builder.AddComponentParameter(27, "RowTemplate", (Microsoft.AspNetCore.Components.RenderFragment<GetMasterExpenseDTO>)((expense) => (__builder2) =>
                {
                    __builder2.OpenElement(28, "td");
                    __builder2.AddAttribute(29, "data-title", "ID");
                    __builder2.AddAttribute(30, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(31, expense.Id);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(32, "\n                ");
                    __builder2.OpenElement(33, "td");
                    __builder2.AddAttribute(34, "data-title", "Date");
                    __builder2.AddAttribute(35, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(36, expense.ExpenseDate);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(37, "\n                ");
                    __builder2.OpenElement(38, "td");
                    __builder2.AddAttribute(39, "data-title", "Category");
                    __builder2.AddAttribute(40, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(41, expense.ExpenseCategory);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(42, "\n                ");
                    __builder2.OpenElement(43, "td");
                    __builder2.AddAttribute(44, "data-title", "PaidCompany");
                    __builder2.AddAttribute(45, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(46, expense.PaidCompany);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(47, "\n                ");
                    __builder2.OpenElement(48, "td");
                    __builder2.AddAttribute(49, "data-title", "Amount");
                    __builder2.AddAttribute(50, "class", "py-sm-5 py-3 text-end text-sm-center");
                    __builder2.AddContent(51, "P ");
                    // Amount is formatted with two decimals and group separators, so 1234.5 shows
                    // as "P 1,234.50" under a culture that uses commas.
                    __builder2.AddContent(52, $"{expense.Amount:N2}");
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(53, "\n                ");
                    __builder2.OpenElement(54, "td");
                    __builder2.AddAttribute(55, "class", "text-end text-sm-start");
                    // Viewing passes the whole DTO, so the dialog can show the row without another
                    // fetch.
                    __builder2.OpenComponent<IconButton>(56);
                    __builder2.AddAttribute(57, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                        () => ShowExpenses(expense)));
                    __builder2.AddAttribute(58, "icon",
                        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>");
                    __builder2.AddAttribute(59, "className", "view-icon mr-2");
                    __builder2.AddAttribute(60, "tooltip", "View Expense");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(61, "\n                    ");
                    // Approve and reject pass only the Id, because the service calls need nothing
                    // else.
                    __builder2.OpenComponent<IconButton>(62);
                    __builder2.AddAttribute(63, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                        () => ApproveExpense(expense.Id)));
                    __builder2.AddAttribute(64, "icon",
                        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 16.17L4.83 12l-1.42 1.41L9 19 21 7l-1.41-1.41z\"/>");
                    __builder2.AddAttribute(65, "className", "approve-icon mr-2");
                    __builder2.AddAttribute(66, "tooltip", "Approve Expense");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(67, "\n                    ");
                    __builder2.OpenComponent<IconButton>(68);
                    __builder2.AddAttribute(69, "OnClick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this,
                        () => RejectExpense(expense.Id)));
                    __builder2.AddAttribute(70, "icon",
                        "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 6.41L17.59 5 12 10.59 6.41 5 5 6.41 10.59 12 5 17.59 6.41 19 12 13.41 17.59 19 19 17.59 13.41 12z\"/>");
                    __builder2.AddAttribute(71, "className", "reject-icon mr-2");
                    __builder2.AddAttribute(72, "tooltip", "Reject Expense");
                    __builder2.CloseComponent();
                    __builder2.CloseElement();
                }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }

    /// <summary>
    /// Both flags are set before the first await so the skeleton shows while data is loading.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        tableLoading = true;

        var result = await ClientMasterExpenseService.GetAllPendingExpensesPaginated(Paginated);
        TotalItems = result.Count;
        MasterExpenses = result.ResponseData;

        // Runs after the data is assigned, and the flags are cleared only after it returns, so the
        // table appears once the script call has finished.
        await JavaScript.InvokeVoidAsync("TablePaginate");
        
        loadingProgress = false;
        tableLoading = false;
    }

    private async Task ShowExpenses(GetMasterExpenseDTO payload)
    {
        // The dialog gets both the Id and the full expense as named parameters.
        var parameters = new DialogParameters
        {
            { "Id", payload.Id },
            { "singleExpense", payload }
        };

        var options = new DialogOptions
        {
            MaxWidth = MaxWidth.ExtraLarge,
            FullWidth = true,
            CloseButton = true,
        };

        // Waits until the dialog is closed; nothing is reloaded afterwards, so viewing does not
        // change the table.
        var dialog = await DialogService.Show<SingleMasterExpense>("", parameters, options).Result;
    }

    /// <summary>
    /// Computes the offset from the new size: Page 2 with PageSize 10 gives Skip 20 and Take 10, so
    /// rows 21 to 30 are asked for.
    /// </summary>
    private async void HandleRowsPerPageChangedInRazor(TableStates state)
    {
        tableLoading = true;
        RowsPerPage = state.PageSize;
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        
        // An active search keeps its filter when the page size changes, because the search query
        // runs again with the new Skip and Take.
        var result = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientMasterExpenseService.GetAllPendingExpensesPaginated(Paginated)
            : await ClientMasterExpenseService.SearchPendingExpenses(Paginated);
        TotalItems = result.Count;
        MasterExpenses = result.ResponseData;
        
        tableLoading = false;
        // The handler returns void, so the automatic re-render happens at its first await, before
        // the data arrives; this call shows the fetched rows.
        StateHasChanged();
    }

    private async void HandleSearchTextValue(string textValue)
    {
        // Saved before branching so later page changes know whether a search is active.
        TextValue = textValue;
        if (!string.IsNullOrWhiteSpace(textValue))
        {
            // A non-blank search writes its text into Paginated.SearchValue, which
            // SearchPendingExpenses receives along with Skip and Take.
            tableLoading = true;
            // The search starts from the first page, keeping the current Take.
            Paginated.Skip = 0;
            Paginated.SearchValue = textValue;
            
            var result = await ClientMasterExpenseService.SearchPendingExpenses(Paginated);
            TotalItems = result.Count;
            MasterExpenses = result.ResponseData;
            
            tableLoading = false;
            StateHasChanged();
        }
        else
        {
            // Clearing the search goes back to the first page with the saved RowsPerPage and loads
            // the unfiltered list.
            tableLoading = true;
            Paginated.Skip = 0;
            Paginated.Take = RowsPerPage;

            var result = await ClientMasterExpenseService.GetAllPendingExpensesPaginated(Paginated);
            TotalItems = result.Count;
            MasterExpenses = result.ResponseData;
            
            tableLoading = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Same offset math as the page-size handler: Skip is Page times PageSize, with Take set to
    /// PageSize.
    /// </summary>
    private async void HandlePaginatedBtn(TableStates state)
    {
        tableLoading = true;
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        
        // Page changes stay inside the current search when TextValue is not blank.
        var result = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientMasterExpenseService.GetAllPendingExpensesPaginated(Paginated)
            : await ClientMasterExpenseService.SearchPendingExpenses(Paginated);
        TotalItems = result.Count;
        MasterExpenses = result.ResponseData;
        
        tableLoading = false;
        StateHasChanged();
    }

    /// <summary>
    /// Opens a confirmation dialog with fixed text, a "Yes" button and the success color.
    /// </summary>
    private async Task ApproveExpense(int Id)
    {
        var approveDialogParameters = new DialogParameters
        {
            { "ContentText", "Are you sure you want approve this expense?" },
            { "ButtonText", "Yes" },
            { "Color", Color.Success }
        };

        var approveDialog = DialogService.Show<ApprovalDialog>("Approve Expense", approveDialogParameters).Result;

        // Goes on only when the dialog's result carries Data equal to true; any other result
        // leaves the expense and table unchanged.
        if (await approveDialog is { Data: true })
        {
            await ClientMasterExpenseService.ApproveExpense(Id);
            
            // Reloads with the current Skip and Take so the approved expense leaves the page the
            // user is on.
            var result = await ClientMasterExpenseService.GetAllPendingExpensesPaginated(Paginated);
            TotalItems = result.Count;
            MasterExpenses = result.ResponseData;
            StateHasChanged();
        }
    }
    
    /// <summary>
    /// Opens a small reject dialog that can be closed with Escape and gets "Expense" as its title
    /// parameter.
    /// </summary>
    private async Task RejectExpense(int Id)
    {
        var parameters = new DialogParameters { { "title", "Expense" } };

        var options = new DialogOptions { MaxWidth = MaxWidth.ExtraSmall, FullWidth = true, CloseOnEscapeKey = true };

// Show the dialog
        var rejConfirmDialog = DialogService.Show<QuickRejectDialog>("Reject Expense", parameters, options).Result;

// Wait for the dialog to close and get the result
        if (await rejConfirmDialog is { Canceled: false })
        {
            // Runs only when the dialog closes without being cancelled; closing it with Escape or
            // cancel skips the reject.
            await ClientMasterExpenseService.RejectExpense(Id);
            
            // Reloads the current page through the unfiltered pending query, the same way as after
            // an approval.
            var result = await ClientMasterExpenseService.GetAllPendingExpensesPaginated(Paginated);
            TotalItems = result.Count;
            MasterExpenses = result.ResponseData;
            StateHasChanged();
        }
    }
    
    
}
