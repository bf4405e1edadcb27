/*
 * Shows a paged, searchable table of daily attendance records, built by hand in BuildRenderTree
 * instead of Razor markup. OnInitializedAsync loads the first page through the attendance service,
 * calls the JavaScript function TablePaginate, and then clears the loading flags so the skeleton
 * is replaced by the table. The table reports page changes, page-size changes and search text
 * through three callbacks. Each callback edits the shared Paginated object and refetches either
 * the plain list or the search result, depending on whether TextValue is blank. Rows that have an
 * image URL get a button that opens a dialog for that entry and state.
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
    /// The page is served at this path, and the last breadcrumb links back to it.
    /// </summary>
    [Route("/all-daily-attendance")]
    public class DailyAttendance : ComponentBase
    {
        [Inject] private IJSRuntime JavaScript { get; set; }
        [Inject] private IDialogService DialogService { get; set; }
		[Inject] private IClientAttendanceService ClientAttendanceService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// The 5 is read only when the search text is cleared, to restore Take. The first fetch
        /// sends Paginated exactly as it was constructed.
        /// </summary>
        private int RowsPerPage { get; set; } = 5;
        /// <summary>
        /// Holds the latest search text. When it is blank, the page and page-size handlers call the
        /// plain list endpoint; otherwise they call the search endpoint.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;
        private int TotalItems { get; set; }
        
		/// <summary>
		/// One query object is shared by every fetch, so Skip, Take and SearchValue carry over from
		/// one call to the next.
		/// </summary>
		private GetPaginatedDTO Paginated = new();
		private List<GetAttendanceDTO> Attendances = new List<GetAttendanceDTO> { };

        /// <summary>
        /// While true, BuildRenderTree draws only the skeleton. It is cleared once, at the end of
        /// OnInitializedAsync.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Passed to the table and raised around every refetch so the table can show its own busy
        /// state.
        /// </summary>
        private bool tableLoading = true;

        /// <summary>
        /// Only the last crumb is enabled and linked. The first two are labels.
        /// </summary>
        private List<BreadcrumbItem> _items = new()
        {
          new BreadcrumbItem("Attendance", href: "#", disabled: true),
          new BreadcrumbItem("Manage", href: "#", disabled: true),
          new BreadcrumbItem("Daily", href: "/all-daily-attendance", disabled: false),
        };

        /// <summary>
        /// SVG path markup, passed as the icon parameter of each view button.
        /// </summary>
        private const string ViewIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>";

        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer can diff between renders.
        /// Branches that add optional content use their own numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The early return means none of the page chrome appears until the first load
            // finishes.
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
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(6, "ATTENDANCE")));
            builder.CloseComponent();

            builder.OpenComponent<MudBreadcrumbs>(7);
            builder.AddComponentParameter(8, "Items", _items);
            builder.AddComponentParameter(9, "Class", "ml-n2 mb-n5");
            builder.CloseComponent();

            // The three callbacks are the only way the table drives refetches. THCount matches the
            // seven header cells below.
            builder.OpenComponent<PaginatedTable<GetAttendanceDTO>>(10);
            builder.AddComponentParameter(11, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            builder.AddComponentParameter(12, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            builder.AddComponentParameter(13, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            builder.AddComponentParameter(14, "TotalItems", TotalItems);
            builder.AddComponentParameter(15, "tableLoading", tableLoading);
            builder.AddComponentParameter(16, "THCount", 7);
            builder.AddComponentParameter(17, "Title", "DAILY ATTENDANCE");
            builder.AddComponentParameter(18, "Items", Attendances);
            builder.AddComponentParameter(20, "TableHeader", (RenderFragment)(headerBuilder =>
            {
                headerBuilder.AddMarkupContent(21, "<th class=\"text-center\">Date</th>");
                headerBuilder.AddMarkupContent(22, "<th class=\"text-center\">FullName</th>");
                headerBuilder.AddMarkupContent(23, "<th class=\"text-center\">Time In</th>");
                headerBuilder.AddMarkupContent(24, "<th class=\"text-center\">Time Out</th>");
                headerBuilder.AddMarkupContent(25, "<th class=\"text-center\">Lunch In</th>");
                headerBuilder.AddMarkupContent(26, "<th class=\"text-center\">Lunch Out</th>");
                headerBuilder.AddMarkupContent(27, "<th class=\"text-center\">Duration</th>");
            }));
            // Called once per item in Attendances. Each row emits seven td cells, and each cell's
            // data-title names its column.
            builder.AddComponentParameter(28, "RowTemplate", (RenderFragment<GetAttendanceDTO>)(attendance => rowBuilder =>
            {
                rowBuilder.OpenElement(29, "td");
                rowBuilder.AddAttribute(30, "data-title", "Date");
                rowBuilder.AddAttribute(31, "class", "py-sm-5 py-3 text-end text-sm-center");
                rowBuilder.AddContent(32, attendance.AttendanceDate.ToString("yyyy-MM-dd"));
                rowBuilder.CloseElement();

                rowBuilder.OpenElement(33, "td");
                rowBuilder.AddAttribute(34, "data-title", "Name");
                rowBuilder.AddAttribute(35, "class", "py-sm-5 py-3 text-end text-sm-center");
                rowBuilder.AddContent(36, attendance.FullName);
                rowBuilder.CloseElement();

                rowBuilder.OpenElement(37, "td");
                rowBuilder.AddAttribute(38, "data-title", "Time In");
                rowBuilder.AddAttribute(39, "class", "text-end text-sm-center");
                rowBuilder.OpenElement(40, "div");
                rowBuilder.AddAttribute(41, "class", "d-flex justify-content-end justify-content-sm-center");
                // An empty URL hides the view button. Any other value shows it, and clicking
                // passes this row's Id with TimeIn to ShowImage.
                if (attendance.TimeInImageURL != "")
                {
                    rowBuilder.OpenComponent<IconButton>(42);
                    // The lambda captures this row's attendance, so each button opens the image
                    // for its own record.
                    rowBuilder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create(this, () => ShowImage(attendance.Id, AttendanceState.TimeIn)));
                    rowBuilder.AddComponentParameter(44, "icon", ViewIcon);
                    rowBuilder.AddComponentParameter(45, "className", "view-icon");
                    rowBuilder.AddComponentParameter(46, "tooltip", "View TimeIn");
                    rowBuilder.CloseComponent();
                }
                rowBuilder.OpenElement(47, "div");
                rowBuilder.AddAttribute(48, "class", "ml-2 mt-3");
                // A missing TimeIn shows N/A. A present one uses a 12-hour clock with an AM/PM
                // designator.
                rowBuilder.AddContent(49, attendance.TimeIn.HasValue ? attendance.TimeIn.Value.ToString("hh:mm tt") : "N/A");
                rowBuilder.CloseElement();
                rowBuilder.CloseElement();
                rowBuilder.CloseElement();

                rowBuilder.OpenElement(50, "td");
                rowBuilder.AddAttribute(51, "data-title", "Time Out");
                rowBuilder.AddAttribute(52, "class", "text-end text-sm-center");
                rowBuilder.OpenElement(53, "div");
                rowBuilder.AddAttribute(54, "class", "d-flex justify-content-end justify-content-sm-center");
                // Works the same as the TimeIn button, but sends AttendanceState.TimeOut so the
                // dialog loads the time-out image.
                if (attendance.TimeOutImageURL != "")
                {
                    rowBuilder.OpenComponent<IconButton>(55);
                    rowBuilder.AddComponentParameter(56, "OnClick", EventCallback.Factory.Create(this, () => ShowImage(attendance.Id, AttendanceState.TimeOut)));
                    rowBuilder.AddComponentParameter(57, "icon", ViewIcon);
                    rowBuilder.AddComponentParameter(58, "className", "view-icon");
                    rowBuilder.AddComponentParameter(59, "tooltip", "View TimeOut");
                    rowBuilder.CloseComponent();
                }
                rowBuilder.OpenElement(60, "div");
                rowBuilder.AddAttribute(61, "class", "ml-2 mt-3");
                rowBuilder.AddContent(62, attendance.TimeOut.HasValue ? attendance.TimeOut.Value.ToString("hh:mm tt") : "N/A");
                rowBuilder.CloseElement();
                rowBuilder.CloseElement();
                rowBuilder.CloseElement();

                rowBuilder.OpenElement(63, "td");
                rowBuilder.AddAttribute(64, "data-title", "Lunch In");
                rowBuilder.AddAttribute(65, "class", "py-sm-5 py-3 text-end text-sm-center");
                rowBuilder.AddContent(66, attendance.LunchIn.HasValue ? attendance.LunchIn.Value.ToString("hh:mm tt") : "N/A");
                rowBuilder.CloseElement();

                rowBuilder.OpenElement(67, "td");
                rowBuilder.AddAttribute(68, "data-title", "Lunch Out");
                rowBuilder.AddAttribute(69, "class", "py-sm-5 py-3 text-end text-sm-center");
                rowBuilder.AddContent(70, attendance.LunchOut.HasValue ? attendance.LunchOut.Value.ToString("hh:mm tt") : "N/A");
                rowBuilder.CloseElement();

                rowBuilder.OpenElement(71, "td");
                rowBuilder.AddAttribute(72, "data-title", "Duration");
                rowBuilder.AddAttribute(73, "class", "py-sm-5 py-3 text-end text-sm-center");
                // A duration is shown only when both ends exist. Lunch times are not subtracted.
                if (attendance.TimeIn.HasValue && attendance.TimeOut.HasValue)
                {
                    // Hours rounded to two decimals. For example, 08:00 in and 16:20 out gives
                    // 8.333…, which rounds to 8.33.
                    double duration = Math.Round((attendance.TimeOut.Value - attendance.TimeIn.Value).TotalHours, 2);
                    // The argument is already a string, so the N0 specifier has no effect and the
                    // rounded value appears as is. With the suffix added next, 8.33 renders as
                    // 8.33hrs.
                    rowBuilder.AddContent(74, string.Format("{0:N0}", duration.ToString()));
                    rowBuilder.AddContent(75, "hrs");
                }
                else
                {
                    rowBuilder.AddContent(76, "N/A");
                }
                rowBuilder.CloseElement();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Blazor renders once at the first await, which shows the skeleton, and again after this
        /// method completes, which shows the table.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;

            // Paginated is sent before any handler has set Skip or Take, so the first page uses
            // whatever its constructor left.
            PaginatedTableResponse<GetAttendanceDTO> getAttendance = await ClientAttendanceService.GetAllDailyAttendancePaginated(Paginated);
            TotalItems = getAttendance.Count;
            Attendances = getAttendance.ResponseData;

			// Runs while the skeleton is still on screen, because the flags are cleared only after
			// this call.
			await JavaScript.InvokeVoidAsync("TablePaginate");

            loadingProgress = false;
            tableLoading = false;
        }

        /// <summary>
        /// Opens ViewAttendanceImage in a small, full-width dialog with a close button, and waits
        /// until the dialog is closed.
        /// </summary>
        private async Task ShowImage(int attendanceId, AttendanceState state)
        {
            var parameters = new DialogParameters();
            // These keys must match the parameter names declared by the dialog component.
            parameters.Add("attendanceID", attendanceId);
            parameters.Add("attendanceState", state);

            DialogOptions options = new()
            {
                MaxWidth = MaxWidth.Small,
                FullWidth = true,
                CloseButton = true
            };

            var dialog = DialogService.Show<ViewAttendanceImage>("", parameters, options);

            var result = await dialog.Result;
        }

        /// <summary>
        /// This is async void, so the EventCallback re-renders when the method first yields, before
        /// the data arrives. The explicit StateHasChanged at the end is what shows the new rows.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;
            // Remembered so that clearing the search can restore the chosen page size.
            RowsPerPage = state.PageSize;
            // The page index is zero-based. For example, page 2 with 10 rows per page gives Skip
            // 20 and Take 10.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            PaginatedTableResponse<GetAttendanceDTO> getAttendance = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientAttendanceService.GetAllDailyAttendancePaginated(Paginated)
                : await ClientAttendanceService.SearchDailyAttendance(Paginated);
            TotalItems = getAttendance.Count;
            Attendances = getAttendance.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }

        /// <summary>
        /// Each change of the search text resets to the first page. Non-blank text queries the
        /// search endpoint; blank text reloads the plain list.
        /// </summary>
        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;
                Paginated.SearchValue = textValue;
                Paginated.Skip = 0;
                // The search sends the same Paginated object, so it starts from the first row and
                // the current Take travels with the search text.
                PaginatedTableResponse<GetAttendanceDTO> getAttendance = await ClientAttendanceService.SearchDailyAttendance(Paginated);
                TotalItems = getAttendance.Count;
                Attendances = getAttendance.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                // Clearing the search goes back to the first page of the unfiltered list at the
                // remembered page size.
                tableLoading = true;
                Paginated.Skip = 0;
                Paginated.Take = RowsPerPage;
                PaginatedTableResponse<GetAttendanceDTO> getAttendance = await ClientAttendanceService.GetAllDailyAttendancePaginated(Paginated);
                TotalItems = getAttendance.Count;
                Attendances = getAttendance.ResponseData;
                tableLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Same flow as the page-size handler, except RowsPerPage is left unchanged. The current
        /// TextValue still decides which endpoint is called, so paging stays within the search
        /// results.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;
            PaginatedTableResponse<GetAttendanceDTO> getAttendance = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientAttendanceService.GetAllDailyAttendancePaginated(Paginated)
                : await ClientAttendanceService.SearchDailyAttendance(Paginated);
            TotalItems = getAttendance.Count;
            Attendances = getAttendance.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
	}
}
