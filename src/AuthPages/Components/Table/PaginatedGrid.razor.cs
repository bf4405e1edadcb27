/*
 * Code-behind for a generic table that leaves fetching and paging to its parent. It tracks page
 * size, a zero-based current page and search text, and works out the page count from TotalItems.
 * Each user action updates that state and passes it to the parent through a callback, and the
 * parent is expected to supply the matching Items.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using RaldaTor.Client.Response;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.Table;

public partial class PaginatedGrid<TItem>
{
    [Inject] private IJSRuntime JavaScript { get; set; } = default!;
    [Parameter] public string Title { get; set; } = string.Empty;
    [Parameter] public string ID { get; set; } = default!;
    [Parameter] public RenderFragment? TableHeader { get; set; }
    [Parameter] public RenderFragment<TItem>? RowTemplate { get; set; }
    public int PageSize { get; set; } = 10;
    public string SearchString { get; set; } = string.Empty;
    [Parameter]
    [AllowNull]
    public IEnumerable<TItem> Items { get; set; }
    [Parameter] public EventCallback<TableStates> RowsPerPageChanged { get; set; }
    [Parameter] public EventCallback<string> SearchBar { get; set; }
    [Parameter] public EventCallback<TableStates> Paginated { get; set; }
    [Parameter] public int TotalItems { get; set; }
    [Parameter] public bool tableLoading { get; set; }
    private int PaginationCount { get; set; } = 1;
    private int CurrPage { get; set; }

    protected override async Task OnInitializedAsync()
    {
        // Runs once, at first initialization, and assumes a global JavaScript function of this
        // name is loaded on the page.
        await JavaScript.InvokeVoidAsync("export_excel");
    }
    protected override void OnParametersSet()
    {
        decimal number1 = TotalItems;
        decimal number2 = PageSize;
        // Decimal division keeps the remainder so the last partial page counts: 25 items at 10 per
        // page gives 2.5, rounded up to 3 pages. A zero PageSize throws DivideByZeroException.
        PaginationCount = (int)(Math.Ceiling(number1 / number2));
    }

    private async Task HandleRowsPerPageChanged(int newValue)
    {
        decimal number1 = TotalItems;
        decimal number2 = newValue;
        PageSize = newValue;
        // The page count is recalculated at once, but CurrPage is kept, so the parent gets the old
        // page index with the new size.
        PaginationCount = (int)(Math.Ceiling(number1 / number2));
        TableStates tableStates = new TableStates
        {
            Page = CurrPage,
            PageSize = PageSize
        };
        await RowsPerPageChanged.InvokeAsync(tableStates);
    }
    private async Task HandleSearchTextValue(string textValue)
    {
        SearchString = textValue;
        await SearchBar.InvokeAsync(textValue);
    }

    private async Task HandlePaginatedBtn(int pageValue)
    {
        // The pager buttons are one-based while CurrPage is zero-based, so button 3 sends Page 2.
        CurrPage = pageValue - 1;
        TableStates tableStates = new TableStates
        {
            Page = CurrPage,
            PageSize = PageSize
        };
        await Paginated.InvokeAsync(tableStates);
    }
}
