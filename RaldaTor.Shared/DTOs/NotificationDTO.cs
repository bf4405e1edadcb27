/*
 * Two notification strings, one for appointments and one for payments, each empty by default.
 */
namespace RaldaTor.Shared.DTOs.NotificationDTO;

public class GetNotificationDTO
{
    public string ZALRIVOAppointmentNotif { get; set; } = string.Empty;
    public string ZALRIVOPaymentNotif { get; set; } = string.Empty;
}
