/*
 * Renders the company-details part of a service form, binding text fields and per-field action
 * choices to a registration object taken from whichever of three incoming parameters is set.
 * OnParametersSetAsync runs first and points DTO at that parameter's nested registration value.
 * BuildRenderTree then draws a header and seven sections through AddSection. Each section is a
 * multiline text field plus a radio group of document actions, and the radio group builds its
 * options through AddRadio. The setters passed into AddSection write user edits back onto DTO, and
 * the next render reads the values from there.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Shared.Enum;
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.ServiceForm
{
    public class CompanyDetailsForm : ComponentBase
    {
        private const string TextStyle = "font-size: 12px !important; color: #8998A9 !important; font-weight: 500 !important";
        private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

        [Parameter]
        public CreateCompanyProfileDTO CompanyProfile { get; set; }
        [Parameter]
        public CreateBizPlanDTO BizPlan { get; set; }
        [Parameter]
        public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }
        /// <summary>
        /// These private holders start as new instances, so they are non-null even before any
        /// parameter is copied into them.
        /// </summary>
        private CreateCompanyProfileDTO CProfile { get; set; } = new();
        private CreateBizPlanDTO BSP { get; set;} = new();
        private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();
        /// <summary>
        /// Starts as a new instance so BuildRenderTree has something to bind to when none of the
        /// three parameters is supplied.
        /// </summary>
        public RegisterBizDTO DTO { get; set; } = new();
        private bool isZALRIVOCore;

        protected override async Task OnParametersSetAsync()
        {
            // The checks run in priority order: profile first, then plan, then core, so if several
            // are supplied only the first non-null one is used. If none is set, DTO keeps whatever
            // it held before.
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
                // This flag is never reset to false. A component that once received ZALRIVOCore
                // keeps hiding the action prompts even if a later parameter set supplies a profile
                // or plan instead.
                isZALRIVOCore = true;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The header uses sequences 0 to 4. Each section after it uses one outer sequence from
            // 10 to 16, which keeps the two ranges from colliding.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
            builder.OpenComponent<HeaderInfos>(2);
            builder.AddComponentParameter(3, "title", " COMPANY DETAILS");
            builder.AddComponentParameter(4, "icon", EditIcon);
            builder.CloseComponent();
            builder.CloseElement();

            // Background is the only section that passes false for canCreate, so it offers just
            // "None" and "Enhance".
            AddSection(builder, 10, "pt-4", () => DTO.Background, "Company Background", "Key milestones and origin story...",
                DTO.Background, value => DTO.Background = value, "company background",
                DTO.BackgroundAction, action => DTO.BackgroundAction = action, false);

            AddSection(builder, 11, "pt-4", () => DTO.Mission, "Mission", "Our mission is...",
                DTO.Mission, value => DTO.Mission = value, "company mission",
                DTO.MissionAction, action => DTO.MissionAction = action, true);

            AddSection(builder, 12, "pt-4", () => DTO.Vision, "Vision", "Our vision is...",
                DTO.Vision, value => DTO.Vision = value, "company vision",
                DTO.VisionAction, action => DTO.VisionAction = action, true);

            AddSection(builder, 13, "pt-4", () => DTO.USP, "Unique Selling Proposition (USP)", "Key differentiators from competitors",
                DTO.USP, value => DTO.USP = value, "company USP",
                DTO.USPAction, action => DTO.USPAction = action, true);

            AddSection(builder, 14, "pt-4", () => DTO.CSR, "Commitment to Social Responsibility", "Describe your commitment to social responsibility...",
                DTO.CSR, value => DTO.CSR = value, "company CSR",
                DTO.CSRAction, action => DTO.CSRAction = action, true);

            // Visibility tests the BizPlan parameter itself, not BSP. A hidden section is still
            // rendered and bound; only its CSS class changes to d-none.
            AddSection(builder, 15, (BizPlan != null ? "d-block" : "d-none") + " pt-4", () => DTO.Objectives, "Business Objectives", "Describe your business objectives...",
                DTO.Objectives, value => DTO.Objectives = value, "Business Objectives",
                DTO.ObjectivesAction, action => DTO.ObjectivesAction = action, true);

            AddSection(builder, 16, (BizPlan != null ? "d-block" : "d-none") + " pt-4", () => DTO.LongTermGoal, "Long Term Goal", "Describe your long term goal with your business...",
                DTO.LongTermGoal, value => DTO.LongTermGoal = value, "long term goal",
                DTO.LongTermGoalAction, action => DTO.LongTermGoalAction = action, true);
        }

        /// <summary>
        /// The value is read once per render. setValue and setAction are the only path back into
        /// DTO, and each is wrapped in an EventCallback created with this component as receiver, so
        /// this component re-renders after an edit and shows the new value.
        /// </summary>
        private void AddSection(RenderTreeBuilder builder, int sequence, string cssClass, Expression<Func<string>> field,
            string label, string placeholder, string value, Action<string> setValue, string subject,
            DocumentAction action, Action<DocumentAction> setAction, bool canCreate)
        {
            // The region gives each section its own sequence space, so the inner numbers 0 to 23
            // can repeat across all seven sections without confusing the diff.
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.OpenComponent<MudTextField<string>>(2);
            builder.AddComponentParameter(3, "For", field);
            builder.AddComponentParameter(4, "Label", label);
            builder.AddComponentParameter(5, "Lines", 5);
            builder.AddComponentParameter(6, "Placeholder", placeholder);
            builder.AddComponentParameter(7, "Adornment", Adornment.Start);
            builder.AddComponentParameter(8, "Margin", Margin.Dense);
            builder.AddComponentParameter(9, "InputType", InputType.Text);
            builder.AddComponentParameter(10, "Variant", Variant.Outlined);
            builder.AddComponentParameter(11, "Value", value);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
            builder.CloseComponent();

            builder.OpenElement(13, "div");
            // With isZALRIVOCore set, the question and radio group are hidden via d-none but still
            // rendered, so the action values stay bound.
            builder.AddAttribute(14, "class", (isZALRIVOCore ? "d-none" : "d-block") + " mt-2 mb-3");
            builder.OpenComponent<MudText>(15);
            builder.AddComponentParameter(16, "Typo", Typo.subtitle1);
            builder.AddComponentParameter(17, "Style", TextStyle);
            // subject fills the question text. For example, "company mission" gives "What would
            // you like us to do with your company mission?".
            builder.AddComponentParameter(18, "ChildContent", (RenderFragment)(content =>
                content.AddContent(0, $"What would you like us to do with your {subject}?")));
            builder.CloseComponent();

            builder.OpenComponent<MudRadioGroup<DocumentAction>>(19);
            builder.AddComponentParameter(20, "Class", "pl-3");
            builder.AddComponentParameter(21, "Value", action);
            builder.AddComponentParameter(22, "ValueChanged", EventCallback.Factory.Create<DocumentAction>(this, setAction));
            builder.AddComponentParameter(23, "ChildContent", (RenderFragment)(options =>
            {
                AddRadio(options, 0, DocumentAction.None, "None");
                AddRadio(options, 1, DocumentAction.Enhance, "Enhance");
                // The Generate option is added only when canCreate is true. When it is false, the
                // group has two radios with sequences 0 and 1.
                if (canCreate)
                {
                    AddRadio(options, 2, DocumentAction.Generate, "Make one for me");
                }
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Adds one radio for value, labelled with text in the shared small grey style. sequence
        /// comes from the caller's 0, 1 or 2, which keeps each option's position distinct.
        /// </summary>
        private static void AddRadio(RenderTreeBuilder builder, int sequence, DocumentAction value, string text)
        {
            // This is a nested region, so the radio's inner sequences restart at 0 for every
            // option without clashing with the others.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudRadio<DocumentAction>>(0);
            builder.AddComponentParameter(1, "Dense", true);
            builder.AddComponentParameter(2, "Value", value);
            builder.AddComponentParameter(3, "Size", Size.Small);
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudText>(0);
                content.AddComponentParameter(1, "Typo", Typo.subtitle1);
                content.AddComponentParameter(2, "Style", TextStyle);
                content.AddComponentParameter(3, "ChildContent", (RenderFragment)(label => label.AddContent(0, text)));
                content.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
