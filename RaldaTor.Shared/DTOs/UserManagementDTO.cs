/*
 * Read model for a user account: Guid id, name and contact fields, the role as a string, an
 * attendance PIN string, and an active flag.
 */
namespace RaldaTor.Shared.DTOs.UserManagementDTO;

public class GetUsersDTO
{
    public string Address { get; set; } = string.Empty;
    public string AttendancePin { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public Guid UserId { get; set; }
    public string UserRole { get; set; } = string.Empty;
    public bool isActive { get; set; }
}
