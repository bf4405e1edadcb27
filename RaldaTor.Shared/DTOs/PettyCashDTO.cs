/*
 * Petty cash data: creating an entry takes only an amount, while the read model adds an id,
 * creation date and the optional details of the linked user.
 */
using RaldaTor.Shared.DTOs.UserManagementDTO;

namespace RaldaTor.Shared.DTOs.PettyCashDTO;

public class CreatePettyCash
{
    public decimal Amount { get; set; }
}

public class GetPettyCash
{
    public decimal Amount { get; set; }
    public DateTime DateCreated { get; set; }
    public int Id { get; set; }
    public GetUsersDTO? UserDetails { get; set; }
}
