/*
 * Declares a label, a click callback and a disable flag that a parent sets on this button.
 */
using Microsoft.AspNetCore.Components;


namespace RaldaTor.AuthPages.Components.Buttons;

public partial class ZALRIVOBtn : ComponentBase
{
    [Parameter]
    public string button_name { get; set; } = string.Empty;

    [Parameter]
    public EventCallback OnClick { get; set; }

    [Parameter]
    public bool isDisable { get; set; }
}
