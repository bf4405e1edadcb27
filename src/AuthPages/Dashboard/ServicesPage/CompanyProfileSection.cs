/*
 * Renders three titled sections (background, vision and mission) from a company profile passed in
 * as a parameter. A section whose text is null or empty shows a fixed "NO DATA" placeholder
 * instead. BuildRenderTree calls AddSection once per section, and each call opens its own
 * render-tree region so that the same inner sequence numbers can be reused.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage
{
    public class CompanyProfileSection : ComponentBase
    {
        [Parameter]
        public GetCProfileDTO CompanyProfile {get; set;}

        /// <summary>
        /// CompanyProfile must be set before rendering, because its properties are read without a
        /// null check.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            AddSection(builder, 0, "ABOUT THE COMPANY", CompanyProfile.Background);
            AddSection(builder, 1, "VISION", CompanyProfile.Vision);
            AddSection(builder, 2, "MISSION", CompanyProfile.Mission);
        }

        private void AddSection(RenderTreeBuilder builder, int sequence, string title, string text)
        {
            // The region scopes the inner sequence numbers 0–20 under the outer sequence. For
            // example, VISION's frames sit under region 1 and never clash with ABOUT THE COMPANY's
            // identical numbers under region 0.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "mt-5");

            builder.OpenComponent<MudText>(2);
            builder.AddComponentParameter(3, "Typo", Typo.h4);
            builder.AddComponentParameter(4, "Class", "my-5");
            builder.AddComponentParameter(5, "ChildContent", (RenderFragment)(content => content.AddContent(6, title)));
            builder.CloseComponent();

            // The two branches use distinct sequence numbers (7 versus 12). When text changes
            // between empty and non-empty, the diff treats the body and the placeholder as
            // different content instead of patching one into the other.
            if(!string.IsNullOrEmpty(text)){
                builder.OpenComponent<MudText>(7);
                builder.AddComponentParameter(8, "Typo", Typo.body1);
                builder.AddComponentParameter(9, "Class", "body-text");
                builder.AddComponentParameter(10, "ChildContent", (RenderFragment)(content => content.AddContent(11, text)));
                builder.CloseComponent();
            }else{
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "style", "height: 200px;");
                builder.AddAttribute(14, "class", "d-flex justify-content-center align-items-center");
                builder.OpenComponent<MudText>(15);
                builder.AddComponentParameter(16, "Typo", Typo.h4);
                builder.AddComponentParameter(17, "Class", "py-sm-5 py-3");
                builder.AddComponentParameter(18, "Style", "font-size: 12px !important; white-space: nowrap; font-weight: 400!important; letter-spacing: .3px!important;  text-align: center;");
                builder.AddComponentParameter(19, "ChildContent", (RenderFragment)(content => content.AddContent(20, "NO DATA")));
                builder.CloseComponent();
                builder.CloseElement();
            }

            builder.CloseElement();
            builder.CloseRegion();
        }
    }
}
