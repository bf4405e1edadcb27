/*
 * Renders the financial-details section of a service form as a header followed by seven MudBlazor
 * text fields, each bound to one property of DTO.BizFinancial. OnParametersSetAsync points DTO at
 * the registration object inside whichever parent-supplied DTO is set. BuildRenderTree then reads
 * from and writes to that object on every render. The AddTextField helper emits each field with
 * its current value, a ValueChanged callback that assigns the user's input back into DTO, and a
 * For expression naming the bound property. Because the fields dereference DTO while the tree is
 * built, the parameter step has to come first, which Blazor's lifecycle order provides.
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
    public class FinancialsForm : ComponentBase
    {
        /// <summary>
        /// SVG path markup passed to HeaderInfos unchanged as its icon parameter.
        /// </summary>
        private const string HeaderIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

        [Parameter]
        public CreateCompanyProfileDTO? CompanyProfile { get; set; }
        [Parameter]
        public CreateBizPlanDTO? BizPlan { get; set; }
        [Parameter]
        public CreateZALRIVOCoreDTO? ZALRIVOCore { get; set; }

        /// <summary>
        /// These hold whichever parameter was chosen. They start as new instances, and only the one
        /// matching the chosen parameter is replaced.
        /// </summary>
        private CreateCompanyProfileDTO CProfile { get; set; } = new();
        private CreateBizPlanDTO BSP { get; set; } = new();
        private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();
        /// <summary>
        /// Every field binds through this object. It starts as a new RegisterBizDTO, so there is an
        /// object to read even when no parameter is supplied.
        /// </summary>
        public RegisterBizDTO DTO { get; set; } = new();

        /// <summary>
        /// Parameter precedence is CompanyProfile, then BizPlan, then ZALRIVOCore; only the first
        /// non-null one is used. If all three are null, DTO keeps its previous value, which on
        /// first render is a fresh RegisterBizDTO.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (CompanyProfile != null)
            {
                CProfile = CompanyProfile;
                // The nested registration object has a different property name per source:
                // RegisterBizDTO here, RegisterBiz in the other two branches.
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
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers in this method are fixed literals so that Blazor's diff can
            // match frames across renders. Each AddTextField call uses one of them for its region.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
            builder.OpenComponent<HeaderInfos>(2);
            builder.AddComponentParameter(3, "title", " FINANCIAL DETAILS");
            builder.AddComponentParameter(4, "icon", HeaderIcon);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(5, "div");
            // d-sm-flex places the two child fields side by side from the small breakpoint up and
            // stacks them below it. w-100 makes each child take an equal share of the row.
            builder.AddAttribute(6, "class", "d-sm-flex gap-3");
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "pt-4 w-100");
            // The property is passed three ways: as an expression for For, as its current value,
            // and as a setter lambda that ValueChanged calls with the user's input.
            AddTextField(builder, 9, "Est. Monthly Gross Sales", "100,000.00",
                () => DTO.BizFinancial.MonthlyGrossSales, DTO.BizFinancial.MonthlyGrossSales,
                value => DTO.BizFinancial.MonthlyGrossSales = value, shrinkLabel: true);
            builder.CloseElement();
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "pt-4 w-100");
            AddTextField(builder, 12, "Est. Monthly Cost of Goods", "50,000.00",
                () => DTO.BizFinancial.MonthlyCostOfGoods, DTO.BizFinancial.MonthlyCostOfGoods,
                value => DTO.BizFinancial.MonthlyCostOfGoods = value, shrinkLabel: true);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "pt-4");
            // Multi-line fields set immediate so DTO updates as the user types, not only when the
            // field loses focus. The \n breaks in the placeholder show one sample expense per
            // line.
            AddTextField(builder, 15, "Other Monthly Business Expenses",
                "Rent - 10,000 \nElectricity - 5,000 \nWater - 1,500 \nInternet - 2,500 \netc.",
                () => DTO.BizFinancial.MonthlyBusinessExpense, DTO.BizFinancial.MonthlyBusinessExpense,
                value => DTO.BizFinancial.MonthlyBusinessExpense = value, lines: 5, immediate: true);
            builder.CloseElement();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "pt-4");
            // This is the only field here with a start adornment. Only the Adornment position is
            // set; no icon or text is given.
            AddTextField(builder, 18, "Monthly Net Income", "100,000.00",
                () => DTO.BizFinancial.MonthlyNetIncome, DTO.BizFinancial.MonthlyNetIncome,
                value => DTO.BizFinancial.MonthlyNetIncome = value,
                shrinkLabel: true, startAdornment: true, immediate: true);
            builder.CloseElement();

            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "class", "d-sm-flex gap-3");
            builder.OpenElement(21, "div");
            builder.AddAttribute(22, "class", "pt-4 w-100");
            AddTextField(builder, 23, "Est. Annual Gross Revenue", "500,000.00",
                () => DTO.BizFinancial.AnnualGrossRevenue, DTO.BizFinancial.AnnualGrossRevenue,
                value => DTO.BizFinancial.AnnualGrossRevenue = value, shrinkLabel: true);
            builder.CloseElement();
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "pt-4 w-100");
            AddTextField(builder, 26, "Est. Annual Net Profit", "1,000,000.00",
                () => DTO.BizFinancial.AnnualNetProfit, DTO.BizFinancial.AnnualNetProfit,
                value => DTO.BizFinancial.AnnualNetProfit = value, shrinkLabel: true);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(27, "div");
            builder.AddAttribute(28, "class", "pt-4");
            AddTextField(builder, 29, "How much is the initial capital for starting this business?",
                "Equipment - 10,000 \nConstruction - 100,000 \nFurniture - 50,500 \nInitialStocks - 50,000 \netc.",
                () => DTO.BizFinancial.InitialCapital, DTO.BizFinancial.InitialCapital,
                value => DTO.BizFinancial.InitialCapital = value, lines: 5, immediate: true);
            builder.CloseElement();
        }

        /// <summary>
        /// T is inferred from the field expression, value and setter, which must all agree, so one
        /// helper serves properties of any type.
        /// </summary>
        private void AddTextField<T>(RenderTreeBuilder builder, int sequence, string label, string placeholder,
            Expression<Func<T>> field, T value, Action<T> setValue,
            bool shrinkLabel = false, int lines = 0, bool startAdornment = false, bool immediate = false)
        {
            // OpenRegion gives the component its own sequence space. The inner numbers 0 to 12 can
            // therefore repeat on every call without clashing with the caller's numbers.
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudTextField<T>>(0);
            builder.AddComponentParameter(1, "For", field);
            builder.AddComponentParameter(2, "Label", label);
            builder.AddComponentParameter(3, "Placeholder", placeholder);
            // Optional parameters are added only when requested, but each keeps its reserved
            // sequence number. Leaving one out leaves a gap rather than renumbering the rest.
            if (lines > 0)
            {
                builder.AddComponentParameter(4, "Lines", lines);
            }
            if (startAdornment)
            {
                builder.AddComponentParameter(5, "Adornment", Adornment.Start);
            }
            if (shrinkLabel)
            {
                builder.AddComponentParameter(6, "ShrinkLabel", true);
            }
            builder.AddComponentParameter(7, "Margin", Margin.Dense);
            builder.AddComponentParameter(8, "InputType", InputType.Text);
            builder.AddComponentParameter(9, "Variant", Variant.Outlined);
            if (immediate)
            {
                builder.AddComponentParameter(10, "Immediate", true);
            }
            builder.AddComponentParameter(11, "Value", value);
            // Creating the callback with this as receiver makes the component re-render after
            // setValue runs, so the new value comes back in as Value on the next build.
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
            builder.CloseComponent();
            builder.CloseRegion();
        }
    }
}
