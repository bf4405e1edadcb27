/*
 * Renders a VISION section and then a MISSION section from the Vision and Mission fields of the
 * supplied GetCProfileDTO. Both sections read the same IsEdit flag, so they are either both
 * editable or both read-only. In edit mode, each shows a ten-line outlined text field whose
 * changes are assigned straight into the DTO instance the parent passed in. In read mode, each
 * shows its text, or a centered "NO DATA" placeholder when the field is null or empty. The two
 * sections are independent: an empty Vision shows the placeholder even when Mission has text.
 */
namespace RaldaTor.AuthPages.Dashboard.ServicesPage.CompanyProfile
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using MudBlazor;
    using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

    public class MissionAndVission : ComponentBase
    {
        [Parameter]
        public GetCProfileDTO? CompanyProfile { get; set; }
        [Parameter]
        public bool IsEdit { get; set; }

        /// <summary>
        /// Sequence numbers run 0 to 28 in the Vision section and 30 to 58 in the Mission section.
        /// Keeping them distinct lets the diff match each section's frames separately when only one
        /// branch changes.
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
                __builder2.AddContent(6, "VISION");
            }
            ));
            __builder.CloseComponent();
            // IsEdit is checked inside each section rather than once around both, so the two
            // headings render in both modes.
            if ((IsEdit))
            {
                __builder.OpenElement(7, "div");
                __builder.AddAttribute(8, "class", "py-3 mt-5");
                __builder.OpenComponent<MudTextField<string>>(9);
                __builder.AddComponentParameter(10, "Lines", 10);
                __builder.AddComponentParameter(11, "Variant", Variant.Outlined);
                __builder.AddComponentParameter(12, "Margin", MudBlazor.Margin.Dense);
                __builder.AddComponentParameter(13, "Value", this.CompanyProfile.Vision);
                // Each value the field reports is assigned to Vision on the DTO the parent passed
                // in, so the parent's object holds the edited text directly.
                __builder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, (__value) => this.CompanyProfile.Vision = __value));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else
            {
                // Only "" or null falls to the placeholder. For example, Vision = " " is not empty
                // by this test and renders a blank body line.
                if (!(String.IsNullOrEmpty(CompanyProfile.Vision)))
                {
                    __builder.OpenComponent<MudText>(15);
                    __builder.AddComponentParameter(16, "Typo", Typo.body1);
                    __builder.AddComponentParameter(17, "Class", "body-text");
                    __builder.AddAttribute(18, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(19, this.CompanyProfile.Vision);
                    }
                    ));
                    __builder.CloseComponent();
                }
                else
                {
                    __builder.OpenElement(20, "div");
                    // The 200px-high flex box centers the "NO DATA" label. The label's inline
                    // style uses !important to override the h4 size down to 12px and keeps the
                    // label on one line.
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
            // This newline frame sits between the two top-level sections, outside both.
            __builder.AddMarkupContent(29, "\n");
            __builder.OpenElement(30, "section");
            __builder.AddAttribute(31, "class", "mt-3");
            __builder.OpenComponent<MudText>(32);
            __builder.AddComponentParameter(33, "Typo", Typo.h4);
            __builder.AddComponentParameter(34, "Class", "my-5");
            __builder.AddAttribute(35, "ChildContent", (RenderFragment)((__builder2) =>
            {
                __builder2.AddContent(36, "MISSION");
            }
            ));
            __builder.CloseComponent();
            // The Mission section repeats the Vision pattern with its own branch, so editing one
            // field never changes the other.
            if ((IsEdit))
            {
                __builder.OpenElement(37, "div");
                __builder.AddAttribute(38, "class", "py-3 mt-5");
                __builder.OpenComponent<MudTextField<string>>(39);
                __builder.AddComponentParameter(40, "Lines", 10);
                __builder.AddComponentParameter(41, "Variant", Variant.Outlined);
                __builder.AddComponentParameter(42, "Margin", MudBlazor.Margin.Dense);
                __builder.AddComponentParameter(43, "Value", this.CompanyProfile.Mission);
                // Writes each reported value into Mission on the same DTO instance.
                __builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, (__value) => this.CompanyProfile.Mission = __value));
                __builder.CloseComponent();
                __builder.CloseElement();
            }
            else
            {
                // Same emptiness test as Vision: only null or "" selects the placeholder.
                if (!(String.IsNullOrEmpty(CompanyProfile.Mission)))
                {
                    __builder.OpenComponent<MudText>(45);
                    __builder.AddComponentParameter(46, "Typo", Typo.body1);
                    __builder.AddComponentParameter(47, "Class", "body-text");
                    __builder.AddAttribute(48, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(49, this.CompanyProfile.Mission);
                    }
                    ));
                    __builder.CloseComponent();
                }
                else
                {
                    // This placeholder's sequence numbers 50 to 58 mirror the Vision placeholder's
                    // 20 to 28, shifted by 30.
                    __builder.OpenElement(50, "div");
                    __builder.AddAttribute(51, "style", "height: 200px;");
                    __builder.AddAttribute(52, "class", "d-flex justify-content-center align-items-center");
                    __builder.OpenComponent<MudText>(53);
                    __builder.AddComponentParameter(54, "Typo", Typo.h4);
                    __builder.AddComponentParameter(55, "Class", "py-sm-5 py-3");
                    __builder.AddComponentParameter(56, "Style", "font-size: 12px !important; white-space: nowrap; font-weight: 400!important; letter-spacing: .3px!important;  text-align: center;");
                    __builder.AddAttribute(57, "ChildContent", (RenderFragment)((__builder2) =>
                    {
                        __builder2.AddContent(58, "NO DATA");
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
