/*
 * Renders a "TEAM MEMBERS" section for a company profile as a hand-built Blazor render tree. There
 * is one row per entry in the profile's TeamMembers list, each with a photo, the member's name and
 * their profile text. It follows the same row layout and image fallback as the products section
 * and only reads the CompanyProfile parameter.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage.CompanyProfile
{
    public class TeamMembers : ComponentBase
    {
        [Parameter]
        public GetCProfileDTO? CompanyProfile { get; set; }
        [Parameter]
        public bool IsEdit { get; set; }

        /// <summary>
        /// Each loop pass reuses sequence numbers 7 to 25. No key is set, so Blazor pairs old and
        /// new rows by their position when the list changes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "mt-3");

            builder.OpenComponent<MudText>(2);
            builder.AddComponentParameter(3, "Typo", Typo.h4);
            builder.AddComponentParameter(4, "Class", "my-5");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(title => title.AddContent(6, "TEAM MEMBERS")));
            builder.CloseComponent();

            // CompanyProfile must be non-null here because only the list is checked. If
            // TeamMembers is null, only the heading is rendered.
            if (CompanyProfile.TeamMembers != null)
            {
                foreach (CreateTeamMemberDTO member in CompanyProfile.TeamMembers)
                {
                    builder.OpenElement(7, "div");
                    builder.AddAttribute(8, "class", "d-flex mb-3 gap-4 mt-8");

                    builder.OpenComponent<MudImage>(9);
                    // An empty or missing ImgUrl shows the logo image instead, so every row still
                    // has a 200×200 picture.
                    builder.AddComponentParameter(10, "Src", string.IsNullOrEmpty(member.ImgUrl) ? "./images/sys_imgs/logo.png" : member.ImgUrl);
                    builder.AddComponentParameter(11, "Width", (int?)200);
                    builder.AddComponentParameter(12, "Height", (int?)200);
                    builder.AddComponentParameter(13, "ObjectFit", ObjectFit.Contain);
                    builder.CloseComponent();
                    builder.AddMarkupContent(14, "\n                ");

                    builder.OpenElement(15, "div");

                    builder.OpenComponent<MudText>(16);
                    builder.AddComponentParameter(17, "Class", "body-title");
                    builder.AddComponentParameter(18, "Style", "font-size: 18px !important;");
                    builder.AddAttribute(19, "ChildContent", (RenderFragment)(name => name.AddContent(20, member.Name)));
                    builder.CloseComponent();
                    builder.AddMarkupContent(21, "\n                    ");

                    builder.OpenComponent<MudText>(22);
                    builder.AddComponentParameter(23, "Class", "product-text");
                    builder.AddAttribute(24, "ChildContent", (RenderFragment)(profile => profile.AddContent(25, member.MemberProfile)));
                    builder.CloseComponent();

                    // This closes the inner text div and then the row div, in the reverse order of
                    // their opens.
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // Ends the section element that every render opens, whether or not there are any
            // members.
            builder.CloseElement();
        }
    }
}
