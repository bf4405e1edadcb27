/*
 * Holds the navigation menu's collapse flag, an inline SVG icon markup string and an injected
 * navigation service.
 */
using Microsoft.AspNetCore.Components;

namespace RaldaTor.Layout
{
	public partial class NavMenu : ComponentBase
	{
		private const string TestimonialIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M22 4c0-1.1-.9-2-2-2H4c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h14l4 4V4z\"/>";

		[Inject] private NavigationManager navigationManager { get; set; }

		private bool collapseNavMenu;
        private void ToggleNavMenu()
		{
			// The flag starts false, so the first call collapses the menu.
			collapseNavMenu = !collapseNavMenu;
		}
	}
}
