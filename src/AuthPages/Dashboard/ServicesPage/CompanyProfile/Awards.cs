/*
 * Renders an "AWARDS" heading followed by one row per award in the supplied profile, with each row
 * showing the award image beside its title and details. Rows are built in list order straight from
 * CompanyProfile.Awards, and nothing here changes the data.
 */
namespace RaldaTor.AuthPages.Dashboard.ServicesPage.CompanyProfile
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using MudBlazor;
    using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

    public class Awards : ComponentBase
    {
        [Parameter]
        public GetCProfileDTO? CompanyProfile { get; set; }
        [Parameter]
        public bool IsEdit { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "section");
            __builder.AddAttribute(1, "class", "mt-3");
            __builder.OpenComponent<MudText>(2);
            __builder.AddComponentParameter(3, "Typo", Typo.h4);
            __builder.AddComponentParameter(4, "Class", "my-5");
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(6, "AWARDS");
            }
            ));
            __builder.CloseComponent();
            // A null Awards list skips the loop, so the section shows just the heading. An empty
            // list gives the same result.
            if (this.CompanyProfile.Awards is not null)
            {
                // Every iteration reuses sequence numbers 7 to 25, so Blazor matches rows between
                // renders by position. Inserting or removing an award in the middle makes the
                // later rows update in place rather than move.
                foreach (var award in this.CompanyProfile.Awards)
                {
                    __builder.OpenElement(7, "div");
                    __builder.AddAttribute(8, "class", "d-flex mb-3 gap-4 mt-8");
                    __builder.OpenComponent<MudImage>(9);
                    // A null or empty AwardPhoto falls back to the bundled logo. For example, an
                    // award with AwardPhoto "" renders "./images/sys_imgs/logo.png" at 200 by 200,
                    // scaled to fit without cropping.
                    __builder.AddComponentParameter(10, "Src", string.IsNullOrEmpty(award.AwardPhoto) ? "./images/sys_imgs/logo.png" : award.AwardPhoto);
                    __builder.AddComponentParameter(11, "Width", 200);
                    __builder.AddComponentParameter(12, "Height", 200);
                    __builder.AddComponentParameter(13, "ObjectFit", ObjectFit.Contain);
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(14, "\n                ");
                    __builder.OpenElement(15, "div");
                    __builder.OpenComponent<MudText>(16);
                    __builder.AddComponentParameter(17, "Class", "body-title");
                    __builder.AddComponentParameter(18, "Style", "font-size: 18px !important;");
                    __builder.AddAttribute(19, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(20, award.Title);
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.AddMarkupContent(21, "\n                    ");
                    __builder.OpenComponent<MudText>(22);
                    __builder.AddComponentParameter(23, "Class", "product-text");
                    __builder.AddAttribute(24, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(25, award.Details);
                    }
                    ));
                    __builder.CloseComponent();
                    // The two closes end the text block and then the row div, in that order, so
                    // each award's row is fully closed before the next iteration opens another.
                    __builder.CloseElement();
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
        }
    }
}
