/*
 * Renders the "ABOUT US" section of a company profile from the Background text of the
 * GetCProfileDTO supplied by the parent component. The IsEdit flag chooses between an editable
 * ten-line text field and a read-only view. The read-only view falls back to a centered "NO DATA"
 * placeholder when Background is null or empty. Edits are assigned straight into the DTO instance
 * the parent passed in, so the parent holding that object sees the new text without any callback
 * from this component.
 */
namespace RaldaTor.AuthPages.Dashboard.ServicesPage.CompanyProfile
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using MudBlazor;
    using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

    public class AboutUs : ComponentBase
    {
        [Parameter]
        public GetCProfileDTO? CompanyProfile { get; set; }
        [Parameter]
        public bool IsEdit { get; set; }

        /// <summary>
        /// The integers passed to each builder call are sequence numbers. Blazor diffs renders by
        /// them, so each must stay tied to the same position in this method and must not change
        /// between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "section");
            __builder.AddAttribute(1, "class", "mt-3");
            __builder.OpenComponent<MudText>(2);
            __builder.AddComponentParameter(3, "Typo", Typo.h4);
            __builder.AddComponentParameter(4, "Class", "my-5");
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(6, "ABOUT US");
            }
            ));
            __builder.CloseComponent();
            if ((IsEdit))
            {
                __builder.OpenElement(7, "div");
                __builder.AddAttribute(8, "class", "py-3 mt-5");
                __builder.OpenComponent<MudTextField<string>>(9);
                __builder.AddComponentParameter(10, "Lines", 10);
                __builder.AddComponentParameter(11, "Variant", Variant.Outlined);
                __builder.AddComponentParameter(12, "Margin", MudBlazor.Margin.Dense);
                // Value and ValueChanged together form a two-way binding. The field shows
                // Background, and each value the field reports is assigned back to Background on
                // the shared DTO.
                __builder.AddComponentParameter(13, "Value", this.CompanyProfile.Background);
                __builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, (__value) => this.CompanyProfile.Background = __value));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else
            {
                // Only null and "" count as missing. A string of spaces still takes this branch
                // and renders as blank body text.
                if (!(String.IsNullOrEmpty(CompanyProfile.Background)))
                {
                    __builder.OpenComponent<MudText>(15);
                    __builder.AddComponentParameter(16, "Typo", Typo.body1);
                    __builder.AddComponentParameter(17, "Class", "body-text");
                    __builder.AddAttribute(18, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(19, this.CompanyProfile.Background);
                    }
                    ));
                    __builder.CloseComponent();
                }
                else
                {
                    __builder.OpenElement(20, "div");
                    // The fixed 200px height and the flex classes give the empty section a set
                    // size and center the label in it both ways.
                    __builder.AddAttribute(21, "style", "height: 200px;");
                    __builder.AddAttribute(22, "class", "d-flex justify-content-center align-items-center");
                    __builder.OpenComponent<MudText>(23);
                    __builder.AddComponentParameter(24, "Typo", Typo.h4);
                    __builder.AddComponentParameter(25, "Class", "py-sm-5 py-3");
                    __builder.AddComponentParameter(26, "Style", "font-size: 12px !important; white-space: nowrap; font-weight: 400!important; letter-spacing: .3px!important;  text-align: center;");
                    __builder.AddAttribute(27, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(28, "NO DATA");
                    }
                    ));
                    __builder.CloseComponent();
                    __builder.CloseElement();
                }
            }
            __builder.CloseElement();
        }
    }
}
