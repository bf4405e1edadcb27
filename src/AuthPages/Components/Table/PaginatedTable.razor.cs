/*
 * Shows a table whose rows come from the parent through Items and TotalItems, and reports search
 * text, page clicks and page-size changes back through event callbacks. It keeps only a zero-based
 * page index, a page size and the search string. When the parent sets new parameters,
 * OnParametersSet recomputes the page count from TotalItems and PageSize.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using RaldaTor.Client.Response;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.Table
{
    public partial class PaginatedTable<TItem> : ComponentBase
    {
        [Parameter]
        public string ID { get; set; }
        [Parameter]
        public string Title { get; set; } = string.Empty;
        [Parameter]
        public RenderFragment? TableHeader { get; set; }
        [Parameter]
        public int THCount { get; set; }
        [Parameter]
        public RenderFragment<TItem>? RowTemplate { get; set; }
        [Parameter, AllowNull]
        public IEnumerable<TItem> Items { get; set; }
        [Parameter]
        public EventCallback<TableStates> RowsPerPageChanged { get; set; }
        [Parameter]
        public EventCallback<string> SearchBar { get; set; }
        [Parameter]
        public EventCallback<TableStates> Paginated { get; set; }
        [Parameter]
        public int TotalItems { get; set; }
        [Parameter]
        public bool tableLoading { get; set; }
        public int PageSize { get; set; } = 10;
        /// <summary>
        /// Starts at 0 and changes only in HandlePaginatedBtn, so until a page button is clicked
        /// every TableStates sent carries Page 0.
        /// </summary>
        private int CurrPage { get; set; }
        public string SearchString { get; set; } = string.Empty;
        [Inject]
        private IJSRuntime JavaScript { get; set; }
        private int PaginationCount { get; set; } = 1;

        protected override async Task OnInitializedAsync()
        {
            // The global JavaScript function named export_excel must exist in the page's scripts,
            // or this awaited call throws and initialization fails.
            await JavaScript.InvokeVoidAsync("export_excel");
        }

        protected override void OnParametersSet()
        {
            var total = (decimal)TotalItems;
            var pageSize = (decimal)PageSize;
            // Decimal division keeps the fraction so Ceiling can round it up: TotalItems 25 with
            // PageSize 10 gives 2.5, which becomes 3 pages, and TotalItems 0 gives 0. A PageSize
            // of 0 throws DivideByZeroException.
            PaginationCount = (int)Math.Ceiling(total / pageSize);
        }

        private async Task HandleRowsPerPageChanged(int newValue)
        {
            var total = (decimal)TotalItems;
            var pageSize = (decimal)PageSize;
            PageSize = newValue;
            PaginationCount = (int)Math.Ceiling(total / pageSize);

            var states = new TableStates
            {
                Page = CurrPage,
                PageSize = PageSize
            };
            // The page index is sent unchanged along with the new size.
            await RowsPerPageChanged.InvokeAsync(states);
        }

        private async Task HandleSearchTextValue(string textValue)
        {
            SearchString = textValue;
            await SearchBar.InvokeAsync(textValue);
        }

        private async Task HandlePaginatedBtn(int pageValue)
        {
            // Page buttons are numbered from 1 and the stored index from 0, so clicking page 3
            // sends Page 2.
            CurrPage = pageValue - 1;
            var states = new TableStates
            {
                Page = CurrPage,
                PageSize = PageSize
            };
            await Paginated.InvokeAsync(states);
        }
    }
}
