/*
 * Shows a paged, searchable table of monthly attendance records, building its markup in code
 * instead of from a template. On initialization it fetches the first page through the client
 * attendance service using a default request object, and shows a skeleton until that fetch
 * returns. The table component raises page, page-size and search events. Each handler rewrites
 * Skip and Take (the search handler also sets SearchValue) on the shared Paginated object, and
 * calls the plain or the search endpoint depending on whether the search text is blank. It then
 * replaces TotalItems and Attendances and re-renders. Each row can open a dialog showing the
 * time-in or time-out image.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.AuthPages.Components.Table;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientAttendanceService;
using RaldaTor.Shared.DTOs.AttendanceDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Attendance
{

    /// <summary>
    /// Routable component whose render tree is written by hand, so every frame carries an explicit
    /// sequence number that Blazor's diffing compares between renders.
    /// </summary>
    [Route("/all-monthly-attendance")]
    public class MonthlyAttendance : ComponentBase
    {
        /// <summary>
        /// SVG path markup passed as the icon content of every view button in the time-in and
        /// time-out cells.
        /// </summary>
        private const string ViewIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>";

        [Inject]
        private IJSRuntime JavaScript { get; set; } = null!;

        [Inject]
        private IDialogService DialogService { get; set; } = null!;


        [Inject]
        private IClientAttendanceService ClientAttendanceService { get; set; } = null!;

        [Inject]
        private NavigationManager NavigationManager { get; set; } = null!;

        /// <summary>
        /// Total record count reported by the last service response, handed to the table so it can
        /// size its pager independently of how many rows are currently loaded.
        /// </summary>
        private int TotalItems { get; set; }
        /// <summary>
        /// Remembered page size. Only the rows-per-page handler updates it, and the search handler
        /// reuses it as Take so a new search keeps the size the user last picked.
        /// </summary>
        private int RowsPerPage { get; set; } = 5;
        /// <summary>
        /// Last search text from the table. A blank or whitespace value routes page and size
        /// changes to the unfiltered endpoint, anything else to the search endpoint.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;

        /// <summary>
        /// Single request object shared and mutated by every fetch. Its values persist between
        /// calls, so SearchValue keeps its last value after the text is cleared.
        /// </summary>
        private GetPaginatedDTO Paginated = new GetPaginatedDTO();
        private List<RaldaTor.Shared.DTOs.AttendanceDTO.GetAttendanceDTO> Attendances = [];

        /// <summary>
        /// True until the first fetch completes; while set, the whole page is replaced by the
        /// skeleton.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Passed to the table so it can show a loading state during later fetches, while the rest
        /// of the page stays rendered.
        /// </summary>
        private bool tableLoading = true;
        /// <summary>
        /// Only the last crumb is enabled and links back to this page; the first two are inert
        /// labels.
        /// </summary>
        private List<BreadcrumbItem> _items =
       [
           new("Attendance", href: "#", disabled: true),
           new("Manage", href: "#", disabled: true),
           new("Monthly", href: "/all-monthly-attendance", disabled: false),
       ];

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Returning early here leaves nothing but the skeleton in the tree until
            // OnInitializedAsync clears the flag and Blazor re-renders.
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
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(6, "ATTENDANCE")));
            builder.CloseComponent();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "d-lg-flex d-sm-block mb-n5 justify-space-between align-start");
            builder.OpenComponent<MudBreadcrumbs>(10);
            builder.AddComponentParameter(11, "Items", _items);
            builder.AddComponentParameter(12, "Class", "ml-n2");
            builder.CloseComponent();
            builder.CloseElement();

            // The table owns paging and search input and reports them back through the three
            // callbacks below; this component only fetches and supplies data.
            builder.OpenComponent<PaginatedTable<GetAttendanceDTO>>(14);
            builder.AddComponentParameter(15, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            builder.AddComponentParameter(16, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            builder.AddComponentParameter(17, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            builder.AddComponentParameter(18, "TotalItems", TotalItems);
            builder.AddComponentParameter(19, "tableLoading", tableLoading);
            // Column count of seven, matching the seven header cells and the seven cells each row
            // renders.
            builder.AddComponentParameter(20, "THCount", 7);
            builder.AddComponentParameter(21, "Title", "MONTHLY ATTENDANCE");
            builder.AddComponentParameter(22, "Items", Attendances);
            builder.AddComponentParameter(24, "TableHeader", (RenderFragment)(header =>
            {
                header.AddMarkupContent(25, "<th class=\"text-center\">Date</th>");
                header.AddMarkupContent(26, "<th class=\"text-center\">FullName</th>");
                header.AddMarkupContent(27, "<th class=\"text-center\">Time In</th>");
                header.AddMarkupContent(28, "<th class=\"text-center\">Time Out</th>");
                header.AddMarkupContent(29, "<th class=\"text-center\">Lunch In</th>");
                header.AddMarkupContent(30, "<th class=\"text-center\">Lunch Out</th>");
                header.AddMarkupContent(31, "<th class=\"text-center\">Duration</th>");
            }));
            builder.AddComponentParameter(32, "RowTemplate", (RenderFragment<GetAttendanceDTO>)RenderAttendanceRow);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Returns a fragment for one record, producing seven cells in header order. The data-title
        /// attribute on each cell carries its column label.
        /// </summary>
        private RenderFragment RenderAttendanceRow(GetAttendanceDTO attendance) => row =>
        {
            row.OpenElement(33, "td");
            row.AddAttribute(34, "data-title", "Date");
            row.AddAttribute(35, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(36, attendance.AttendanceDate.ToString("yyyy-MM-dd"));
            row.CloseElement();

            row.OpenElement(38, "td");
            row.AddAttribute(39, "data-title", "Name");
            row.AddAttribute(40, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(41, attendance.FullName);
            row.CloseElement();

            row.OpenElement(43, "td");
            row.AddAttribute(44, "data-title", "Time In");
            row.AddAttribute(45, "class", "text-end text-sm-center");
            row.OpenElement(46, "div");
            row.AddAttribute(47, "class", "d-flex justify-content-end justify-content-sm-center");
            // The view button appears only when the image URL is not the empty string; the time
            // text is rendered either way.
            if (attendance.TimeInImageURL != "")
            {
                row.OpenComponent<IconButton>(48);
                // The lambda captures this row's record, so each button opens the dialog for its
                // own attendance Id and state.
                row.AddComponentParameter(49, "OnClick", EventCallback.Factory.Create(this, () => ShowImage(attendance.Id, AttendanceState.TimeIn)));
                row.AddComponentParameter(50, "icon", ViewIcon);
                row.AddComponentParameter(51, "className", "view-icon");
                row.AddComponentParameter(52, "tooltip", "View TimeIn");
                row.CloseComponent();
            }
            row.OpenElement(53, "div");
            row.AddAttribute(54, "class", "ml-2 mt-3");
            // Formats as a 12-hour clock with AM/PM, for example 5:30 in the afternoon becomes
            // 05:30 PM. A missing time shows N/A.
            row.AddContent(55, attendance.TimeIn.HasValue ? attendance.TimeIn.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();
            row.CloseElement();
            row.CloseElement();

            row.OpenElement(57, "td");
            row.AddAttribute(58, "data-title", "Time Out");
            row.AddAttribute(59, "class", "text-end text-sm-center");
            row.OpenElement(60, "div");
            row.AddAttribute(61, "class", "d-flex justify-content-end justify-content-sm-center");
            if (attendance.TimeOutImageURL != "")
            {
                row.OpenComponent<IconButton>(62);
                row.AddComponentParameter(63, "OnClick", EventCallback.Factory.Create(this, () => ShowImage(attendance.Id, AttendanceState.TimeOut)));
                row.AddComponentParameter(64, "icon", ViewIcon);
                row.AddComponentParameter(65, "className", "view-icon");
                row.AddComponentParameter(66, "tooltip", "View TimeOut");
                row.CloseComponent();
            }
            row.OpenElement(67, "div");
            row.AddAttribute(68, "class", "ml-2 mt-3");
            row.AddContent(69, attendance.TimeOut.HasValue ? attendance.TimeOut.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();
            row.CloseElement();
            row.CloseElement();

            row.OpenElement(71, "td");
            row.AddAttribute(72, "data-title", "Lunch In");
            row.AddAttribute(73, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(74, attendance.LunchIn.HasValue ? attendance.LunchIn.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();

            row.OpenElement(76, "td");
            row.AddAttribute(77, "data-title", "Lunch Out");
            row.AddAttribute(78, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(79, attendance.LunchOut.HasValue ? attendance.LunchOut.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();

            row.OpenElement(81, "td");
            row.AddAttribute(82, "data-title", "Duration");
            row.AddAttribute(83, "class", "py-sm-5 py-3 text-end text-sm-center");
            // Duration needs both ends of the day; a missing time-in or time-out shows N/A. Lunch
            // times are not subtracted.
            if (attendance.TimeIn.HasValue && attendance.TimeOut.HasValue)
            {
                // Example: time in 08:00, time out 16:20 gives 8.3333 hours, rounded to 8.33. That
                // text is followed directly by hrs, rendering as 8.33hrs.
                double hours = Math.Round((attendance.TimeOut.Value - attendance.TimeIn.Value).TotalHours, 2);
                row.AddContent(84, string.Format("{0:N0}", hours.ToString()));
                row.AddContent(85, "hrs");
            }
            else
            {
                row.AddContent(86, "N/A");
            }
            row.CloseElement();
        };

        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;
             // Uses Paginated as initialized, before any table event has set Skip or Take.
             var PaginatedResult = await ClientAttendanceService.GetAllMonthlyAttendancePaginated(Paginated);
            TotalItems = PaginatedResult.Count;
            Attendances = PaginatedResult.ResponseData!;
            // Runs the page's TablePaginate JavaScript function after the first data arrives,
            // while the skeleton is still showing.
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }
        /// <summary>
        /// Opens ViewAttendanceImage in a small, full-width dialog with a close button and an empty
        /// title. It passes the record Id and which punch to show, then awaits the dialog closing.
        /// </summary>
        private async Task ShowImage(int attendanceId, AttendanceState state)
        {
            var parameters = new DialogParameters
            {
                { "attendanceID", attendanceId },
                { "attendanceState", state }
            };

            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.Small,
                FullWidth = true,
                CloseButton = true,
            };
            var dialog = DialogService.Show<ViewAttendanceImage>("", parameters, options);
            var result = await dialog.Result;
        }

        /// <summary>
        /// async void matches the Action overload of EventCallback.Factory.Create, so Blazor
        /// re-renders only once this method yields at its first await. The explicit StateHasChanged
        /// below is what shows the fetched rows.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            RowsPerPage = state.PageSize;
            // Page is zero-based. For example, page 2 at 10 rows gives Skip 20 and Take 10.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // Fetch paginated data based on the new page and page size
            var PaginatedResult = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientAttendanceService.GetAllMonthlyAttendancePaginated(Paginated)
                : await ClientAttendanceService.SearchMonthlyAttendance(Paginated);
            TotalItems = PaginatedResult.Count;
            Attendances = PaginatedResult.ResponseData!;

            tableLoading = false;
            StateHasChanged();
        }

        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
          
            // A blank search falls through to the unfiltered endpoint from the first page, so
            // clearing the box restores the full list.
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;

                // Searching starts from the first page at the current rows-per-page size, so a
                // search entered on a later page is not sent with that page's offset.
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;
                Paginated.SearchValue = textValue;

                // Fetch paginated data based on the new page and page size
                var PaginatedResult = await ClientAttendanceService.SearchMonthlyAttendance(Paginated);
                TotalItems = PaginatedResult.Count;
                Attendances = PaginatedResult.ResponseData!;

                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                tableLoading = true;
                // Resets to the first page, as the search branch does, so the unfiltered list does
                // not open at a stale offset.
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;

                var PaginatedResult = await ClientAttendanceService.GetAllMonthlyAttendancePaginated(Paginated);
                TotalItems = PaginatedResult.Count;
                Attendances = PaginatedResult.ResponseData!;
                   
                tableLoading = false;
                StateHasChanged();
            }
        }

        // Handle the paginated button to fetch the next set of records
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            // Same offset arithmetic as the page-size handler, but RowsPerPage is left unchanged
            // here. A later search therefore still uses the size last set through the page-size
            // event.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // Fetch paginated data based on the new page and page size
            var PaginatedResult = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientAttendanceService.GetAllMonthlyAttendancePaginated(Paginated)
                : await ClientAttendanceService.SearchMonthlyAttendance(Paginated);
            TotalItems = PaginatedResult.Count;
            Attendances = PaginatedResult.ResponseData!;

            tableLoading = false;
            StateHasChanged();
        }
    }
}
