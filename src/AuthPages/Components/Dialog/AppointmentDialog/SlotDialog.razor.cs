/*
 * Code-behind for a MudBlazor dialog over appointment slots: the slot list and date arrive as
 * parameters, while the chosen slot and an unavailability flag hold the dialog's own selection
 * state.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.Shared.DTOs.AppoinmentDTO;
using RaldaTor.Utilities;
using static RaldaTor.Utilities.Helpers;

namespace RaldaTor.AuthPages.Components.Dialog.AppointmentDialog
{
    public partial class SlotDialog
    {
        [CascadingParameter] public MudDialogInstance MudDialog { get; set; } = new();
        [Parameter] public List<GetSlotsDTO> Slot { get; set; } = new();
        [Parameter] public DateTime DateToday { get; set; }

        public GetSlotsDTO selectedSlot { get; set; } = new();
        public bool isUnavailable { get; set; }
    }
}
