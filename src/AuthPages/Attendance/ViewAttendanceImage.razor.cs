/*
 * Shows the time-in or time-out photo for one attendance record inside a MudBlazor dialog,
 * building the markup by hand in BuildRenderTree rather than from a template. The caller supplies
 * attendanceID and attendanceState. OnParametersSetAsync fetches the image URLs through the
 * injected attendance service into the shared DTO field, which the render fragments then read.
 * RenderAttendanceImage chooses a URL from the state, and RenderResponsiveImage writes two sized
 * copies of the image that MudHidden toggles by screen breakpoint.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.Attendance
{
    public class ViewAttendanceImage : ComponentBase
    {
        /// <summary>
        /// Used only for TimeOut records that have no time-out URL; a TimeIn record with no URL
        /// renders an empty paper instead.
        /// </summary>
        private const string NoImageSource = "images/form_tables_imgs/noimg.jpg";
        private const string ImageClass = "rounded mt-0 mb-0";
        private const string HeaderIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M21 19V5c0-1.1-.9-2-2-2H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zM8.5 13.5l2.5 3.01L14.5 12l4.5 6H5l3.5-4.5z\"/>";

        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Parameter] public int attendanceID { get; set; }
        [Parameter] public Shared.Enum.AttendanceState attendanceState { get; set; }

        // inject
        [Inject] private Services.ClientNest.ClientAttendanceService.IClientAttendanceService ClientAttendanceService { get; set; } = default!;
        [Inject] private NavigationManager NavigationManager { get; set; } = default!;


        // object
        Shared.DTOs.AttendanceDTO.GetAttendanceImageDTO getAttendanceImageDTO = new Shared.DTOs.AttendanceDTO.GetAttendanceImageDTO();

        private void Cancel()
        {
            MudDialog.Cancel();
        }

        /// <summary>
        /// Runs again whenever the parameters change, so a new attendanceID triggers a new fetch.
        /// Blazor re-renders after the await completes, which shows the loaded URLs.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            getAttendanceImageDTO = await ClientAttendanceService.GetAttendanceImage(attendanceID);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudBlazor.MudDialog>(0);
            // RenderDialogContent gets its own builder, so its sequence numbers start again at
            // zero.
            builder.AddAttribute(1, "DialogContent", (RenderFragment)RenderDialogContent);
            builder.CloseComponent();
        }

        private void RenderDialogContent(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
            builder.OpenComponent<RaldaTor.AuthPages.Components.Header.HeaderInfos>(2);
            builder.AddAttribute(3, "title", "ATTENDANCE IMAGE");
            builder.AddAttribute(4, "icon", HeaderIcon);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<MudPaper>(5);
            builder.AddAttribute(6, "Class", "pt-2 pb-11 d-flex justify-center");
            builder.AddAttribute(7, "Elevation", 0);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)RenderAttendanceImage);
            builder.CloseComponent();
        }

        private void RenderAttendanceImage(RenderTreeBuilder builder)
        {
            // A state other than TimeIn or TimeOut matches neither branch, so the dialog shows
            // only its header.
            if (attendanceState == Shared.Enum.AttendanceState.TimeIn)
            {
                builder.OpenComponent<MudPaper>(0);
                builder.AddAttribute(1, "Class", "py-4 d-flex justify-center");
                builder.AddAttribute(2, "Elevation", 0);
                // The URL check sits inside the fragment, so the padded paper is always emitted,
                // even when it ends up empty.
                builder.AddAttribute(3, "ChildContent", (RenderFragment)(inner =>
                {
                    if (!string.IsNullOrEmpty(getAttendanceImageDTO.TimeInImageURL))
                    {
                        RenderResponsiveImage(inner, getAttendanceImageDTO.TimeInImageURL, 500, 480);
                    }
                }));
                builder.CloseComponent();
            }

            // This branch has no wrapper paper, so the image sits directly in the outer paper from
            // RenderDialogContent.
            if (attendanceState == Shared.Enum.AttendanceState.TimeOut)
            {
                if (!string.IsNullOrEmpty(getAttendanceImageDTO.TimeOutImageURL))
                {
                    RenderResponsiveImage(builder, getAttendanceImageDTO.TimeOutImageURL, 500, 480);
                }
                else
                {
                    // The fallback uses slightly shorter heights than a real photo, 470 and 460
                    // instead of 500 and 480.
                    RenderResponsiveImage(builder, NoImageSource, 470, 460);
                }
            }
        }

        /// <summary>
        /// Both copies are always written, and CSS breakpoints decide which one is visible. For
        /// example, with heights 500 and 480, Sm and wider screens show a 400×500 image, while Xs
        /// screens show a fluid 270×480 image.
        /// </summary>
        private static void RenderResponsiveImage(RenderTreeBuilder builder, string source, int largeHeight, int smallHeight)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex flex-column");

            builder.OpenComponent<MudHidden>(2);
            builder.AddAttribute(3, "Breakpoint", Breakpoint.SmAndUp);
            // With Invert set, MudHidden shows its content only at the given breakpoint instead of
            // hiding it there, so the two blocks never appear together.
            builder.AddAttribute(4, "Invert", true);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<MudImage>(0);
                inner.AddAttribute(1, "Src", source);
                inner.AddAttribute(2, "Width", (int?)400);
                inner.AddAttribute(3, "Height", (int?)largeHeight);
                inner.AddAttribute(4, "Elevation", 0);
                inner.AddAttribute(5, "Class", ImageClass);
                inner.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudHidden>(6);
            builder.AddAttribute(7, "Breakpoint", Breakpoint.Xs);
            builder.AddAttribute(8, "Invert", true);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(inner =>
            {
                inner.OpenComponent<MudImage>(0);
                inner.AddAttribute(1, "Src", source);
                inner.AddAttribute(2, "Width", (int?)270);
                inner.AddAttribute(3, "Height", (int?)smallHeight);
                // Only the small copy is fluid, which lets it shrink to fit narrow phone widths.
                inner.AddAttribute(4, "Fluid", true);
                inner.AddAttribute(5, "Elevation", 0);
                inner.AddAttribute(6, "Class", ImageClass);
                inner.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }
    }
}
