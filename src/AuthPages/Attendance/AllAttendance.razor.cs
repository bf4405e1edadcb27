/*
 * Renders the paged attendance list at /all-attendance as a hand-built render tree: a skeleton
 * while the first page loads, then a title, breadcrumbs and a PaginatedTable of attendance rows.
 * OnInitializedAsync fetches the first page through the client attendance service. After that, the
 * table's page, page-size and search callbacks each rewrite the shared Paginated request object
 * and fetch again. Those handlers call the search endpoint whenever TextValue holds non-blank text
 * and the plain list otherwise, so paging keeps a search active. Rows with a time-in or time-out
 * image get a button that opens ViewAttendanceImage in a dialog.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Client.Response;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.AuthPages.Components.Table;
using RaldaTor.Services.ClientNest.ClientAttendanceService;
using RaldaTor.Shared.DTOs.AttendanceDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Attendance;

[Route("/all-attendance")]
public class AllAttendance : ComponentBase
{
    /// <summary>
    /// Markup handed to the icon parameter of both image buttons in every row.
    /// </summary>
    private const string ViewIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4.5C7 4.5 2.73 7.61 1 12c1.73 4.39 6 7.5 11 7.5s9.27-3.11 11-7.5c-1.73-4.39-6-7.5-11-7.5zM12 17c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5zm0-8c-1.66 0-3 1.34-3 3s1.34 3 3 3 3-1.34 3-3-1.34-3-3-3z\"/>";

    [Inject] private IJSRuntime JavaScript { get; set; }
    [Inject] private IDialogService DialogService { get; set; }
    [Inject] private IClientAttendanceService ClientAttendanceService { get; set; }
    [Inject] private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Last page size chosen through the table's rows-per-page control, starting at 5; the
    /// blank-search branch of HandleSearchTextValue restores Take from it.
    /// </summary>
    private int RowsPerPage { get; set; } = 5;
    /// <summary>
    /// Latest search text; whether it is blank decides which endpoint the paging handlers call.
    /// </summary>
    public string TextValue { get; set; } = string.Empty;

    /// <summary>
    /// One request object shared by every fetch; each handler mutates its Skip, Take or SearchValue
    /// in place before calling the service, so values set by one handler carry into the next
    /// request.
    /// </summary>
    private GetPaginatedDTO Paginated = new GetPaginatedDTO();

    private List<GetAttendanceDTO> Attendances = new List<GetAttendanceDTO>();
    /// <summary>
    /// loadingProgress swaps the whole page for a skeleton only during the first load and is never
    /// set back to true; tableLoading is passed to the table and toggled around every later fetch.
    /// </summary>
    private bool loadingProgress = true;
    private bool tableLoading = true;

    /// <summary>
    /// Only the last crumb links anywhere, to this page's own route; the first two are disabled
    /// entries.
    /// </summary>
    private List<BreadcrumbItem> _items = new List<BreadcrumbItem>
    {
        new BreadcrumbItem("Attendance", "#", disabled: true),
        new BreadcrumbItem("Manage", "#", disabled: true),
        new BreadcrumbItem("All", "/all-attendance")
    };


    /// <summary>
    /// Total row count from the last response, as opposed to Attendances, which holds only the
    /// current page's rows.
    /// </summary>
    private int TotalItems { get; set; }

    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match frames across renders; they
    /// must stay constant per call site, never computed at run time. The skeleton branch returns
    /// early, so nothing else renders until the first fetch finishes.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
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
        builder.AddAttribute(5, "ChildContent", (RenderFragment)(title => title.AddContent(6, "ATTENDANCE")));
        builder.CloseComponent();

        builder.OpenComponent<MudBreadcrumbs>(7);
        builder.AddComponentParameter(8, "Items", _items);
        builder.AddComponentParameter(9, "Class", "ml-n2 mb-n5");
        builder.CloseComponent();

        builder.OpenComponent<PaginatedTable<GetAttendanceDTO>>(11);
        builder.AddComponentParameter(12, "RowsPerPageChanged", EventCallback.Factory.Create<TableStates>(this, HandleRowsPerPageChangedInRazor));
        builder.AddComponentParameter(13, "SearchBar", EventCallback.Factory.Create<string>(this, HandleSearchTextValue));
        builder.AddComponentParameter(14, "Paginated", EventCallback.Factory.Create<TableStates>(this, HandlePaginatedBtn));
        builder.AddComponentParameter(15, "TotalItems", TotalItems);
        builder.AddComponentParameter(16, "tableLoading", tableLoading);
        // Seven matches the seven header cells below and the seven td cells each row emits; adding
        // a column means changing all three.
        builder.AddComponentParameter(17, "THCount", 7);
        builder.AddComponentParameter(18, "Title", "ALL ATTENDANCE");
        builder.AddComponentParameter(19, "Items", Attendances);
        builder.AddComponentParameter(21, "TableHeader", (RenderFragment)(header =>
        {
            header.AddMarkupContent(22, "<th class=\"text-center\">Date</th>");
            header.AddMarkupContent(23, "<th class=\"text-center\">FullName</th>");
            header.AddMarkupContent(24, "<th class=\"text-center\">Time In</th>");
            header.AddMarkupContent(25, "<th class=\"text-center\">Time Out</th>");
            header.AddMarkupContent(26, "<th class=\"text-center\">Lunch In</th>");
            header.AddMarkupContent(27, "<th class=\"text-center\">Lunch Out</th>");
            header.AddMarkupContent(28, "<th class=\"text-center\">Duration</th>");
        }));
        // Called once per attendance item; each image button's closure captures that row's item,
        // so it opens the dialog for that row's Id.
        builder.AddComponentParameter(29, "RowTemplate", (RenderFragment<GetAttendanceDTO>)(attendance => row =>
        {
            row.OpenElement(30, "td");
            row.AddAttribute(31, "data-title", "Date");
            row.AddAttribute(32, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(33, attendance.AttendanceDate.ToString("yyyy-MM-dd"));
            row.CloseElement();

            row.OpenElement(35, "td");
            row.AddAttribute(36, "data-title", "Name");
            row.AddAttribute(37, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(38, attendance.FullName);
            row.CloseElement();

            row.OpenElement(40, "td");
            row.AddAttribute(41, "data-title", "Time In");
            row.AddAttribute(42, "class", "text-end text-sm-center");
            row.OpenElement(43, "div");
            row.AddAttribute(44, "class", "d-flex justify-content-end justify-content-sm-center");
            // The view button is added only when the image URL is not the empty string; the time
            // text below is rendered either way.
            if (attendance.TimeInImageURL != "")
            {
                row.OpenComponent<IconButton>(45);
                row.AddComponentParameter(46, "OnClick", EventCallback.Factory.Create(this, () => ShowImage(attendance.Id, AttendanceState.TimeIn)));
                row.AddComponentParameter(47, "icon", ViewIcon);
                row.AddComponentParameter(48, "className", "view-icon");
                row.AddComponentParameter(49, "tooltip", "View TimeIn");
                row.CloseComponent();
            }
            row.OpenElement(50, "div");
            row.AddAttribute(51, "class", "ml-2 mt-3");
            // "hh:mm tt" gives a 12-hour time with the culture's AM/PM designator, e.g. 13:05
            // shows as 01:05 PM; a missing time shows N/A.
            row.AddContent(52, attendance.TimeIn.HasValue ? attendance.TimeIn.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();
            row.CloseElement();
            row.CloseElement();

            row.OpenElement(54, "td");
            row.AddAttribute(55, "data-title", "Time Out");
            row.AddAttribute(56, "class", "text-end text-sm-center");
            row.OpenElement(57, "div");
            row.AddAttribute(58, "class", "d-flex justify-content-end justify-content-sm-center");
            if (attendance.TimeOutImageURL != "")
            {
                row.OpenComponent<IconButton>(59);
                row.AddComponentParameter(60, "OnClick", EventCallback.Factory.Create(this, () => ShowImage(attendance.Id, AttendanceState.TimeOut)));
                row.AddComponentParameter(61, "icon", ViewIcon);
                row.AddComponentParameter(62, "className", "view-icon");
                row.AddComponentParameter(63, "tooltip", "View TimeOut");
                row.CloseComponent();
            }
            row.OpenElement(64, "div");
            row.AddAttribute(65, "class", "ml-2 mt-3");
            row.AddContent(66, attendance.TimeOut.HasValue ? attendance.TimeOut.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();
            row.CloseElement();
            row.CloseElement();

            row.OpenElement(68, "td");
            row.AddAttribute(69, "data-title", "Lunch In");
            row.AddAttribute(70, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(71, attendance.LunchIn.HasValue ? attendance.LunchIn.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();

            row.OpenElement(73, "td");
            row.AddAttribute(74, "data-title", "Lunch Out");
            row.AddAttribute(75, "class", "py-sm-5 py-3 text-end text-sm-center");
            row.AddContent(76, attendance.LunchOut.HasValue ? attendance.LunchOut.Value.ToString("hh:mm tt") : "N/A");
            row.CloseElement();

            row.OpenElement(78, "td");
            row.AddAttribute(79, "data-title", "Duration");
            row.AddAttribute(80, "class", "py-sm-5 py-3 text-end text-sm-center");
            // Needs both times; lunch times do not reduce it. Example: in 08:15, out 17:00 gives
            // 8.75 TotalHours, rounded to two places stays 8.75, shown as "8.75" followed directly
            // by "hrs".
            if (attendance.TimeIn.HasValue && attendance.TimeOut.HasValue)
            {
                double duration = Math.Round((attendance.TimeOut.Value - attendance.TimeIn.Value).TotalHours, 2);
                row.AddContent(81, string.Format("{0:N0}", duration.ToString()));
                row.AddContent(82, "hrs");
            }
            else
            {
                row.AddContent(83, "N/A");
            }
            row.CloseElement();
        }));
        builder.CloseComponent();

        builder.CloseElement();
    }

    /// <summary>
    /// Runs once; Blazor renders again after it returns, so no StateHasChanged is needed here.
    /// TablePaginate is awaited before the flags clear, so the skeleton is still what is rendered
    /// when it runs.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        tableLoading = true;

        // Paginated still holds its initial values here, since no handler has run yet.
        PaginatedTableResponse<GetAttendanceDTO> result = await ClientAttendanceService.GetAllAttendancePaginated(Paginated);

        TotalItems = result.Count;
        Attendances = result.ResponseData;

        await JavaScript.InvokeVoidAsync("TablePaginate");
        loadingProgress = false;
        tableLoading = false;

    }

    /// <summary>
    /// Opens ViewAttendanceImage with the row's id and which time, in or out, to show; awaiting
    /// Result keeps the method pending until the dialog closes.
    /// </summary>
    private async Task ShowImage(int attendanceId, AttendanceState state)
    {

        var parameters = new DialogParameters();
        parameters.Add("attendanceID", attendanceId);
        parameters.Add("attendanceState", state);

        var options = new DialogOptions()
        {
            MaxWidth = MaxWidth.Small,
            FullWidth = true,
            CloseButton = true,
        };
        var dialog = await DialogService.Show<ViewAttendanceImage>("", parameters, options).Result;

    }
    /// <summary>
    /// Registered as an EventCallback, so Blazor re-renders when this async void method returns at
    /// its first await, showing tableLoading; the explicit StateHasChanged at the end is what
    /// renders the fetched rows.
    /// </summary>
    private async void HandleRowsPerPageChangedInRazor(TableStates state)
    {
        tableLoading = true;
        RowsPerPage = state.PageSize;

        // Page is multiplied by page size, e.g. page 2 at 10 rows gives Skip 20 and Take 10, so
        // page 0 starts at the first row.
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;


        // While search text is present, paging stays within search results, using the SearchValue
        // stored earlier by HandleSearchTextValue.
        PaginatedTableResponse<GetAttendanceDTO> result = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientAttendanceService.GetAllAttendancePaginated(Paginated)
            : await ClientAttendanceService.SearchAllAttendance(Paginated);
        TotalItems = result.Count;
        Attendances = result.ResponseData;

        tableLoading = false;
        StateHasChanged();
    }
    /// <summary>
    /// Every non-blank search text goes to the search endpoint using the current Take.
    /// Skip is reset to zero, so the results start at the first page.
    /// </summary>
    private async void HandleSearchTextValue(string textValue)
    {
        TextValue = textValue;

        if (!string.IsNullOrWhiteSpace(textValue))
        {
            tableLoading = true;
            // Stored in the shared request so later page and page-size changes reuse the same
            // search.
            Paginated.SearchValue = textValue;
            Paginated.Skip = 0;

            PaginatedTableResponse<GetAttendanceDTO> result = await ClientAttendanceService.SearchAllAttendance(Paginated);
            TotalItems = result.Count;
            Attendances = result.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
        else
        {
            // Blank text returns to the unfiltered list at the first page, with Take restored from
            // RowsPerPage.
            tableLoading = true;
            Paginated.Skip = 0;
            Paginated.Take = RowsPerPage;

            PaginatedTableResponse<GetAttendanceDTO> result = await ClientAttendanceService.GetAllAttendancePaginated(Paginated);
            TotalItems = result.Count;
            Attendances = result.ResponseData;

            tableLoading = false;
            StateHasChanged();
        }
    }
    /// <summary>
    /// Same fetch as the page-size handler, but RowsPerPage is left unchanged, so a later blank
    /// search restores the size last set through the rows-per-page control.
    /// </summary>
    private async void HandlePaginatedBtn(TableStates state)
    {
        tableLoading = true;

        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        PaginatedTableResponse<GetAttendanceDTO> result = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientAttendanceService.GetAllAttendancePaginated(Paginated)
            : await ClientAttendanceService.SearchAllAttendance(Paginated);
        TotalItems = result.Count;
        Attendances = result.ResponseData;

        tableLoading = false;
        // Needed for the same reason as in the page-size handler: the automatic re-render happened
        // at the first await, before the results arrived.
        StateHasChanged();
    }
}
