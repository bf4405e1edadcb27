/*
 * Renders a fixed testimonial on a raised paper panel. The top row holds a round logo image next
 * to the quote text. Below it come the speaker's name, a five-star read-only rating and the
 * speaker's role. The component takes no parameters, so every instance shows the same content.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace RaldaTor.Pages.Components.Cards
{
    public class TestimonialCard : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudBlazor.MudPaper>(0);
            // Vertical and horizontal padding both grow from the medium breakpoint up, through the
            // md-prefixed utility classes.
            __builder.AddComponentParameter(1, "Class", "py-8 py-md-14 rounded-xl px-3 px-md-5");
            __builder.AddComponentParameter(2, "Elevation", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5)));
            // The panel has a fixed 800px width and no max-width.
            __builder.AddComponentParameter(3, "Style", "width: 800px;");
            __builder.AddAttribute(4, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudBlazor.MudContainer>(5);
                // The image and quote stack vertically on small screens and sit side by side from
                // the medium breakpoint up, centred both ways with a gap between them.
                __builder2.AddComponentParameter(6, "Class", "d-flex flex-column flex-md-row align-center justify-center gap-3 pb-5");
                __builder2.AddAttribute(7, "ChildContent", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudImage>(8);
                    // The path is relative, so it resolves against the page's base address.
                    __builder3.AddComponentParameter(9, "Src", "./images/harborline-foods.png");
                    __builder3.AddComponentParameter(10, "Width", 100);
                    __builder3.AddComponentParameter(11, "Class", "testimonial-photo rounded-circle");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(12, "\n        \n            ");
                    __builder3.OpenComponent<MudBlazor.MudText>(13);
                    __builder3.AddComponentParameter(14, "Typo", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo.subtitle1))));
                    __builder3.AddComponentParameter(15, "Class", "testimonial-text fw-normal");
                    __builder3.AddComponentParameter(16, "Style", "color: #002760;");
                    __builder3.AddAttribute(17, "ChildContent", (RenderFragment)((__builder4) => {
                        // AddMarkupContent inserts this string as raw HTML, unlike AddContent,
                        // which encodes its text. The surrounding newlines and spaces are kept in
                        // the output.
                        __builder4.AddMarkupContent(18, "\n                Lorem ipsum dolor sit amet, consectetur adipiscing elit, sed do eiusmod tempor incididuntut labore et dolore magna aliqua. Ut enim ad minim veniam, quis nostrud exercitation ullamco laboris nisi ut.\n            ");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(19, "\n        ");
                __builder2.OpenComponent<MudBlazor.MudContainer>(20);
                // Left-aligns the name, the rating and the role in a single column under the quote
                // row.
                __builder2.AddComponentParameter(21, "Class", "d-flex flex-column justify-center align-start ");
                __builder2.AddAttribute(22, "ChildContent", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudText>(23);
                    __builder3.AddComponentParameter(24, "Typo", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo.subtitle1))));
                    __builder3.AddComponentParameter(25, "Class", "fw-bold");
                    __builder3.AddComponentParameter(26, "Style", "color: #002760;");
                    __builder3.AddAttribute(27, "ChildContent", (RenderFragment)((__builder4) => {
                        __builder4.AddMarkupContent(28, "Dana Whitfield");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(29, "\n            ");
                    __builder3.OpenComponent<MudBlazor.MudRating>(30);
                    // The rating is fixed at 5. ReadOnly keeps clicks from changing it, so no
                    // value-changed callback is needed.
                    __builder3.AddComponentParameter(31, "SelectedValue", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5)));
                    __builder3.AddComponentParameter(32, "ReadOnly", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true)));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(33, "\n            ");
                    __builder3.OpenComponent<MudBlazor.MudText>(34);
                    __builder3.AddComponentParameter(35, "Typo", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo.subtitle1))));
                    __builder3.AddComponentParameter(36, "Class", "fw-light");
                    __builder3.AddComponentParameter(37, "Style", "color: #002760;");
                    __builder3.AddAttribute(38, "ChildContent", (RenderFragment)((__builder4) => {
                        // The role is added with AddContent rather than as markup, so it is
                        // emitted as encoded text.
                        __builder4.AddContent(39, "CEO of Harborline Foods");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
        }
    }
}
