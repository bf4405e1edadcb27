/*
 * Renders a routed Blazor page that lists weekly attendance records in a paginated, searchable
 * table, built directly with RenderTreeBuilder calls. OnInitializedAsync fetches the first page
 * through the attendance service while a skeleton placeholder is shown, then invokes a JavaScript
 * TablePaginate function. The table component reports page changes, page-size changes and search
 * text back through three event callbacks. Each handler rewrites the shared Paginated request
 * object, runs either the plain weekly query or the search query, and stores the returned count
 * and rows. A row's time-in or time-out cell can open a dialog showing the image attached to that
 * entry.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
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
    [Route("/all-weekly-attendance")]
    public class WeeklyAttendance : ComponentBase
    {
        /// <summary>
        /// SVG path markup passed unchanged as the icon parameter of each view button in the time
        /// cells.
        /// </summary>
        private const string ViewIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>";

        [Inject] private IDialogService? DialogService { get; set; }
        [Inject] private IJSRuntime? JavaScript { get; set; }
        [Inject] private IClientAttendanceService ClientAttendanceService { get; set; }
        [Inject] private NavigationManager NavigationManager { get; set; }

        /// <summary>
        /// Remembered page size that the search-clearing branch reuses to reset Take; only the
        /// rows-per-page handler updates it.
        /// </summary>
        private int RowsPerPage { get; set; } = 5;
        private int TotalItems { get; set; }
        /// <summary>
        /// Last search text received; while it is empty or whitespace, the paging and page-size
        /// handlers call the plain weekly query instead of search.
        /// </summary>
        public string TextValue { get; set; } = string.Empty;

        /// <summary>
        /// Single request object shared by every query; handlers change its Skip, Take and
        /// SearchValue in place, so whatever one handler leaves there is sent by the next.
        /// </summary>
        private GetPaginatedDTO Paginated = new();
        private List<GetAttendanceDTO> Attendances = new();
        /// <summary>
        /// loadingProgress swaps the whole page for a skeleton until the first load ends, while
        /// tableLoading is handed to the table so it can show later reloads.
        /// </summary>
        private bool loadingProgress = true;
        private bool tableLoading = true;

        /// <summary>
        /// The third constructor argument disables the first two crumbs, leaving only the last one
        /// linked to this page's route.
        /// </summary>
        private List<BreadcrumbItem> _items = new()
        {
            new BreadcrumbItem("Attendance", "#", true),
            new BreadcrumbItem("Manage", "#", true),
            new BreadcrumbItem("Weekly", "/all-weekly-attendance", false),
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Until the first fetch finishes only the skeleton renders, and the early return skips
            // the rest of the tree.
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
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(title => title.AddContent(0, "ATTENDANCE")));
            builder.CloseComponent();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "d-lg-flex d-sm-block mb-n5 justify-space-between align-start");
            builder.OpenComponent<MudBreadcrumbs>(8);
            builder.AddComponentParameter(9, "Items", _items);
            builder.AddComponentParameter(10, "Class", "ml-n2");
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<PaginatedTable<GetAttendanceDTO>>(11);
            builder.AddComponentParameter(12, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
            builder.AddComponentParameter(13, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
            builder.AddComponentParameter(14, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
            builder.AddComponentParameter(15, "TotalItems", TotalItems);
            builder.AddComponentParameter(16, "tableLoading", tableLoading);
            // Seven matches the seven header cells below and the seven cells RenderAttendanceRow
            // writes for each record.
            builder.AddComponentParameter(17, "THCount", 7);
            builder.AddComponentParameter(18, "Title", "WEEKLY ATTENDANCE");
            builder.AddComponentParameter(19, "Items", Attendances);
            builder.AddComponentParameter(21, "TableHeader", (RenderFragment)(header => header.AddMarkupContent(0,
                "<th class=\"text-center\">Date</th>" +
                "<th class=\"text-center\">FullName</th>" +
                "<th class=\"text-center\">Time In</th>" +
                "<th class=\"text-center\">Time Out</th>" +
                "<th class=\"text-center\">Lunch In</th>" +
                "<th class=\"text-center\">Lunch Out</th>" +
                "<th class=\"text-center\">Duration</th>")));
            // The outer lambda takes one record and returns a fragment that draws that record's
            // cells into the builder the table supplies for the row.
            builder.AddComponentParameter(22, "RowTemplate", (RenderFragment<GetAttendanceDTO>)(attendance => row => RenderAttendanceRow(row, attendance)));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// Writes one record's cells in the same order as the header: date, name, time in, time
        /// out, lunch in, lunch out, duration.
        /// </summary>
        private void RenderAttendanceRow(RenderTreeBuilder builder, GetAttendanceDTO attendance)
        {
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "data-title", "Date");
            builder.AddAttribute(2, "class", "py-sm-5 py-3 text-end text-sm-center");
            builder.AddContent(3, attendance.AttendanceDate.ToString("yyyy-MM-dd"));
            builder.CloseElement();

            builder.OpenElement(4, "td");
            builder.AddAttribute(5, "data-title", "Name");
            builder.AddAttribute(6, "class", "py-sm-5 py-3 text-end text-sm-center");
            builder.AddContent(7, attendance.FullName);
            builder.CloseElement();

            // Regions give each RenderTimeCell call its own sequence-number scope, so the helper
            // can number from zero without clashing with the numbers used around it.
            builder.OpenRegion(8);
            // Times use the 12-hour format with an AM/PM marker, so 13:05 shows as 01:05 PM; a
            // missing time shows N/A.
            RenderTimeCell(builder, "Time In", attendance.TimeInImageURL,
                attendance.TimeIn.HasValue ? attendance.TimeIn.Value.ToString("hh:mm tt") : "N/A",
                attendance.Id, AttendanceState.TimeIn, "View TimeIn");
            builder.CloseRegion();

            builder.OpenRegion(9);
            RenderTimeCell(builder, "Time Out", attendance.TimeOutImageURL,
                attendance.TimeOut.HasValue ? attendance.TimeOut.Value.ToString("hh:mm tt") : "N/A",
                attendance.Id, AttendanceState.TimeOut, "View TimeOut");
            builder.CloseRegion();

            builder.OpenElement(10, "td");
            builder.AddAttribute(11, "data-title", "Lunch In");
            builder.AddAttribute(12, "class", "py-sm-5 py-3 text-end text-sm-center");
            builder.AddContent(13, attendance.LunchIn.HasValue ? attendance.LunchIn.Value.ToString("hh:mm tt") : "N/A");
            builder.CloseElement();

            builder.OpenElement(14, "td");
            builder.AddAttribute(15, "data-title", "Lunch Out");
            builder.AddAttribute(16, "class", "py-sm-5 py-3 text-end text-sm-center");
            builder.AddContent(17, attendance.LunchOut.HasValue ? attendance.LunchOut.Value.ToString("hh:mm tt") : "N/A");
            builder.CloseElement();

            builder.OpenElement(18, "td");
            builder.AddAttribute(19, "data-title", "Duration");
            builder.AddAttribute(20, "class", "py-sm-5 py-3 text-end text-sm-center");
            if (attendance.TimeIn.HasValue && attendance.TimeOut.HasValue)
            {
                // Hours from time in to time out, rounded to two places: 08:00 to 16:20 gives
                // 8.333 and shows as 8.33hrs, since the number and the unit are added as adjacent
                // text. Lunch times do not enter the calculation.
                double duration = Math.Round((attendance.TimeOut.Value - attendance.TimeIn.Value).TotalHours, 2);
                builder.AddContent(21, duration.ToString());
                builder.AddContent(22, "hrs");
            }
            else
            {
                builder.AddContent(23, "N/A");
            }
            builder.CloseElement();
        }

        /// <summary>
        /// Draws one time cell: an optional view button that opens the image dialog, followed by
        /// the formatted time text.
        /// </summary>
        private void RenderTimeCell(RenderTreeBuilder builder, string title, string imageUrl, string time, int attendanceId, AttendanceState state, string tooltip)
        {
            builder.OpenElement(0, "td");
            builder.AddAttribute(1, "data-title", title);
            builder.AddAttribute(2, "class", "text-end text-sm-center");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "d-flex justify-content-end justify-content-sm-center");

            // The view button is rendered only when the image URL is not exactly the empty string;
            // the time text is shown either way.
            if (imageUrl != "")
            {
                builder.OpenComponent<IconButton>(5);
                // The lambda captures this row's id and state, so each button opens the dialog for
                // its own entry.
                builder.AddComponentParameter(6, "OnClick", EventCallback.Factory.Create(this, () => ShowImage(attendanceId, state)));
                builder.AddComponentParameter(7, "icon", ViewIcon);
                builder.AddComponentParameter(8, "className", "view-icon");
                builder.AddComponentParameter(9, "tooltip", tooltip);
                builder.CloseComponent();
            }

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "ml-2 mt-3");
            builder.AddContent(12, time);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            tableLoading = true;

            // No handler has touched Paginated yet, so this first request uses the object's
            // initial Skip and Take.
            var response = await ClientAttendanceService.GetAllWeeklyAttendancePaginated(Paginated);

            TotalItems = response.Count;
            Attendances = response.ResponseData;

            // Invoked once, after the first page of data is stored and before the loading flags
            // are cleared.
            await JavaScript.InvokeVoidAsync("TablePaginate");
            loadingProgress = false;
            tableLoading = false;
        }     

        /// <summary>
        /// Opens the image dialog for one attendance entry, passing the id and which time (in or
        /// out) to show.
        /// </summary>
        private async Task ShowImage(int attendanceId, AttendanceState state)
        {
            // DialogParameters keys are matched by name to the parameters of the
            // ViewAttendanceImage component.
            var parameters = new DialogParameters
            {
                { "attendanceID", attendanceId },
                { "attendanceState", state }
            };

            var options = new DialogOptions
            {
                MaxWidth = MaxWidth.Small,
                FullWidth = true,
                CloseButton = true
            };

            // Awaiting Result keeps this method pending until the dialog closes; the empty string
            // is the dialog title.
            var result = await DialogService.Show<ViewAttendanceImage>("", parameters, options).Result;
        }

        /// <summary>
        /// Handles a page-size change from the table: it records the new size, recomputes the
        /// window and reloads the rows.
        /// </summary>
        private async void HandleRowsPerPageChangedInRazor(TableStates state)
        {
            tableLoading = true;

            RowsPerPage = state.PageSize;
            // The page index is zero-based in this arithmetic, so page 2 at size 10 gives Skip 20
            // and Take 10.
            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            // The stored search text decides the query, so changing the page size during a search
            // keeps the results filtered.
            var attendance = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientAttendanceService.GetAllWeeklyAttendancePaginated(Paginated)
                : await ClientAttendanceService.SearchWeeklyAttendance(Paginated);
            TotalItems = attendance.Count;
            Attendances = attendance.ResponseData;

            tableLoading = false;
            // The framework's automatic re-render for an event runs when the handler first yields,
            // before the data arrives, so this call is needed to show the loaded rows.
            StateHasChanged();
        }

        /// <summary>
        /// Runs whenever the table's search bar reports text, and switches between a filtered and
        /// an unfiltered reload.
        /// </summary>
        private async void HandleSearchTextValue(string textValue)
        {
            TextValue = textValue;
            if (!string.IsNullOrWhiteSpace(textValue))
            {
                tableLoading = true;

                // Search sends the current Take along with the text, and results start from the
                // first page.
                Paginated.Skip = 0;
                // SearchValue is set only in this branch, so the search query always carries the
                // latest non-blank text.
                Paginated.SearchValue = textValue;
                var attendance = await ClientAttendanceService.SearchWeeklyAttendance(Paginated);

                TotalItems = attendance.Count;
                Attendances = attendance.ResponseData;

                tableLoading = false;
                StateHasChanged();
            }
            else
            {
                // Clearing the search returns to the first page of the unfiltered list.
                tableLoading= true;

                Paginated.Skip= 0;
                // Take goes back to the remembered page size; SearchValue keeps its old text, but
                // the plain query is called, so that text is not used.
                Paginated.Take = RowsPerPage;

                var attendance = await ClientAttendanceService.GetAllWeeklyAttendancePaginated(Paginated);

                TotalItems = attendance.Count;
                Attendances = attendance.ResponseData;

                tableLoading = false;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Handles page navigation from the table, using the same Skip and Take arithmetic and
        /// query choice as the page-size handler, but without updating RowsPerPage.
        /// </summary>
        private async void HandlePaginatedBtn(TableStates state)
        {
            tableLoading = true;

            Paginated.Skip = state.Page * state.PageSize;
            Paginated.Take = state.PageSize;

            var attendance = string.IsNullOrWhiteSpace(TextValue)
                ? await ClientAttendanceService.GetAllWeeklyAttendancePaginated(Paginated)
                : await ClientAttendanceService.SearchWeeklyAttendance(Paginated);
            TotalItems = attendance.Count;
            Attendances = attendance.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
    }
}
