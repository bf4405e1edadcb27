/*
 * Attendance data. Clock-in and clock-out requests carry only an image URL. The read model lists
 * one named person's day, with a nullable value for each punch.
 */
namespace RaldaTor.Shared.DTOs.AttendanceDTO;

public class CreateTimeInDTO
{
    public string TimeInImageURL { get; set; } = string.Empty;
}

public class CredValidationDTO
{
}

/// <summary>
/// The four times are each nullable and independent of one another, so any subset may be filled.
/// </summary>
public class GetAttendanceDTO
{
    public DateTime AttendanceDate { get; set; }
    public string FullName { get; set; } = string.Empty;
    public int Id { get; set; }
    public DateTime? LunchIn { get; set; }
    public DateTime? LunchOut { get; set; }
    public DateTime? TimeIn { get; set; }
    public string TimeInImageURL { get; set; } = string.Empty;
    public DateTime? TimeOut { get; set; }
    public string TimeOutImageURL { get; set; } = string.Empty;
}

public class GetAttendanceImageDTO
{
    public string TimeInImageURL { get; set; } = string.Empty;
    public string TimeOutImageURL { get; set; } = string.Empty;
}

public class UpdateTimeOutDTO
{
    public string TimeOutImageURL { get; set; } = string.Empty;
}
