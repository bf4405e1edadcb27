/*
 * Builds a month calendar from which the user picks an appointment date and slot, writing both
 * choices into the bound DTO. On initialisation it fetches available slots for today, sets today
 * as the selected date and builds the grid for the current month. The grid is padded to whole
 * Sunday-to-Saturday weeks and split into rows of seven. Month navigation changes only the grid. A
 * picked date earlier than today is rejected with a warning, and a slot is chosen through a
 * dialog.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog.AppointmentDialog;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOAppointmentSevices;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Shared.Enum;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public partial class Calendar
    {


        [Inject] private ISnackbar snackbar { get; set; }
        [Inject] private IDialogService dialog { get; set; }

        [Inject] private IClientAppointmentService appointmentService { get; set; }

        [Parameter] public CreateAppointmentDTO DTO { get; set; } = new CreateAppointmentDTO();

        private List<List<DateTime>> weeks = new List<List<DateTime>>();
        private List<DateTime> DaysInMonth = new List<DateTime>();
        public DateTime requestedDate = DateTime.Today;
        public List<GetSlotsDTO> AvailableSlot { get; set; } = new List<GetSlotsDTO>();
        public List<GetSlotsDTO> selectedSlot { get; set; } = new List<GetSlotsDTO>();
        public DateTime AppointmentDate { get; set; } = DateTime.Today;

        [Parameter] public AppointmentType AppointmentType { get; set; }
        private DateTime currentDate;

        public bool noSlot = false;


        protected override async Task OnInitializedAsync()
        {
            currentDate = DateTime.Today;
            // requestedDate is still today here, and this is the only place slots are fetched;
            // changing month or date does not reload them.
            var response = await appointmentService.GetAvailableSlots(requestedDate);

            // A null response becomes an empty list with noSlot set, so the markup has no null
            // list to render.
            if (response == null)
            {
                noSlot = true;
                AvailableSlot = new List<GetSlotsDTO>();
            }
            else
            {
                AvailableSlot = response;
            }

            DTO.SelectedDate = DateTime.Today;
            GenerateCalendar();
        }

        private void GenerateCalendar()
        {
            // The list is replaced on every call, so weeks from the previous month never pile up.
            weeks = new List<List<DateTime>>();

            var firstDayOfMonth = new DateTime(currentDate.Year, currentDate.Month, 1);
            var lastDayOfMonth = firstDayOfMonth.AddMonths(1).AddDays(-1);

            // DayOfWeek counts Sunday as 0, so if the 1st falls on a Wednesday (3), the grid
            // starts three days earlier, on a Sunday.
            var startDate = firstDayOfMonth.AddDays(-(int)firstDayOfMonth.DayOfWeek);
            // If the last day is a Thursday (4), two days are added so the grid ends on a
            // Saturday; the range therefore always spans whole weeks.
            var endDate = lastDayOfMonth.AddDays(6 - (int)lastDayOfMonth.DayOfWeek);

            var calendarDays = new List<DateTime>();
            for (var date = startDate; date <= endDate; date = date.AddDays(1))
            {
                calendarDays.Add(date);
            }


            // The day count is a multiple of seven, so every row is a full week; 35 days give 5
            // rows.
            for (int i = 0; i < calendarDays.Count; i += 7)
            {
                weeks.Add(calendarDays.Skip(i).Take(7).ToList());
            }
        }

        private void PreviousMonth()
        {
            // AddMonths clamps the day to the month's length, which is harmless because
            // GenerateCalendar reads only the year and month.
            currentDate = currentDate.AddMonths(-1);
            GenerateCalendar();
        }

        private void NextMonth()
        {
            currentDate = currentDate.AddMonths(1);
            GenerateCalendar();
        }


        private async Task OpenSlot(List<GetSlotsDTO> slots)
        {

            var parameters = new DialogParameters()
                {
                    { "Slot", slots}
                };
            // The dialog gets the slot list under the name "Slot". A result that is not a
            // GetSlotsDTO becomes null through the as cast and is still stored.
            var resp = await dialog.Show<SlotDialog>("", parameters).Result;

            if (!resp.Canceled)
            {
                var response = resp.Data as GetSlotsDTO;
                DTO.ZALRIVOAppointmentSlot = response;
            }
        }

        private void OpenPaidSlot()
        {

        }


        private void BindSelectedDate(DateTime selectedDate)
        {
            // Only the date parts are compared, so today is accepted at any time of day; an
            // earlier date changes nothing.
            if (selectedDate.Date >= DateTime.Today.Date)
            {
                AppointmentDate = selectedDate;
                DTO.SelectedDate = DTO.SelectedDate = selectedDate;
                StateHasChanged();
            }
            else
            {
                snackbar.Add("Please select a date that is not earlier than today.", Severity.Warning);
            }
        }

    }
}
