/*
 * Renders a fixed-layout white service tile. A small orange badge holding the Icon image sits
 * above the Title and Caption, and all three come from parameters set by the parent.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RaldaTor.Pages.Components.Cards
{
    public class ServiceCard : ComponentBase
    {
        [Parameter]
        public string? Title { get; set; }

        [Parameter]
        public string? Caption { get; set; }

        [Parameter]
        public string? Icon { get; set; }
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "data-aos", "fade-up");
            // The fade-up animation attributes carry a delay of 700.
            __builder.AddAttribute(2, "data-aos-delay", "700");
            __builder.AddAttribute(3, "class", "d-flex flex-column align-center position-relative justify-center");
            __builder.AddAttribute(4, "style", "background-color: white; border-radius: 30px; padding: 30px;");
            __builder.OpenElement(5, "div");
            // The parent div is position-relative, so top 0 and left 50% place this badge's corner
            // at the middle of the card's top edge. The translate of -50%, -50% then moves it back
            // by half its own size, centring the badge on that edge so it sticks out above the
            // card.
            __builder.AddAttribute(6, "style", "position: absolute; top: 0; left: 50%; transform: translate(-50%, -50%); background-color: #FFA631; border-radius: 5px; padding: 10px;");
            __builder.OpenComponent<MudBlazor.MudImage>(7);
            // The icon is sized at 50 wide and sits inside 10px of badge padding.
            __builder.AddComponentParameter(8, "Width", 50);
            __builder.AddComponentParameter(9, "Src", Icon);
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(10, "\n    ");
            __builder.OpenComponent<MudBlazor.MudText>(11);
            __builder.AddComponentParameter(12, "Class", "service-title text-center fw-bold");
            __builder.AddComponentParameter(13, "Style", "color: #101642; font-size: 20px;padding-top: 30px; padding-bottom: 15px;");
            __builder.AddAttribute(14, "ChildContent", (RenderFragment)((__builder2) => {
                // Title and Caption are added with AddContent, so any markup in them shows as
                // literal text.
                __builder2.AddContent(15, Title);
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(16, "\n    ");
            __builder.OpenComponent<MudBlazor.MudText>(17);
            __builder.AddComponentParameter(18, "Typo", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo.subtitle1))));
            __builder.AddComponentParameter(19, "Class", "service-subtitle fw-light text-start");
            __builder.AddComponentParameter(20, "Style", "color: #9fa1b3");
            __builder.AddAttribute(21, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.AddContent(22, Caption);
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
