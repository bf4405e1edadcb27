using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace RaldaTor.Pages.Components
{
    public partial class MeasureBusinessBtn : ComponentBase
    {
        /// <summary>
        /// Set by Blazor injection before any click handler can run.
        /// </summary>
        [Inject] private IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// Navigates to provided url.
        /// </summary>
        /// <param name="url">URL to open new page.</param>
        private async Task OpenInNewTab(string url)
        {
            // Calls the browser's window.open; "_blank" opens the URL in a new tab, leaving this
            // page loaded.
            await JSRuntime.InvokeVoidAsync("open", url, "_blank");
        }
    }
}
