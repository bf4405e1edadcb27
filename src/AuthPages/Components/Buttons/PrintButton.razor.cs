/*
 * Exposes only a click callback, which a parent supplies to this button.
 */
using Microsoft.AspNetCore.Components;



namespace RaldaTor.AuthPages.Components.Buttons;

public partial class PrintButton : ComponentBase
{
    [Parameter]
    public EventCallback OnClick { get; set; }
}
