/*
 * Blazor parameters for a clickable notification button: display text, styling classes, icon,
 * tooltip, a click callback and an optional nullable string value.
 */
using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.NavBar
{
    public partial class NotificationButton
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
        /// Left unset, this EventCallback has no delegate, so invoking it does nothing.
        /// </summary>
        [Parameter]
        public EventCallback OnClick { get; set; }

        [Parameter]
        public string? valueCallback { get; set; }
    }
}
