/*
 * Read model for one branch: name, address and owner name, plus nullable contract dates and a
 * nullable last-order time, so any of them may be absent.
 */
namespace RaldaTor.Shared.DTOs.BranchDTO;

public class GetBranchDTO
{
    public string BranchAddress { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public string BranchOwner { get; set; } = string.Empty;
    public DateTime? EndOfContract { get; set; }
    public DateTime? LastOrder { get; set; }
    public DateTime? StartOfContract { get; set; }
}
