/*
 * Blazor component partial class whose only member is an injected NavigationManager.
 */
using Microsoft.AspNetCore.Components;

namespace RaldaTor.Pages.Components
{
    public partial class Footer : ComponentBase
    {
        /// <summary>
        /// Blazor's injector sets this before the component first renders.
        /// </summary>
        [Inject] NavigationManager NavigationManager { get; set; }
    }
}
