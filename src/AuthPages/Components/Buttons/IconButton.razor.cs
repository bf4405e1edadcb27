/*
 * Declares the parameters a parent sets on this button component: a label, style and class
 * strings, an icon, a tooltip text, a click callback and a flag for disabling it.
 */
using Microsoft.AspNetCore.Components;
using System.ComponentModel.Design;


namespace RaldaTor.AuthPages.Components.Buttons;

public partial class IconButton : ComponentBase
{
    [Parameter]
    public string button_name { get; set; } = string.Empty;
    [Parameter]
    public string css { get; set; } = string.Empty;
    [Parameter]
    public string className { get; set; } = string.Empty;
    [Parameter]
    public string icon { get; set; } = string.Empty;
    [Parameter]
    public string tooltip { get; set; } = string.Empty;

    /// <summary>
    /// An EventCallback left unassigned is a default value, and invoking it does nothing.
    /// </summary>
    [Parameter]
    public EventCallback OnClick { get; set; }

    [Parameter]
    public bool Disable { get; set; }
}
