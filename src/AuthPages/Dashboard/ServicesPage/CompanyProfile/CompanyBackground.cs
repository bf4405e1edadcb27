/*
 * Renders the opening of a company profile. A header section shows the business logo and name
 * taken from the profile's nested GetBizDTO. A body section follows with a centered "COMPANY
 * PROFILE" title and an "Introduction" part. The introduction follows the same pattern as the
 * other profile sections: IsEdit shows a ten-line text field bound to CompanyProfile.Introduction.
 * Otherwise the text is shown, or replaced by a "NO DATA" placeholder when it is null or empty.
 */
namespace RaldaTor.AuthPages.Dashboard.ServicesPage.CompanyProfile
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using MudBlazor;
    using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

    public class CompanyBackground : ComponentBase
    {
        [Parameter]
        public GetCProfileDTO? CompanyProfile { get; set; }
        [Parameter]
        public bool IsEdit { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "section");
            __builder.AddAttribute(1, "class", "header");
            __builder.OpenComponent<MudImage>(2);
            // Width 500 and Height 100 with ObjectFit.Contain scale the logo to fit a 500 by 100
            // box without cropping. For example, a 400 by 400 image is scaled by min(500/400,
            // 100/400) = 0.25 and shown at 100 by 100.
            __builder.AddComponentParameter(3, "Width", 500);
            __builder.AddComponentParameter(4, "Height", 100);
            __builder.AddComponentParameter(5, "ObjectFit", ObjectFit.Contain);
            // The ?. chain yields null when the profile, its GetBizDTO or CompanyImage is missing,
            // and IsNullOrEmpty then picks "./images/logo.png". The direct access in the other
            // branch runs only after that check has found a non-empty image. This default path
            // differs from the one Awards uses.
            __builder.AddComponentParameter(6, "Src", string.IsNullOrEmpty(this.CompanyProfile?.GetBizDTO?.CompanyImage) ? "./images/logo.png" : this.CompanyProfile.GetBizDTO.CompanyImage);
            __builder.AddComponentParameter(7, "alt", "Logo");
            __builder.AddComponentParameter(8, "class", "logo");
            __builder.CloseComponent();
            __builder.AddMarkupContent(9, "\n    ");
            __builder.OpenComponent<MudText>(10);
            __builder.AddComponentParameter(11, "Typo", Typo.h3);
            __builder.AddComponentParameter(12, "class", "title");
            __builder.AddAttribute(13, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // When the profile or GetBizDTO is null, the ?. chain passes null here instead of
                // throwing.
                __builder2.AddContent(14, this.CompanyProfile?.GetBizDTO?.BusinessName);
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(15, "\n");
            __builder.OpenElement(16, "section");
            __builder.AddAttribute(17, "class", "body");
            __builder.OpenComponent<MudText>(18);
            __builder.AddComponentParameter(19, "Typo", Typo.h4);
            __builder.AddComponentParameter(20, "Align", MudBlazor.Align.Center);
            __builder.AddAttribute(21, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(22, "COMPANY PROFILE");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(23, "\n    ");
            __builder.OpenComponent<MudText>(24);
            __builder.AddComponentParameter(25, "Typo", Typo.h4);
            __builder.AddComponentParameter(26, "Class", "my-5");
            __builder.AddAttribute(27, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(28, "Introduction");
            }
            ));
            __builder.CloseComponent();
            // IsEdit is read on every render, so when the parent flips it the section switches
            // between the editor and the read-only view on the next render.
            if ((IsEdit))
            {
                __builder.OpenElement(29, "div");
                __builder.AddAttribute(30, "class", "py-3 mt-5");
                __builder.OpenComponent<MudTextField<string>>(31);
                __builder.AddComponentParameter(32, "Lines", 10);
                __builder.AddComponentParameter(33, "Variant", Variant.Outlined);
                __builder.AddComponentParameter(34, "Margin", MudBlazor.Margin.Dense);
                __builder.AddComponentParameter(35, "Value", this.CompanyProfile.Introduction);
                // The callback assigns each new value to Introduction on the DTO instance the
                // parent supplied. Value reads the same property, so the field and the DTO stay in
                // step.
                __builder.AddComponentParameter(36, "ValueChanged", EventCallback.Factory.Create<string>(this, (__value) => this.CompanyProfile.Introduction = __value));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else
            {
                // Only null or "" count as empty. A whitespace-only introduction takes this branch
                // and renders as blank text.
                if (!(String.IsNullOrEmpty(CompanyProfile.Introduction)))
                {
                    __builder.OpenComponent<MudText>(37);
                    __builder.AddComponentParameter(38, "Typo", Typo.body1);
                    __builder.AddComponentParameter(39, "Class", "body-text");
                    __builder.AddAttribute(40, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(41, this.CompanyProfile.Introduction);
                    }
                    ));
                    __builder.CloseComponent();
                }
                else
                {
                    // The placeholder block uses sequence numbers 42 to 50, distinct from the text
                    // branch at 37 to 41, so the diff can tell which branch was rendered last
                    // time.
                    __builder.OpenElement(42, "div");
                    __builder.AddAttribute(43, "style", "height: 200px;");
                    __builder.AddAttribute(44, "class", "d-flex justify-content-center align-items-center");
                    __builder.OpenComponent<MudText>(45);
                    __builder.AddComponentParameter(46, "Typo", Typo.h4);
                    __builder.AddComponentParameter(47, "Class", "py-sm-5 py-3");
                    __builder.AddComponentParameter(48, "Style", "font-size: 12px !important; white-space: nowrap; font-weight: 400!important; letter-spacing: .3px!important;  text-align: center;");
                    __builder.AddAttribute(49, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(50, "NO DATA");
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
