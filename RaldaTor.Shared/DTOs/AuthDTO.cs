/*
 * Account payloads for registration, profile edits, branch creation, password reset with a code,
 * and code verification. RegisterDTO carries the same personal fields as the appointment
 * registration, plus an optional nested business profile, so one request can create a user with or
 * without one.
 */
namespace RaldaTor.Shared.DTOs.AuthDTO;

public class CreateBranchDTO
{
    public string BranchAddress { get; set; } = string.Empty;
    public string BranchLocation { get; set; } = string.Empty;
    public string BranchName { get; set; } = string.Empty;
    public DateTime? StartOfContract { get; set; }
}

public class EditProfileDTO
{
    public string Avatar { get; set; } = string.Empty;
    public string UserAddress { get; set; } = string.Empty;
    public string UserCity { get; set; } = string.Empty;
    public string UserFirstName { get; set; } = string.Empty;
    public string UserLastName { get; set; } = string.Empty;
    public string UserPhone { get; set; } = string.Empty;
    public string UserRegion { get; set; } = string.Empty;
}

public class EmailVerificationDTO
{
}

/// <summary>
/// NewPassword and ConfirmPassword are both sent; nothing in this type checks that they match or
/// that Code is non-empty.
/// </summary>
public class ForgotPasswordDTO
{
    public string Code { get; set; } = string.Empty;
    public string ConfirmPassword { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
    public string NewPassword { get; set; } = string.Empty;
}

public class RegisterDTO
{
    public string Email { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    /// <summary>
    /// May be null, unlike nested objects elsewhere that start as new instances. It is fully
    /// qualified because this file imports no namespaces.
    /// </summary>
    public RaldaTor.Shared.DTOs.BizDTO.RegisterBizDTO? RegisterBizDTO { get; set; }
    public string UserAddress { get; set; } = string.Empty;
    public string UserCity { get; set; } = string.Empty;
    public string UserFirstName { get; set; } = string.Empty;
    public string UserLastName { get; set; } = string.Empty;
    public string UserPhone { get; set; } = string.Empty;
    public string UserRegion { get; set; } = string.Empty;
}

public class VerifyCodeDTO
{
    public string Code { get; set; } = string.Empty;
    public string Email { get; set; } = string.Empty;
}
