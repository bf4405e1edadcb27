/*
 * Renders the franchise-details section. It shows a header, seven text fields bound to
 * DTO.BizFranchise, a yes/no select, and a royalty-amount field that the select shows or hides.
 * OnParametersSetAsync chooses DTO with the same precedence as the financial section. It then
 * turns the RoyaltyFee flag on when a nonzero fee is already stored, so a reloaded form opens with
 * the amount visible. The flag is component state only and is never written into DTO. Two helpers,
 * one for text fields and one for select items, each wrap their output in a region so their
 * internal sequence numbers stay independent of the caller's.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Shared.DTOs.BizDTO;

namespace RaldaTor.AuthPages.Components.ServiceForm
{
    public class FranchiseForm : ComponentBase
    {
        private const string HeaderIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

        [Parameter]
        public CreateCompanyProfileDTO? CompanyProfile { get; set; }
        [Parameter]
        public CreateBizPlanDTO? BizPlan { get; set; }
        [Parameter]
        public CreateZALRIVOCoreDTO? ZALRIVOCore { get; set; }

        /// <summary>
        /// ServiceTitle only changes the header text. Its empty default produces the "(IF
        /// APPLICABLE)" suffix.
        /// </summary>
        [Parameter]
        public string ServiceTitle { get; set; } = string.Empty;
        /// <summary>
        /// The flag drives the select's value and both the visibility and the disabled state of the
        /// amount field. new() for a bool yields false.
        /// </summary>
        public bool RoyaltyFee { get; set; } = new();

        private CreateCompanyProfileDTO CProfile { get; set; } = new();
        private CreateBizPlanDTO BSP { get; set; } = new();
        private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();

        public RegisterBizDTO DTO { get; set; } = new();

        /// <summary>
        /// Same parameter precedence as the financial form: CompanyProfile, then BizPlan, then
        /// ZALRIVOCore, keeping the previous DTO when all are null.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (CompanyProfile != null)
            {
                CProfile = CompanyProfile;
                DTO = CProfile.RegisterBizDTO;
            }
            else if (BizPlan != null)
            {
                BSP = BizPlan;
                DTO = BSP.RegisterBiz;
            }
            else if (ZALRIVOCore != null)
            {
                CoreDTO = ZALRIVOCore;
                DTO = CoreDTO.RegisterBiz;
            }

            // This only ever switches the flag on. A stored fee of 5000 makes the select show Yes
            // and reveals the amount field. A fee of 0 leaves the flag unchanged, so a Yes the
            // user already picked survives a parameter update.
            if (DTO.BizFranchise.RoyaltyFee != 0)
            {
                RoyaltyFee = true;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
            builder.OpenComponent<HeaderInfos>(2);
            // The comparison is ordinal and ignores case, so "franchise development" also drops
            // the suffix. Any other title, including an empty one, appends it.
            builder.AddComponentParameter(3, "title", " FRANCHISE DETAILS" +
                (ServiceTitle.Equals("Franchise Development", StringComparison.OrdinalIgnoreCase) ? "" : " (IF APPLICABLE)"));
            builder.AddComponentParameter(4, "icon", HeaderIcon);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "d-sm-flex gap-3");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "pt-4 w-100");
            // Term fields are bound the same way as the fee amounts. T is inferred for each
            // property from its expression, value and setter.
            AddTextField(builder, 9, "Initial Term of Franchise", "2 years",
                () => DTO.BizFranchise.TermOfFranchise, DTO.BizFranchise.TermOfFranchise,
                value => DTO.BizFranchise.TermOfFranchise = value, shrinkLabel: true);
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "pt-4 w-100");
            AddTextField(builder, 12, "Franchise Fee", "50,000.00 (Kindly Include if it is VAT or NON-VAT inclusive.)",
                () => DTO.BizFranchise.FranchiseFee, DTO.BizFranchise.FranchiseFee,
                value => DTO.BizFranchise.FranchiseFee = value, shrinkLabel: true);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "d-sm-flex gap-3");
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "pt-4 w-100");
            AddTextField(builder, 17, "Reservation Fee", "2,000",
                () => DTO.BizFranchise.ReservationFee, DTO.BizFranchise.ReservationFee,
                value => DTO.BizFranchise.ReservationFee = value, shrinkLabel: true);
            builder.CloseElement();
            builder.OpenElement(18, "div");
            builder.AddAttribute(19, "class", "pt-4 w-100");
            AddTextField(builder, 20, "Downpayment Fee", "10,000.00",
                () => DTO.BizFranchise.DownPayment, DTO.BizFranchise.DownPayment,
                value => DTO.BizFranchise.DownPayment = value, shrinkLabel: true);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "pt-4");
            // This multi-line field updates DTO on each keystroke through immediate. Its
            // placeholder shows one sample inclusion per line.
            AddTextField(builder, 23, "What are the Franchise Fee inclusions?",
                "Products worth - 10,000 \nEquipment - 70,000 \nMaterial - 10,500 \nComprehensive Training - 10,000 \netc.",
                () => DTO.BizFranchise.FranchiseInclusions, DTO.BizFranchise.FranchiseInclusions,
                value => DTO.BizFranchise.FranchiseInclusions = value, lines: 5, immediate: true);
            builder.CloseElement();

            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "d-sm-flex gap-3");
            builder.OpenElement(26, "div");
            builder.AddAttribute(27, "class", "pt-4 w-100");
            AddTextField(builder, 28, "Renewal Term", "1 year",
                () => DTO.BizFranchise.TermOfRenewal, DTO.BizFranchise.TermOfRenewal,
                value => DTO.BizFranchise.TermOfRenewal = value, shrinkLabel: true);
            builder.CloseElement();
            builder.OpenElement(29, "div");
            builder.AddAttribute(30, "class", "pt-4 w-100");
            AddTextField(builder, 31, "Renewal Fee", "20,000.00",
                () => DTO.BizFranchise.RenewalFee, DTO.BizFranchise.RenewalFee,
                value => DTO.BizFranchise.RenewalFee = value, shrinkLabel: true);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "pt-4");
            // The select binds to the RoyaltyFee flag, not to DTO. Changing it triggers a
            // re-render, which updates the class and disabled state of the amount field below.
            builder.OpenComponent<MudSelect<bool>>(34);
            builder.AddComponentParameter(35, "Variant", Variant.Outlined);
            builder.AddComponentParameter(36, "Label", "Is there any Franchise Royalty Fee?");
            builder.AddComponentParameter(37, "Margin", Margin.Dense);
            builder.AddComponentParameter(38, "Value", RoyaltyFee);
            builder.AddComponentParameter(39, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => RoyaltyFee = value));
            builder.AddComponentParameter(40, "ChildContent", (RenderFragment)(items =>
            {
                // "Select" carries the same value, false, as "No", but it is disabled so it cannot
                // be picked from the list.
                AddSelectItem(items, 0, false, "Select", disabled: true);
                AddSelectItem(items, 1, true, "Yes");
                AddSelectItem(items, 2, false, "No");
            }));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(41, "div");
            // When the flag is false the amount field is hidden with d-none and also disabled. It
            // stays in the render tree, and nothing here clears its value in DTO.
            builder.AddAttribute(42, "class", RoyaltyFee ? "d-block" : "d-none");
            builder.AddAttribute(43, "style", "padding-top: 10px;");
            AddTextField(builder, 44, "Amount of Franchise Royalty Fee", "5,000",
                () => DTO.BizFranchise.RoyaltyFee, DTO.BizFranchise.RoyaltyFee,
                value => DTO.BizFranchise.RoyaltyFee = value,
                shrinkLabel: true, disabled: !RoyaltyFee, startAdornment: true, immediate: true);
            builder.CloseElement();
        }

        /// <summary>
        /// Each MudSelectItem is wrapped in its own region, so the caller can number items 0, 1 and
        /// 2 without clashing with the outer sequence numbers.
        /// </summary>
        private static void AddSelectItem(RenderTreeBuilder builder, int sequence, bool value, string text, bool disabled = false)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudSelectItem<bool>>(0);
            builder.AddComponentParameter(1, "Value", value);
            if (disabled)
            {
                builder.AddComponentParameter(2, "Disabled", true);
            }
            // The text is added as plain content, not as markup.
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(content => content.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// This matches the financial section's helper plus a disabled flag, which moves the later
        /// fixed sequence numbers up by one. The numbers only need to stay stable within this
        /// method.
        /// </summary>
        private void AddTextField<T>(RenderTreeBuilder builder, int sequence, string label, string placeholder,
            Expression<Func<T>> field, T value, Action<T> setValue,
            bool shrinkLabel = false, int lines = 0, bool disabled = false, bool startAdornment = false, bool immediate = false)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTextField<T>>(0);
            builder.AddComponentParameter(1, "For", field);
            builder.AddComponentParameter(2, "Label", label);
            builder.AddComponentParameter(3, "Placeholder", placeholder);
            if (lines > 0)
            {
                builder.AddComponentParameter(4, "Lines", lines);
            }
            if (disabled)
            {
                builder.AddComponentParameter(5, "Disabled", true);
            }
            if (startAdornment)
            {
                builder.AddComponentParameter(6, "Adornment", Adornment.Start);
            }
            if (shrinkLabel)
            {
                builder.AddComponentParameter(7, "ShrinkLabel", true);
            }
            builder.AddComponentParameter(8, "Margin", Margin.Dense);
            builder.AddComponentParameter(9, "InputType", InputType.Text);
            builder.AddComponentParameter(10, "Variant", Variant.Outlined);
            if (immediate)
            {
                builder.AddComponentParameter(11, "Immediate", true);
            }
            builder.AddComponentParameter(12, "Value", value);
            // The callback's receiver is this component, so it re-renders after the setter runs
            // and the field receives the updated value.
            builder.AddComponentParameter(13, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
