// Stand-in for the back-end's sign-in API: accounts, signed JWTs, the refresh cookie, and the
// verification codes that the real server would mail (here they are written to the log).
using Microsoft.AspNetCore.Identity;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;
using RaldaTor.Shared.DTOs.AuthDTO;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;

namespace RaldaTor.Api;

public record LoginRequest(string Email, string Password);

public static class AuthEndpoints
{
    private const string RefreshCookie = "refreshToken";

    /// <summary>The signed-in user's id, from the token's NameIdentifier claim.</summary>
    public static Guid UserId(this ClaimsPrincipal user)
        => Guid.TryParse(user.FindFirstValue(ClaimTypes.NameIdentifier), out var id) ? id : Guid.Empty;

    public static void MapAuthEndpoints(this WebApplication app)
    {
        var auth = app.MapGroup("api/auth");

        auth.MapPost("login", (LoginRequest request, StubData data, IConfiguration config, HttpContext http) =>
        {
            var user = data.FindUser(request.Email);
            if (user == null || data.Hasher.VerifyHashedPassword(user, user.PasswordHash, request.Password ?? string.Empty) == PasswordVerificationResult.Failed)
                return Results.Text("Invalid email or password.", statusCode: StatusCodes.Status401Unauthorized);
            if (!user.Enabled)
                return Results.Text("This account is disabled.", statusCode: StatusCodes.Status403Forbidden);
            return SignIn(user, data, config, http);
        });

        auth.MapPost("refresh-token", (StubData data, IConfiguration config, HttpContext http) =>
        {
            var refreshToken = http.Request.Cookies[RefreshCookie];
            if (refreshToken == null || !data.RefreshTokens.TryRemove(refreshToken, out var userId) || data.FindUser(userId) is not { Enabled: true } user)
                return Results.Text("No session.", statusCode: StatusCodes.Status401Unauthorized);
            return SignIn(user, data, config, http);
        });

        auth.MapPost("logout", (StubData data, HttpContext http) =>
        {
            if (http.Request.Cookies[RefreshCookie] is { } refreshToken)
                data.RefreshTokens.TryRemove(refreshToken, out _);
            http.Response.Cookies.Delete(RefreshCookie);
            return Results.Ok();
        });

        auth.MapPost("register", (RegisterDTO request, StubData data, ILogger<StubData> logger) =>
        {
            if (data.FindUser(request.Email) != null)
                return Results.Text("Email already exists.", statusCode: StatusCodes.Status409Conflict);
            if (!data.VerifiedEmails.ContainsKey(request.Email))
                return Results.Text("Please verify your email first.", statusCode: StatusCodes.Status400BadRequest);
            var user = new StubUser
            {
                Email = request.Email,
                FirstName = request.UserFirstName,
                LastName = request.UserLastName,
                Phone = request.UserPhone,
                Address = request.UserAddress,
                City = request.UserCity,
                Region = request.UserRegion,
            };
            user.PasswordHash = data.Hasher.HashPassword(user, request.Password);
            data.Users.Add(user);
            if (!string.IsNullOrEmpty(request.RegisterBizDTO?.BusinessName))
                data.AddBusiness(user.Id, request.RegisterBizDTO);
            return Results.Ok();
        });

        // The real server mails the code; the stand-in writes it to its log.
        auth.MapPost("send-verification", (string email, StubData data, ILogger<StubData> logger) =>
        {
            if (string.IsNullOrWhiteSpace(email))
                return 0;
            var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
            data.Codes[email] = code;
            logger.LogInformation("Verification code for {Email}: {Code}", email, code);
            return 1;
        });

        auth.MapPost("verify-code", (VerifyCodeDTO request, StubData data) =>
        {
            if (request.Email == null || !data.Codes.TryGetValue(request.Email, out var code) || code != request.Code)
                return 0;
            data.VerifiedEmails[request.Email] = true;
            return 1;
        });

        auth.MapPost("forgot-password", (ForgotPasswordDTO request, StubData data) =>
        {
            var user = data.FindUser(request.Email);
            if (user == null || !data.Codes.TryGetValue(request.Email, out var code) || code != request.Code
                || string.IsNullOrEmpty(request.NewPassword) || request.NewPassword != request.ConfirmPassword)
                return 0;
            data.Codes.TryRemove(request.Email, out _);
            user.PasswordHash = data.Hasher.HashPassword(user, request.NewPassword);
            return 1;
        });

        auth.MapGet("user", (ClaimsPrincipal principal, StubData data) =>
            data.FindUser(principal.UserId()) is { } user
                ? Results.Ok(new EditProfileDTO
                {
                    UserFirstName = user.FirstName,
                    UserLastName = user.LastName,
                    UserPhone = user.Phone,
                    UserAddress = user.Address,
                    UserCity = user.City,
                    UserRegion = user.Region,
                    Avatar = user.Avatar,
                })
                : Results.NotFound()).RequireAuthorization();

        auth.MapPut("user", (EditProfileDTO request, ClaimsPrincipal principal, StubData data) =>
        {
            if (data.FindUser(principal.UserId()) is not { } user)
                return 0;
            user.FirstName = request.UserFirstName;
            user.LastName = request.UserLastName;
            user.Phone = request.UserPhone;
            user.Address = request.UserAddress;
            user.City = request.UserCity;
            user.Region = request.UserRegion;
            user.Avatar = request.Avatar;
            return 1;
        }).RequireAuthorization();
    }

    /// <summary>Issues the access token and puts a new refresh token in the cookie.</summary>
    public static IResult SignIn(StubUser user, StubData data, IConfiguration config, HttpContext http)
    {
        var refreshToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        data.RefreshTokens[refreshToken] = user.Id;
        http.Response.Cookies.Append(RefreshCookie, refreshToken, new CookieOptions { HttpOnly = true, SameSite = SameSiteMode.Strict, Expires = DateTimeOffset.UtcNow.AddDays(7) });
        return Results.Ok(new { value = CreateToken(user, config) });
    }

    public static string CreateToken(StubUser user, IConfiguration config)
        => new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Claims = new Dictionary<string, object>
            {
                [ClaimTypes.NameIdentifier] = user.Id.ToString(),
                [ClaimTypes.Name] = $"{user.FirstName} {user.LastName}".Trim(),
                [ClaimTypes.Email] = user.Email,
                [ClaimTypes.Role] = user.Role,
            },
            Expires = DateTime.UtcNow.AddHours(8),
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(Encoding.UTF8.GetBytes(config["Jwt:Key"]!)), SecurityAlgorithms.HmacSha256),
        });
}
