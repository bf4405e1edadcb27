/*
 * Renders fixed VISION and MISSION sections with static paragraph text. It takes no parameters, so
 * every instance looks the same. Its headings and paragraphs use the same typography and classes
 * as the read-only view of MissionAndVission, so its output has the same look as that view.
 */
namespace RaldaTor.AuthPages.Dashboard.ServicesPage.CompanyProfile
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using MudBlazor;

    public class CProfilePlaceholder : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Sequence numbers run from 0 to 28 across both sections rather than restarting. All
            // frames come from this one method, and each number must mark a distinct source
            // position.
            __builder.OpenElement(0, "section");
            __builder.AddAttribute(1, "class", "mt-3");
            __builder.OpenComponent<MudText>(2);
            __builder.AddComponentParameter(3, "Typo", Typo.h4);
            __builder.AddComponentParameter(4, "Class", "my-5");
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(6, "VISION");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(7, "\n    \n        ");
            __builder.OpenComponent<MudText>(8);
            __builder.AddComponentParameter(9, "Typo", Typo.body1);
            __builder.AddComponentParameter(10, "Class", "body-text");
            __builder.AddAttribute(11, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // AddMarkupContent inserts its string as raw markup rather than encoded text, so
                // any angle brackets or entities placed in this paragraph would be parsed as HTML.
                __builder2.AddMarkupContent(12, "\n        Sed ut perspiciatis unde omnis iste natus error sit voluptatem accusantium doloremque laudantium, totam rem aperiam, eaque ipsa quae ab illo inventore veritatis et quasi architecto beatae vitae dicta sunt explicabo. Nemo enim ipsam voluptatem quia voluptas sit aspernatur aut odit aut fugit, sed quia consequuntur magni dolores eos qui ratione voluptatem sequi nesciunt.\n        ");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(13, "\n    }\n");
            __builder.CloseElement();
            // The newline between the two sections is a separate markup frame at the top level,
            // outside both section elements.
            __builder.AddMarkupContent(14, "\n");
            __builder.OpenElement(15, "section");
            __builder.AddAttribute(16, "class", "mt-3");
            __builder.OpenComponent<MudText>(17);
            __builder.AddComponentParameter(18, "Typo", Typo.h4);
            __builder.AddComponentParameter(19, "Class", "my-5");
            __builder.AddAttribute(20, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(21, "MISSION");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(22, "\n        ");
            __builder.OpenComponent<MudText>(23);
            __builder.AddComponentParameter(24, "Typo", Typo.body1);
            __builder.AddComponentParameter(25, "Class", "body-text");
            __builder.AddAttribute(26, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // Like the first paragraph, this string is raw markup. Its leading and trailing
                // newlines and spaces become whitespace inside the MudText content.
                __builder2.AddMarkupContent(27, "\n        But I must explain to you how all this mistaken idea of denouncing pleasure and praising pain was born and I will give you a complete account of the system, and expound the actual teachings of the great explorer of the truth, the master-builder of human happiness. No one rejects, dislikes, or avoids pleasure itself, because it is pleasure, but because those who do not know how to pursue pleasure rationally encounter consequences that are extremely painful.\n        ");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(28, "\n    }\n");
            __builder.CloseElement();
        }
    }
}
