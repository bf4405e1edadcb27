/*
 * Renders a Blazor business calendar page with two parts: a month grid whose day cells are marked
 * for appointments, events and open slots, and a side drawer that lists the selected day's events
 * and appointments and has a button to book one. OnInitializedAsync loads events, the business's
 * appointments and the slots through the injected services, using a BizId read from local storage,
 * and a skeleton shows until they arrive. Clicking a weekday in the shown month opens the drawer
 * and sets selectedDate, and every drawer section filters by that date. The create button opens
 * either a slot dialog or a concern dialog, and AddAppointment then posts the booking and appends
 * it to dbAppointments so the next render shows it. The month buttons move currentDate, and the
 * grid is recomputed from it on every render.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Dialog.AppointmentDialog;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.DTOs.EventsDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;
using static RaldaTor.Utilities.Helpers;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage.ServicePage;

/// <summary>
/// The page is reachable at this route, and the third breadcrumb links back to the same path.
/// </summary>
[Route("/business-calendar")]
public class Appointment : ComponentBase
{
    /// <summary>
    /// Shows the result of a booking attempt as a short toast message.
    /// </summary>
    [Inject] private ISnackbar snackbar { get; set; }
    /// <summary>
    /// Opens SlotDialog or TimeSelectionDialog from ShowTimePicker and awaits the user's choice.
    /// </summary>
    [Inject] private IDialogService dialog { get; set; }
    /// <summary>
    /// Supplies the stored "BizId" string, which is read again at load time and on every booking.
    /// </summary>
    [Inject] private ILocalStorageService localStorageService { get; set; }
    [Inject] private global::RaldaTor.Services.ClientEventsService.IClientZALRIVOEventsService eventsService { get; set; }
    [Inject] private global::RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices.IClientAppointmentService appointmentService { get; set; }
    
    [Inject] private NavigationManager navigationManager {  get; set; }
    
    /// <summary>
    /// GenerateCalendar fills this with rows of seven dates each. The grid drawn in RenderCalendar
    /// is produced by the Get…Days methods instead.
    /// </summary>
    private List<List<DateTime>> weeks = new List<List<DateTime>>();
    private List<DateTime> DaysInMonth = new List<DateTime>();
    /// <summary>
    /// Starts as today and changes only in OpenAppointmentTab. The drawer title, the event and
    /// appointment filters and the booking date all read it.
    /// </summary>
    public DateTime selectedDate { get; set; } = DateTime.Today;
    /// <summary>
    /// Overwritten for each cell in RenderDay and read right away for that cell's tooltip, so it
    /// only holds the value of the last cell drawn.
    /// </summary>
    public string Availability = "Available";
    
    /// <summary>
    /// Only BizId is set before the page sends this to GetAllAppointments. Any other paging values
    /// stay at the DTO's defaults.
    /// </summary>
    private GetZALRIVOPaginatedDTO Paginated { get; set; } = new GetZALRIVOPaginatedDTO();
    public List<GetAppointmentDTO> dbAppointments {get; set;} = new();
    /// <summary>
    /// Loaded once in OnInitializedAsync for the initial selectedDate and never reloaded when the
    /// month or the selected day changes.
    /// </summary>
    public List<GetSlotsDTO> dbSlot { get; set; } = new();
    public List<GetEventsDTO> dbEvents        {get; set;} = new List<GetEventsDTO>();
    
    /// <summary>
    /// A single instance reused across bookings, so fields set by one booking, such as the chosen
    /// slot, remain set for the next one unless they are overwritten.
    /// </summary>
    public CreateAppointmentDTO AppointmentData { get; set; } = new CreateAppointmentDTO();
    private bool isLoading { get; set; }

    /// <summary>
    /// SVG path markup passed as the Icon value of MudBlazor icon components.
    /// </summary>
    private const string BackIcon = "<path d=\"M20 11H6.83l2.88-2.88c.39-.39.39-1.02 0-1.41-.39-.39-1.02-.39-1.41 0L3.71 11.3c-.39.39-.39 1.02 0 1.41L8.3 17.3c.39.39 1.02.39 1.41 0 .39-.39.39-1.02 0-1.41L6.83 13H20c.55 0 1-.45 1-1s-.45-1-1-1z\"/>";
    private const string CalendarIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 3h-1V2c0-.55-.45-1-1-1s-1 .45-1 1v1H7V2c0-.55-.45-1-1-1s-1 .45-1 1v1H4c-1.1 0-2 .9-2 2v16c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2zm-1 18H5c-.55 0-1-.45-1-1V8h16v12c0 .55-.45 1-1 1z\"/>";
    private const string AddIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M18 13h-5v5c0 .55-.45 1-1 1s-1-.45-1-1v-5H6c-.55 0-1-.45-1-1s.45-1 1-1h5V6c0-.55.45-1 1-1s1 .45 1 1v5h5c.55 0 1 .45 1 1s-.45 1-1 1z\"/>";
    private const string PreviousIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M14.91 6.71c-.39-.39-1.02-.39-1.41 0L8.91 11.3c-.39.39-.39 1.02 0 1.41l4.59 4.59c.39.39 1.02.39 1.41 0 .39-.39.39-1.02 0-1.41L11.03 12l3.88-3.88c.38-.39.38-1.03 0-1.41z\"/>";
    private const string NextIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M9.31 6.71c-.39.39-.39 1.02 0 1.41L13.19 12l-3.88 3.88c-.39.39-.39 1.02 0 1.41.39.39 1.02.39 1.41 0l4.59-4.59c.39-.39.39-1.02 0-1.41L10.72 6.7c-.38-.38-1.02-.38-1.41.01z\"/>";

    /// <summary>
    /// Only the Appointments crumb is enabled. The other two appear as disabled text.
    /// </summary>
    private List<BreadcrumbItem> _items = new()
    {
        new BreadcrumbItem("Clients",           href: "#",        disabled: true),
        new BreadcrumbItem("Services",         href: "/services",         disabled: true),
        new BreadcrumbItem("Appointments",  href: "/business-calendar",  disabled: false),
    };
    
    /// <summary>
    /// The order of steps matters: isLoading makes the first render show only the skeleton, and
    /// GenerateCalendar runs only after currentDate has been set. isLoading is cleared only when
    /// every await succeeds, so a failing service call leaves the skeleton on screen.
    /// </summary>
    protected override async Task OnInitializedAsync()
    {
        isLoading      = true;
        currentDate    = DateTime.Today;        
        dbEvents = await eventsService.GetAllEvents();
        // A missing or non-numeric value makes TryParse return false, and BizId then stays 0. That
        // 0 is sent to the service without any check.
        int.TryParse( await localStorageService.GetItemAsync<string>("BizId"), out int BizId);
        Paginated.BizId = BizId;
        var response        = await appointmentService.GetAllAppointments(Paginated);
        // Decides whether RenderDay adds the slot-date class to days that still have open slots.
        FreeAvailable = response.FreeAvailable;
        dbSlot              = await appointmentService.GetAvailableSlots(selectedDate);
        // A null ResponseData is replaced with an empty list, so the Any and Where calls later on
        // need no null check.
        dbAppointments      = response.ResponseData ?? new List<GetAppointmentDTO>();
        GenerateCalendar();
        isLoading      = false;
    }
    
    private DateTime currentDate;
    public MudBlazor.Color ToolTipColor;
    public bool FreeAvailable;

    /// <summary>
    /// Builds the markup by hand. The integers are Blazor sequence numbers, which the renderer uses
    /// to match frames between renders, so each one must stay fixed at its place in the code.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Rendered before the loading check, so the page's styles are present while the skeleton
        // shows as well.
        builder.OpenComponent<AppointmentCSS>(0);
        builder.CloseComponent();

        if (isLoading)
        {
            builder.OpenComponent<TableSkeletonLoading>(1);
            builder.CloseComponent();
            // Returns before the page body is built, so none of the code below runs until loading
            // has finished.
            return;
        }

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "pa-sm-10 pa-5 overflow-hidden");

        builder.OpenElement(4, "div");
        builder.AddAttribute(5, "class", "d-flex gap-3");
        builder.OpenComponent<MudText>(6);
        builder.AddAttribute(7, "Typo", Typo.h4);
        builder.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(9, "Business Calendar")));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenComponent<MudBreadcrumbs>(11);
        builder.AddAttribute(12, "Items", _items);
        builder.AddAttribute(13, "Class", "ml-n2");
        builder.CloseComponent();

        builder.OpenComponent<MudDrawer>(15);
        builder.AddAttribute(16, "Anchor", Anchor.End);
        builder.AddAttribute(17, "Elevation", 20);
        builder.AddAttribute(18, "Overlay", false);
        builder.AddAttribute(19, "Class", "appointment-tab");
        builder.AddAttribute(20, "Width", "400px");
        builder.AddAttribute(21, "Variant", DrawerVariant.Temporary);
        // Open and OpenChanged form a two-way binding, so isOpen follows the drawer whether it is
        // closed from the drawer itself or from toggleAppointmentTab.
        builder.AddAttribute(22, "Open", isOpen);
        builder.AddAttribute(23, "OpenChanged", EventCallback.Factory.Create<bool>(this, value => isOpen = value));
        // The drawer content is built anew on each render, so it always reflects the current
        // selectedDate and lists.
        builder.AddAttribute(24, "ChildContent", new RenderFragment(RenderAppointmentTab));
        builder.CloseComponent();

        RenderCalendar(builder);

        builder.CloseElement();
    }

    private void RenderAppointmentTab(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudDrawerHeader>(25);
        builder.AddAttribute(26, "Class", "appointment-header pb-3");
        builder.AddAttribute(27, "ChildContent", (RenderFragment)(header =>
        {
            header.OpenElement(28, "div");
            header.AddAttribute(29, "class", "d-flex align-center justify-between w-100");
            header.OpenComponent<MudIconButton>(30);
            header.AddAttribute(31, "Icon", BackIcon);
            header.AddAttribute(32, "Color", Color.Default);
            header.AddAttribute(33, "Style", "margin-right: 20px;");
            // Flips isOpen, and because the drawer is already open when this button can be
            // clicked, that closes it.
            header.AddAttribute(34, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, toggleAppointmentTab));
            header.CloseComponent();
            header.OpenComponent<MudText>(36);
            header.AddAttribute(37, "Class", "fw-bold");
            header.AddAttribute(38, "Style", "color: #101642;font-size: 20px !important;");
            header.AddAttribute(39, "ChildContent", (RenderFragment)(title => title.AddContent(40, "Appointment")));
            header.CloseComponent();
            header.CloseElement();
        }));
        builder.CloseComponent();

        builder.OpenComponent<MudGrid>(42);
        builder.AddAttribute(43, "Style", "padding: 0 15px;");
        builder.AddAttribute(44, "ChildContent", (RenderFragment)(grid =>
        {
            grid.OpenComponent<MudItem>(45);
            grid.AddAttribute(46, "xs", 12);
            grid.AddAttribute(47, "Class", "d-flex align-center justify-start gap-3");
            grid.AddAttribute(48, "ChildContent", (RenderFragment)(item =>
            {
                item.OpenComponent<MudIcon>(49);
                item.AddAttribute(50, "Icon", CalendarIcon);
                item.CloseComponent();
                item.OpenComponent<MudText>(52);
                item.AddAttribute(53, "Style", "font-size: 25px !important; \n                                    font-weight: 700; \n                                    color: #101642;");
                // Shows the day last picked in the grid, for example "Mar 07, 2024".
                item.AddAttribute(54, "ChildContent", (RenderFragment)(text => text.AddContent(55, selectedDate.Date.ToString("MMM dd, yyyy"))));
                item.CloseComponent();
            }));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(57);
            grid.AddAttribute(58, "xs", 12);
            grid.AddAttribute(59, "ChildContent", new RenderFragment(RenderEvents));
            grid.CloseComponent();

            grid.OpenComponent<MudItem>(99);
            grid.AddAttribute(100, "xs", 12);
            grid.AddAttribute(101, "ChildContent", new RenderFragment(RenderAppointments));
            grid.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Lists the events that fall on selectedDate as clickable cards.
    /// </summary>
    private void RenderEvents(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(60);
        builder.AddAttribute(61, "Style", "font-size: 20px !important; font-weight: 700; color: #101642");
        builder.AddAttribute(62, "ChildContent", (RenderFragment)(text => text.AddContent(63, "ZALRIVO Event")));
        builder.CloseComponent();

        builder.OpenElement(65, "div");
        builder.AddAttribute(66, "class", "d-flex flex-column gap-2");
        // The empty message appears only when no events were loaded at all. When events exist but
        // none match this day, the section renders no cards and no message.
        if (dbEvents == null || dbEvents.Count == 0)
        {
            builder.OpenComponent<MudText>(67);
            builder.AddAttribute(68, "ChildContent", (RenderFragment)(text => text.AddContent(69, "No event for this day.")));
            builder.CloseComponent();
        }
        else
        {
            // Recurring events match by weekday alone, so a weekly event set on Tuesday shows on
            // every Tuesday. One-off events must match the calendar date exactly, and the time of
            // day is ignored.
            var dayEvents = dbEvents.Where(events => events.RecurrenceType != EventRecurrenceType.None
                ? events.RecurrenceDay == selectedDate.DayOfWeek
                : events.Date.Date == selectedDate.Date);

            foreach (var zalrivoEvent in dayEvents)
            {
                builder.OpenElement(70, "div");
                builder.AddAttribute(71, "class", "event-card");
                // Each foreach iteration captures its own zalrivoEvent, so every card navigates to
                // the Link of its own event.
                builder.AddAttribute(72, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => navigationManager.NavigateTo(zalrivoEvent.Link)));

                builder.OpenElement(73, "div");
                builder.AddAttribute(74, "class", "event-img-container");
                builder.AddAttribute(75, "style", "overflow: hidden;");
                builder.OpenComponent<MudImage>(76);
                builder.AddAttribute(77, "Src", zalrivoEvent.ImgUrl);
                builder.AddAttribute(78, "Alt", "Event Photo");
                builder.AddAttribute(79, "Class", "event-img");
                builder.AddAttribute(80, "ObjectFit", ObjectFit.Cover);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenComponent<MudText>(82);
                builder.AddAttribute(83, "Style", "font-size: 20px !important; font-weight: 700;");
                builder.AddAttribute(84, "ChildContent", (RenderFragment)(text => text.AddContent(85, zalrivoEvent.Title)));
                builder.CloseComponent();

                builder.OpenElement(87, "div");
                builder.AddAttribute(88, "class", "event-details");
                builder.OpenComponent<MudText>(89);
                builder.AddAttribute(90, "Style", "font-size: 15px !important;");
                // Shows the selected day instead of the event's stored Date, which gives recurring
                // events the date of the occurrence being viewed.
                builder.AddAttribute(91, "ChildContent", (RenderFragment)(text => text.AddContent(92, selectedDate.Date.ToString("MMM dd, yyyy"))));
                builder.CloseComponent();
                builder.OpenComponent<MudText>(94);
                builder.AddAttribute(95, "Style", "font-size: 15px !important;");
                builder.AddAttribute(96, "ChildContent", (RenderFragment)(text => text.AddContent(97, FormatTime(zalrivoEvent.Time))));
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
        }
        builder.CloseElement();
    }

    /// <summary>
    /// Lists the appointments on selectedDate, then adds the button that starts a booking.
    /// </summary>
    private void RenderAppointments(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(102);
        builder.AddAttribute(103, "Style", "font-size: 20px !important; font-weight: 700; color: #101642;");
        builder.AddAttribute(104, "ChildContent", (RenderFragment)(text => text.AddContent(105, "Current Appointment")));
        builder.CloseComponent();

        builder.OpenElement(107, "div");
        builder.AddAttribute(108, "class", "d-flex flex-column gap-2");
        // As with events, the empty message depends on the whole list being empty and not on this
        // day having no matches.
        if (dbAppointments == null || dbAppointments.Count == 0)
        {
            builder.OpenComponent<MudText>(109);
            builder.AddAttribute(110, "ChildContent", (RenderFragment)(text => text.AddContent(111, "No appointment for this day.")));
            builder.CloseComponent();
        }
        else
        {
            // Compares only the date parts, so an appointment at any time of day on the selected
            // date is listed.
            foreach (var appointment in dbAppointments.Where(sched => sched.Date.Date == selectedDate.Date))
            {
                builder.OpenElement(112, "div");
                builder.AddAttribute(113, "class", "appointment-card");

                builder.OpenElement(114, "div");
                builder.OpenComponent<MudImage>(115);
                builder.AddAttribute(116, "Src", "./images/ZALRIVOLogo/zalrivo-logo-white-transparent.png");
                builder.AddAttribute(117, "Alt", "ZALRIVO Logo");
                builder.AddAttribute(118, "ObjectFit", ObjectFit.Contain);
                builder.AddAttribute(119, "Width", (int?)100);
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(121, "div");
                builder.OpenComponent<MudText>(122);
                builder.AddAttribute(123, "Style", "font-size: 20px !important; font-weight: 700;");
                builder.AddAttribute(124, "ChildContent", (RenderFragment)(text =>
                {
                    // AddContent renders the AppointmentType enum value as text, followed by the
                    // word "Appointment".
                    text.AddContent(125, appointment.AppointmentType);
                    text.AddContent(126, " Appointment");
                }));
                builder.CloseComponent();
                builder.OpenComponent<MudText>(128);
                builder.AddAttribute(129, "Style", "font-size: 15px !important;");
                builder.AddAttribute(130, "ChildContent", (RenderFragment)(text => text.AddContent(131, appointment.Date.ToString("MMM dd, yyyy"))));
                builder.CloseComponent();
                // The dash appears only when both times are missing. If only one is null,
                // GetValueOrDefault passes that type's default value to FormatTime.
                if (appointment.Start is null && appointment.End is null)
                {
                    builder.OpenComponent<MudText>(132);
                    builder.AddAttribute(133, "ChildContent", (RenderFragment)(text => text.AddContent(134, "-")));
                    builder.CloseComponent();
                }
                else
                {
                    builder.OpenComponent<MudText>(135);
                    builder.AddAttribute(136, "ChildContent", (RenderFragment)(text =>
                    {
                        text.AddContent(137, FormatTime(appointment.Start.GetValueOrDefault()));
                        text.AddContent(138, " - ");
                        text.AddContent(139, FormatTime(appointment.End.GetValueOrDefault()));
                    }));
                    builder.CloseComponent();
                }
                builder.CloseElement();

                builder.CloseElement();
            }
        }
        builder.CloseElement();

        builder.OpenComponent<MudButton>(141);
        builder.AddAttribute(142, "Style", "color: #101642;\n                                      border-radius: 15px;");
        // ShowTimePicker is the only entry point that leads to AddAppointment.
        builder.AddAttribute(143, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowTimePicker));
        builder.AddAttribute(144, "StartIcon", AddIcon);
        builder.AddAttribute(145, "Class", "pa-3 mt-1");
        builder.AddAttribute(146, "ChildContent", (RenderFragment)(text => text.AddContent(147, "Create Appointment")));
        builder.CloseComponent();
    }

    /// <summary>
    /// Draws the title card, the month navigation, the colour legend, the weekday header and then
    /// the day cells. The cells are laid out as previous-month filler, the month's own days and
    /// next-month filler, so the grid always starts on a Sunday.
    /// </summary>
    private void RenderCalendar(RenderTreeBuilder builder)
    {
        builder.OpenElement(149, "div");
        builder.AddAttribute(150, "class", "mt-11 px-5 px-sm-11 pt-0 pt-sm-1 pb-5 mb-15");
        builder.AddAttribute(151, "style", "background: white; border-radius: 12px; ");

        builder.OpenComponent<TableHeader>(152);
        builder.AddAttribute(153, "title", "Business Calendar");
        builder.CloseComponent();

        builder.OpenElement(155, "div");
        builder.AddAttribute(156, "class", "calendar");

        builder.OpenElement(157, "div");
        builder.AddAttribute(158, "class", "calendar-header d-flex flex-column flex-md-row");

        builder.OpenElement(159, "div");
        builder.AddAttribute(160, "class", "d-flex align-center justify-center");
        builder.AddAttribute(161, "style", "gap: 25px;");
        builder.OpenComponent<IconButton>(162);
        builder.AddAttribute(163, "icon", PreviousIcon);
        builder.AddAttribute(164, "OnClick", EventCallback.Factory.Create(this, PreviousMonth));
        builder.CloseComponent();
        builder.OpenComponent<MudText>(166);
        builder.AddAttribute(167, "Typo", Typo.subtitle1);
        builder.AddAttribute(168, "ChildContent", (RenderFragment)(text => text.AddContent(169, currentDate.ToString("MMMM yyyy"))));
        builder.CloseComponent();
        builder.OpenComponent<IconButton>(171);
        builder.AddAttribute(172, "icon", NextIcon);
        builder.AddAttribute(173, "OnClick", EventCallback.Factory.Create(this, NextMonth));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(175, "div");
        builder.AddAttribute(176, "class", "color-indicator d-flex justify-content-center flex-column flex-sm-row");
        // The first argument is the data-aos-delay value, which staggers the fade-up animation of
        // the four chips.
        RenderLegendChip(builder, "200", "color:black; background-color: rgba(194,248,203,0.5);", "Free Appointment");
        RenderLegendChip(builder, "300", "color:black; background-color: rgba(189,224,254, 0.4);", "Appointment");
        RenderLegendChip(builder, "500", "color:black; background-color: rgba(255,242,178,0.5);", "Event");
        RenderLegendChip(builder, "700", "color:black; background-color: rgba(184,184,255,0.3);", "Appointment & Event");
        builder.CloseElement();

        builder.CloseElement();

        builder.OpenElement(213, "div");
        builder.AddAttribute(214, "class", "days-header");
        // Enum.GetValues returns DayOfWeek in value order from Sunday (0) to Saturday (6), which
        // matches the Sunday-first cell layout, and each name is cut to three letters such as
        // "Sun".
        foreach (var day in Enum.GetValues(typeof(DayOfWeek)))
        {
            builder.OpenComponent<MudText>(215);
            builder.AddAttribute(216, "Typo", Typo.h4);
            builder.AddAttribute(217, "Class", "day-name");
            builder.AddAttribute(218, "ChildContent", (RenderFragment)(text => text.AddContent(219, day.ToString().Substring(0, 3))));
            builder.CloseComponent();
        }
        builder.CloseElement();

        builder.OpenElement(221, "div");
        builder.AddAttribute(222, "class", "days");
        // For March 2024, whose first day is a Friday, this gives five filler cells for Feb 25 to
        // Feb 29, followed by the days of March.
        foreach (var day in GetPreviousMonthDays(currentDate))
        {
            RenderBlankDay(builder, day);
        }
        foreach (var day in GetDaysOfMonth(currentDate))
        {
            RenderDay(builder, day);
        }
        foreach (var day in GetNextMonthDays(currentDate))
        {
            RenderBlankDay(builder, day);
        }
        builder.CloseElement();

        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// Called four times with the same sequence numbers, so Blazor matches the chips in order of
    /// appearance, as it does for the items of a loop.
    /// </summary>
    private void RenderLegendChip(RenderTreeBuilder builder, string delay, string style, string label)
    {
        builder.OpenComponent<MudChip<string>>(177);
        builder.AddAttribute(179, "Label", true);
        builder.AddAttribute(180, "data-aos", "fade-up");
        builder.AddAttribute(181, "data-aos-delay", delay);
        builder.AddAttribute(182, "Style", style);
        builder.AddAttribute(183, "ChildContent", (RenderFragment)(text => text.AddContent(184, label)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Filler cells for the neighbouring months get only the other-month styling, with no click
    /// handler and no markers.
    /// </summary>
    private void RenderBlankDay(RenderTreeBuilder builder, DateTime day)
    {
        builder.OpenComponent<MudText>(223);
        builder.AddAttribute(224, "Typo", Typo.h4);
        builder.AddAttribute(225, "Class", "day blank-day other-month");
        builder.AddAttribute(226, "ChildContent", (RenderFragment)(text => text.AddContent(227, day.Day)));
        builder.CloseComponent();
    }

    /// <summary>
    /// Computes the CSS markers for one day and draws the day as a clickable cell with a tooltip.
    /// </summary>
    private void RenderDay(RenderTreeBuilder builder, DateTime day)
    {
        var isWeekend = day.DayOfWeek == DayOfWeek.Sunday || day.DayOfWeek == DayOfWeek.Saturday;
        // Checks the whole loaded list, so a day can be marked only if its appointment was
        // returned in the initial load or added by AddAppointment.
        var hasAppointment = dbAppointments.Any(appointment => appointment.Date.Date == day.Date);
        // Uses the same recurrence rule as RenderEvents, so a weekly event marks every matching
        // weekday of every month shown.
        var hasEvent = dbEvents.Any(zalrivoEvent => zalrivoEvent.RecurrenceType != EventRecurrenceType.None
            ? zalrivoEvent.RecurrenceDay == day.Date.DayOfWeek
            : zalrivoEvent.Date.Date == day.Date);

        // The classes build up in sequence. A day with both an appointment and an event gets
        // appointment-date, event-date and mix-date, so the legend's "Appointment & Event" style
        // depends on mix-date.
        var dayClass = isWeekend ? "disable" : "";
        dayClass += hasAppointment ? " appointment-date" : "";
        dayClass += hasEvent ? " event-date" : "";
        dayClass += hasAppointment && hasEvent ? " mix-date" : "";
        // A day counts as having open slots when a slot on that date has ReservedSlots below
        // TotalSlots, for example 2 of 5 reserved. Without FreeAvailable the class is never added.
        dayClass += FreeAvailable && dbSlot.Any(slot => slot.Date.Date == day.Date.Date && slot.ReservedSlots < slot.TotalSlots) ? " slot-date" : "";

        // Saturdays and Sundays get an "Unavailable" tooltip in the default colour, and every
        // other day gets "Available" in green.
        if (isWeekend)
        {
            Availability = "Unavailable";
            ToolTipColor = Color.Default;
        }
        else
        {
            Availability = "Available";
            ToolTipColor = Color.Success;
        }

        // Weekends get a handler that does nothing, so clicking them never opens the drawer or
        // changes selectedDate.
        var onDayClick = !isWeekend && day.Month == currentDate.Month
            ? new Action(() => OpenAppointmentTab(day))
            : new Action(() => DoNothing(day));

        builder.OpenElement(228, "div");
        builder.AddAttribute(229, "class", "day " + dayClass + " ");
        // The chosen action is wrapped in an EventCallback on this component, so a click makes the
        // page render again after the handler runs.
        builder.AddAttribute(230, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onDayClick));
        builder.OpenComponent<MudTooltip>(231);
        builder.AddAttribute(232, "Text", Availability);
        builder.AddAttribute(233, "Color", ToolTipColor);
        builder.AddAttribute(234, "Class", "tooltip");
        builder.AddAttribute(235, "ChildContent", (RenderFragment)(tooltip =>
        {
            tooltip.OpenComponent<MudText>(236);
            tooltip.AddAttribute(237, "Typo", Typo.h4);
            // Cells are generated at midnight, so this equality with DateTime.Today holds for
            // exactly one cell and only when today falls in the shown month.
            tooltip.AddAttribute(238, "Class", "day-number " + (isWeekend ? "disable " : "") + (day == DateTime.Today ? "fw-big" : ""));
            tooltip.AddAttribute(239, "ChildContent", (RenderFragment)(text => text.AddContent(240, day.Day)));
            tooltip.CloseComponent();
        }));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Wired to the drawer's back button.
    /// </summary>
    private void toggleAppointmentTab()
    {
        isOpen = !isOpen;
    }
    public bool isOpen = false;

    /// <summary>
    /// Sets selectedDate before the next render, which refilters the drawer's event and appointment
    /// lists for the clicked day.
    /// </summary>
    private void OpenAppointmentTab(DateTime requestDate)
    {
        isOpen = true;
        selectedDate = requestDate;
    }
    
    private void DoNothing(DateTime requestDate)
    {
        
    }

    /// <summary>
    /// Computes seven-day rows from the Sunday on or before the 1st to the Saturday on or after the
    /// last day. For February 2023 (1st a Wednesday, 28th a Tuesday) that runs from Jan 29 to Mar
    /// 4, which is 35 days or 5 rows.
    /// </summary>
    private void GenerateCalendar()
{
    weeks = new List<List<DateTime>>();
    
    var firstDayOfMonth = new DateTime(currentDate.Year, currentDate.Month, 1);
    var lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);

    var firstDayToShow = firstDayOfMonth.AddDays(-(int)firstDayOfMonth.DayOfWeek); // Start Sunday
    var lastDayToShow = lastDayOfMonth.AddDays(6 - (int)lastDayOfMonth.DayOfWeek); // End Saturday

    var allDays = new List<DateTime>();
    for (var day = firstDayToShow; day <= lastDayToShow; day = day.AddDays(1))
    {
        allDays.Add(day);
    }

    for (var i = 0; i < allDays.Count; i += 7)
    {
        weeks.Add(allDays.Skip(i).Take(7).ToList());
    }
}

    
    /// <summary>
    /// Decides which dialog to show. Because &amp;&amp; binds tighter than ||, the slot dialog
    /// opens when dbAppointments is null, or when no appointments are loaded at all and
    /// selectedDate has a slot with free capacity. Every other case gets the concern dialog.
    /// </summary>
    private async Task ShowTimePicker()
    {
        if (dbAppointments is null || dbAppointments.Count <= 0 &&
            dbSlot.Any(slot => slot.Date.Date == selectedDate.Date && slot.TotalSlots > slot.ReservedSlots))
        {
            AppointmentData.appointmentType = AppointmentType.ZALRIVO;
            var parameters = new DialogParameters<SlotDialog>();
            // Passes only the slots dated on selectedDate, including slots that are already full.
            parameters.Add(x => x.Slot, dbSlot.Where(slot => slot.Date.Date == selectedDate.Date).ToList());
            var dialogInstances = dialog.Show<SlotDialog>(string.Empty, parameters);
            var dialogResult = await dialogInstances.Result;
            
            // Books only when the user confirmed and the dialog returned a value, which is then
            // cast to GetSlotsDTO.
            if (dialogResult is { Data: not null, Canceled: false })
            {
                AppointmentData.ZALRIVOAppointmentSlot = (GetSlotsDTO)dialogResult.Data!;
                await AddAppointment();
            }
        }
        else
        {
            var dialogInstances = dialog.Show<TimeSelectionDialog>(string.Empty);
            var dialogResult =  await dialogInstances.Result;

            // Any result that is not a string, including a cancelled dialog with no data, results
            // in no booking.
            if (dialogResult.Data is not null)
            {
                if (dialogResult.Data is string BizConcern)
                {
                    // The returned string becomes the concern text of a Concern booking.
                    AppointmentData.appointmentType = AppointmentType.Concern;
                    AppointmentData.BizConcern = BizConcern;
                    await AddAppointment();
                }
            }
        }
    }

    /// <summary>
    /// Fills the shared AppointmentData, rejects dates before today on the client side, then maps
    /// the service's Status string to a toast message.
    /// </summary>
    private async Task AddAppointment()
    {
        // Read again instead of reusing the value from initialization, so a BizId stored after the
        // page loaded is picked up. A missing value still gives 0.
        int.TryParse(await localStorageService.GetItemAsync<string>("BizId"), out int BizId);
        AppointmentData.SelectedDate =  selectedDate; 
        AppointmentData.isRegistered = true;
        AppointmentData.BizId = BizId;
        
        // Only the date parts are compared, so booking for today is allowed at any hour, while
        // yesterday is rejected without any call to the service.
        if (selectedDate.Date >= DateTime.Today.Date)
        {
            var response = await appointmentService.AddAppointment(AppointmentData);

            // "Success" is compared case-sensitively, while the two statuses below ignore case.
            // Any other status, including an unexpected one, falls through to the generic
            // "unavailable" message.
            if (response.Status == "Success")
            {
                snackbar.Add("Appointment is scheduled successfully", Severity.Success);
                // Appends a local copy instead of reloading from the service, so the calendar
                // marks and the side panel update right away. Start is kept only for ZALRIVO
                // bookings, and End is dropped only for Concern bookings.
                dbAppointments.Add(new GetAppointmentDTO
                {
                    Date = AppointmentData.SelectedDate ?? AppointmentData.ZALRIVOAppointmentSlot.Date,
                    Start = AppointmentData.appointmentType == AppointmentType.ZALRIVO ? AppointmentData.ZALRIVOAppointmentSlot.Start : null,
                    End = AppointmentData.appointmentType != AppointmentType.Concern ? AppointmentData.ZALRIVOAppointmentSlot.End : null,
                    AppointmentType = AppointmentData.appointmentType,
                });
                // Needed because the list is changed in place after the dialog await, and the
                // render has to pick up the new card and the day marker.
                StateHasChanged();
            }
            else if (response.Status.Equals("Business Not Found", StringComparison.OrdinalIgnoreCase))
            {
                snackbar.Add("Please login your business", Severity.Warning);
            }
            else if (response.Status.Equals("Free Already Used", StringComparison.OrdinalIgnoreCase))
            {
                snackbar.Add("You've already used your free appointment", Severity.Warning);
            }
            else
            {
                snackbar.Add("This feature is currently unavailable", Severity.Warning);
            }
        }
        else
        {
            snackbar.Add("Please select a date that is not earlier than today.", Severity.Warning);
        }
    }
    
    /// <summary>
    /// Only the year and month of currentDate are used afterwards, so a day clamped by AddMonths,
    /// such as Jan 31 becoming Feb 29, does not matter.
    /// </summary>
    private void PreviousMonth()
    {
        currentDate = currentDate.AddMonths(-1);
        GenerateCalendar();
    }
    
    /// <summary>
    /// Moves the view forward one month. The month title and the grid update on the next render,
    /// which the button click triggers.
    /// </summary>
    private void NextMonth()
    {
        currentDate = currentDate.AddMonths(1);
        GenerateCalendar();
    }

    /// <summary>
    /// Gives each date of the month at midnight, for example 29 dates for February 2024.
    /// </summary>
    private IEnumerable<DateTime> GetDaysOfMonth(DateTime date)
    {
        int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);

        for (int day = 1; day <= daysInMonth; day++)
        {
            yield return new DateTime(date.Year, date.Month, day);
        }
    }
    
    /// <summary>
    /// Gives the days of the previous month that fill the first row up to the 1st. For February
    /// 2023 the 1st is a Wednesday (3), so i runs 3, 2, 1 and yields Jan 29, 30 and 31, and a month
    /// that starts on a Sunday gets no filler.
    /// </summary>
    private IEnumerable<DateTime> GetPreviousMonthDays(DateTime date)
    {
        DateTime firstDayOfMonth = new DateTime(date.Year, date.Month, 1);
        int startDay = (int)firstDayOfMonth.DayOfWeek;
        DateTime lastDayOfPreviousMonth = firstDayOfMonth.AddDays(-1);

        for (int i = startDay; i > 0; i--)
        {
            yield return lastDayOfPreviousMonth.AddDays(-i + 1);
        }
    }

    /// <summary>
    /// Gives the days of the next month that fill the last row through Saturday, 6 minus the
    /// weekday number of the last day in all. For February 2023 the last day is a Tuesday (2), so
    /// daysToShow is 3 and i runs 0 to 3, giving Mar 1 to Mar 4. A month ending on Saturday gets -1
    /// and yields nothing.
    /// </summary>
    private IEnumerable<DateTime> GetNextMonthDays(DateTime date)
    {
        DateTime lastDayOfMonth = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        DateTime firstDayOfNextMonth = lastDayOfMonth.AddDays(1);

        int daysToShow = 5 - (int)lastDayOfMonth.DayOfWeek;

        for (int i = 0; i <= daysToShow; i++)
        {
            yield return firstDayOfNextMonth.AddDays(i);
        }
    }
}
