/*
 * Holds the parameters a counter card renders: a number, a title, a delay, an icon and its
 * background colour, plus a click callback supplied by the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public partial class CardCount
    {
        [Parameter] public int Value { get; set; }
        [Parameter] public string Title { get; set; } = string.Empty;
        [Parameter] public int Delay { get; set; }
        [Parameter] public string Icon { get; set; } = string.Empty;
        [Parameter] public string IconBGColor { get; set; } = string.Empty;
        [Parameter] public EventCallback OnClick { get; set; }
    }
}
