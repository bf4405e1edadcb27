// Stand-in for the back-end's database: everything the stub API keeps lives here, in memory, for
// as long as the stub runs. Each area's endpoints file adds its own part of this class.
using Microsoft.AspNetCore.Identity;
using System.Collections.Concurrent;
using System.Text.Json;

namespace RaldaTor.Api;

public class StubUser
{
    public Guid Id { get; set; } = Guid.NewGuid();
    public string Email { get; set; } = string.Empty;
    public string PasswordHash { get; set; } = string.Empty;
    public string Role { get; set; } = StubData.ClientRole;
    public string FirstName { get; set; } = string.Empty;
    public string LastName { get; set; } = string.Empty;
    public string Phone { get; set; } = string.Empty;
    public string Address { get; set; } = string.Empty;
    public string City { get; set; } = string.Empty;
    public string Region { get; set; } = string.Empty;
    public string Avatar { get; set; } = string.Empty;
    public bool Enabled { get; set; } = true;
    public string AttendancePin { get; set; } = string.Empty;
    public DateTime DateCreated { get; set; } = DateTime.Now;
}

public partial class StubData
{
    /// <summary>The role of accounts registered through the app, as ClientNav checks it.</summary>
    public const string ClientRole = "CLIENT";

    public PasswordHasher<StubUser> Hasher { get; } = new();
    public ConcurrentBag<StubUser> Users { get; } = new();
    /// <summary>Refresh token (the cookie's value) to the user it signs in again.</summary>
    public ConcurrentDictionary<string, Guid> RefreshTokens { get; } = new();
    /// <summary>Email to the last verification code sent to it.</summary>
    public ConcurrentDictionary<string, string> Codes { get; } = new(StringComparer.OrdinalIgnoreCase);
    public ConcurrentDictionary<string, bool> VerifiedEmails { get; } = new(StringComparer.OrdinalIgnoreCase);

    public StubData(IConfiguration configuration)
    {
        foreach (var staff in configuration.GetSection("StaffAccounts").GetChildren())
        {
            var user = new StubUser
            {
                Email = staff["Email"]!,
                Role = staff["Role"]!,
                FirstName = staff["FirstName"] ?? string.Empty,
                LastName = staff["LastName"] ?? string.Empty,
                AttendancePin = staff["AttendancePin"] ?? string.Empty,
            };
            user.PasswordHash = Hasher.HashPassword(user, staff["Password"]!);
            Users.Add(user);
        }
    }

    public StubUser? FindUser(string? email)
        => Users.FirstOrDefault(user => string.Equals(user.Email, email, StringComparison.OrdinalIgnoreCase));

    public StubUser? FindUser(Guid id) => Users.FirstOrDefault(user => user.Id == id);

    /// <summary>Reads a data file that ships beside the stub (Data/...).</summary>
    public static List<T> LoadJson<T>(string fileName)
        => JsonSerializer.Deserialize<List<T>>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", fileName)), JsonSerializerOptions.Web) ?? new();
}
