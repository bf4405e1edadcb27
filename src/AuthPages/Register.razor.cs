/*
 * Code-behind for the register page, served at /register inside the auth layout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using RaldaTor.Layout;

namespace RaldaTor.AuthPages;

[Route("/register")]
[Layout(typeof(AuthMainLayout))]
public partial class Register
{
    [Inject] private IJSRuntime JavaScript { get; set; } = null!;
}
