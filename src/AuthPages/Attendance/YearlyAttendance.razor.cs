/*
 * Loads a paged list of yearly attendance records for the /all-yearly-attendance page and reloads
 * it when the pager or the search text changes. Every load goes through one shared
 * GetPaginatedDTO. Its Skip, Take and SearchValue are set before each call, and the response's
 * Count and ResponseData are then copied into TotalItems and Attendances. While search text is
 * present, paging uses the search call; when it is blank, paging uses the plain list call.
 * ShowImage opens a dialog for one record's image.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.Client.Response;
using RaldaTor.Services.ClientNest.ClientAttendanceService;
using RaldaTor.Shared.DTOs.AttendanceDTO;
using RaldaTor.Shared.Enum;
using RaldaTor.Shared.Response;

namespace RaldaTor.AuthPages.Attendance;

[Route("/all-yearly-attendance")]
public partial class YearlyAttendance : ComponentBase
{
    [Inject] IDialogService DialogService { get; set; }
    [Inject] IJSRuntime JavaScript { get; set; }
    [Inject] IClientAttendanceService ClientAttendanceService { get; set; }
    [Inject] NavigationManager NavigationManager { get; set; }

    bool loadingProgress = true;
    /// <summary>
    /// Remembered page size. Clearing the search restores Take from it, because a search keeps
    /// whatever Take was last set.
    /// </summary>
    int RowsPerPage = 5;
    public string TextValue { get; set; } = string.Empty;
    GetPaginatedDTO Paginated = new();
    List<GetAttendanceDTO> Attendances = new();

    private int TotalItems { get; set; }
    bool tableLoading = true;


    protected override async Task OnInitializedAsync()
    {
        loadingProgress = true;
        tableLoading = true;
        var response = await ClientAttendanceService.GetAllYearlyAttendancePaginated(Paginated);
        TotalItems = response.Count;
        Attendances = response.ResponseData;
        // The JavaScript TablePaginate function is called only after the first page of data is in
        // place, and both loading flags drop only after it returns.
        await JavaScript.InvokeVoidAsync("TablePaginate");
        loadingProgress = false;
        tableLoading = false;
    }

    /// <summary>
    /// Passes the record id and state to the dialog by parameter name, then waits until the dialog
    /// is closed.
    /// </summary>
    async Task ShowImage(int attendanceId, AttendanceState state)
    {
        var parameters = new DialogParameters
        {
            {"attendanceID" , attendanceId},
            {"attendanceState" , state},
        };

        var options = new DialogOptions()
        {
            MaxWidth = MaxWidth.Small,
            FullWidth = true,
            CloseButton = true
        };

        var dialog = DialogService.Show<ViewAttendanceImage>("", parameters, options);
        var result = await dialog.Result;
    }

    /// <summary>
    /// Same reload as HandlePaginatedBtn, but it also stores the new page size in RowsPerPage.
    /// Example: Page 2 with PageSize 10 gives Skip 20 and Take 10. The method returns void, so
    /// nothing awaits it, and StateHasChanged is what shows the new rows once they arrive.
    /// </summary>
    private async void HandleRowsPerPageChangedInRazor(TableStates state)
    {
        tableLoading = true;
        RowsPerPage = state.PageSize;
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        var response = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientAttendanceService.GetAllYearlyAttendancePaginated(Paginated)
            : await ClientAttendanceService.SearchYearlyAttendance(Paginated);
        TotalItems = response.Count;
        Attendances = response.ResponseData;
        tableLoading = false;
        StateHasChanged();
    }

    private async void HandleSearchTextValue(string textValue)
    {
        TextValue = textValue;
        if (!string.IsNullOrWhiteSpace(textValue))
        {
            tableLoading = true;
            // The search starts from the first page and keeps the current Take.
            Paginated.Skip = 0;
            Paginated.SearchValue = textValue;
            var response = await ClientAttendanceService.SearchYearlyAttendance(Paginated);
            TotalItems = response.Count;
            Attendances = response.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
        else
        {
            tableLoading = true;
            Paginated.Skip = 0;
            // Clearing the search restores the remembered page size and returns to the first page.
            Paginated.Take = RowsPerPage;
            var response = await ClientAttendanceService.GetAllYearlyAttendancePaginated(Paginated);
            TotalItems = response.Count;
            Attendances = response.ResponseData;
            tableLoading = false;
            StateHasChanged();
        }
    }

    private async void HandlePaginatedBtn(TableStates state)
    {
        tableLoading = true;
        Paginated.Skip = state.Page * state.PageSize;
        Paginated.Take = state.PageSize;
        var response = string.IsNullOrWhiteSpace(TextValue)
            ? await ClientAttendanceService.GetAllYearlyAttendancePaginated(Paginated)
            : await ClientAttendanceService.SearchYearlyAttendance(Paginated);
        TotalItems = response.Count;
        Attendances = response.ResponseData;
        tableLoading = false;
        StateHasChanged();
    }

    List<BreadcrumbItem> _items = new()
    {
        new BreadcrumbItem("Attendance", "#", disabled: true),
        new BreadcrumbItem("Manage", "#", disabled: true),
        new BreadcrumbItem("Yearly", "/all-yearly-attendance", disabled: false),

    };

}
