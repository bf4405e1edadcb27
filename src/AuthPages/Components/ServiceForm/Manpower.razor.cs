/*
 * Renders an editable list of manpower rows (position, monthly salary, number of employees, annual
 * and 13th-month pay) inside the business data taken from whichever of three parent objects is
 * supplied. OnParametersSet points DTO at that object's RegisterBiz data, and BuildRenderTree
 * draws one block of MudBlazor fields per row in DTO.BizOperationDTO.Manpowers. Each field writes
 * its changes straight back into its row object. The add button calls AddNewField, which creates
 * the missing parent object and list on first use and appends a blank row, after which the
 * component re-renders with the extra block.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

namespace RaldaTor.AuthPages.Components.ServiceForm
{
    public class Manpower : ComponentBase
    {
        /// <summary>
        /// Three alternative sources of the business data; OnParametersSet uses the first non-null
        /// one, checked in the order CompanyProfile, BizPlan, ZALRIVOCore.
        /// </summary>
        [Parameter] public CreateCompanyProfileDTO CompanyProfile { get; set; }
        [Parameter] public CreateBizPlanDTO BizPlan { get; set; }
        [Parameter] public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }

        [Inject] private IClientBlobStorageService ClientBlobStorageService { get; set; }

        /// <summary>
        /// Holds the chosen source object; only the one matching the active parameter is replaced,
        /// the other two keep their initial empty instances.
        /// </summary>
        private CreateCompanyProfileDTO CProfile { get; set; } = new();
        private CreateBizPlanDTO BSP { get; set; } = new();
        private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();
        /// <summary>
        /// The business data that is rendered and edited. It starts as an empty RegisterBizDTO, so
        /// before any source is set the Manpowers loop draws nothing and only the header and add
        /// button appear.
        /// </summary>
        public RegisterBizDTO DTO { get; set; } = new RegisterBizDTO();

        /// <summary>
        /// Builds the markup by hand: the header, one block per manpower row, then the add button.
        /// Sequence numbers are fixed per source position, so every row reuses the same numbers and
        /// the diff matches rows by their position in the list.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
            builder.OpenComponent<HeaderInfos>(2);
            builder.AddComponentParameter(3, "title", " Manpower");
            builder.AddComponentParameter(4, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>");
            builder.CloseComponent();
            builder.CloseElement();

            // Both levels can be null until AddNewField creates them; in that case the loop is
            // skipped and only the header and button are drawn.
            if (DTO.BizOperationDTO != null && DTO.BizOperationDTO.Manpowers != null)
            {
                foreach (var item in DTO.BizOperationDTO.Manpowers)
                {
                    builder.OpenElement(5, "div");

                    builder.OpenElement(6, "div");
                    builder.AddAttribute(7, "class", "pt-4");
                    builder.OpenComponent<MudTextField<string>>(8);
                    // The For expression names the bound property so MudBlazor can tie validation
                    // to it. Because item is a fresh variable in each foreach iteration, this
                    // lambda and the ValueChanged lambda below refer to their own row.
                    builder.AddComponentParameter(9, "For", (Expression<Func<string>>)(() => item.Position));
                    builder.AddComponentParameter(10, "Label", "Position");
                    builder.AddComponentParameter(11, "Placeholder", "Cashier");
                    builder.AddComponentParameter(12, "ShrinkLabel", true);
                    builder.AddComponentParameter(13, "Margin", Margin.Dense);
                    builder.AddComponentParameter(14, "InputType", InputType.Text);
                    builder.AddComponentParameter(15, "Variant", Variant.Outlined);
                    builder.AddComponentParameter(16, "Required", true);
                    // Value plus ValueChanged forms a manual two-way binding: typing writes
                    // straight into the row object, and the EventCallback created with this as
                    // receiver re-renders this component afterwards.
                    builder.AddComponentParameter(17, "Value", item.Position);
                    builder.AddComponentParameter(18, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.Position = value));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.OpenElement(19, "div");
                    builder.AddAttribute(20, "class", "d-sm-flex gap-3");

                    builder.OpenElement(21, "div");
                    builder.AddAttribute(22, "class", "pt-4 pw-100");
                    // The nullable type lets the field stay empty rather than showing 0; the typed
                    // text is converted to float? by the generic text field.
                    builder.OpenComponent<MudTextField<float?>>(23);
                    builder.AddComponentParameter(24, "Placeholder", "15,000");
                    builder.AddComponentParameter(25, "For", (Expression<Func<float?>>)(() => item.MontlySalary));
                    builder.AddComponentParameter(26, "Label", "Monthly Salary");
                    builder.AddComponentParameter(27, "ShrinkLabel", true);
                    builder.AddComponentParameter(28, "Margin", Margin.Dense);
                    builder.AddComponentParameter(29, "InputType", InputType.Text);
                    builder.AddComponentParameter(30, "Variant", Variant.Outlined);
                    builder.AddComponentParameter(31, "Value", item.MontlySalary);
                    builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => item.MontlySalary = value));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.OpenElement(33, "div");
                    builder.AddAttribute(34, "class", "pt-4 w-100");
                    // Same pattern as the salary field, with int? so an untouched row shows an
                    // empty box instead of 0.
                    builder.OpenComponent<MudTextField<int?>>(35);
                    builder.AddComponentParameter(36, "For", (Expression<Func<int?>>)(() => item.NumberOfEmployees));
                    builder.AddComponentParameter(37, "Label", "Number Of Employees");
                    builder.AddComponentParameter(38, "Placeholder", "50");
                    builder.AddComponentParameter(39, "ShrinkLabel", true);
                    builder.AddComponentParameter(40, "Margin", Margin.Dense);
                    builder.AddComponentParameter(41, "InputType", InputType.Text);
                    builder.AddComponentParameter(42, "Variant", Variant.Outlined);
                    builder.AddComponentParameter(43, "Value", item.NumberOfEmployees);
                    builder.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => item.NumberOfEmployees = value));
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.CloseElement();

                    builder.OpenElement(45, "div");
                    builder.AddAttribute(46, "class", "pt-4");
                    builder.OpenComponent<MudTextField<string>>(47);
                    // The embedded newline, together with Lines set to 2, spreads the hint over
                    // two lines; the bound value is a free-text string, not parsed numbers.
                    builder.AddComponentParameter(48, "Placeholder", "Annual - 180,000 \n13th Month - 15,000");
                    builder.AddComponentParameter(49, "Lines", 2);
                    builder.AddComponentParameter(50, "For", (Expression<Func<string>>)(() => item.AnnualAnd13thMonth));
                    builder.AddComponentParameter(51, "Label", "Annual and 13th month Salary");
                    builder.AddComponentParameter(52, "ShrinkLabel", true);
                    builder.AddComponentParameter(53, "Margin", Margin.Dense);
                    builder.AddComponentParameter(54, "InputType", InputType.Text);
                    builder.AddComponentParameter(55, "Variant", Variant.Outlined);
                    builder.AddComponentParameter(56, "Value", item.AnnualAnd13thMonth);
                    builder.AddComponentParameter(57, "ValueChanged", EventCallback.Factory.Create<string>(this, value => item.AnnualAnd13thMonth = value));
                    builder.CloseComponent();
                    builder.CloseElement();

                    // The divider separates consecutive rows; it is drawn after every row,
                    // including the last.
                    builder.OpenElement(58, "div");
                    builder.AddAttribute(59, "class", "pt-4");
                    builder.OpenComponent<MudDivider>(60);
                    builder.AddComponentParameter(61, "Class", "my-5");
                    builder.CloseComponent();
                    builder.CloseElement();

                    builder.CloseElement();
                }
            }

            builder.OpenElement(62, "div");
            builder.AddAttribute(63, "class", "pt-4");
            builder.OpenComponent<MudButton>(64);
            // Clicking runs AddNewField; because the callback's receiver is this component, it
            // re-renders afterwards and the new blank row appears at once.
            builder.AddComponentParameter(65, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewField));
            builder.AddComponentParameter(66, "StartIcon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>");
            builder.AddComponentParameter(67, "Variant", Variant.Outlined);
            builder.AddComponentParameter(68, "Color", Color.Default);
            builder.AddComponentParameter(69, "Style", $"border: 1px solid {Colors.Gray.Darken1}; color: {Colors.Gray.Darken1};");
            builder.AddComponentParameter(70, "Class", "py-3 px-4 rounded-lg");
            builder.AddComponentParameter(71, "FullWidth", true);
            // The caption is supplied as a RenderFragment through the ChildContent parameter.
            builder.AddAttribute(72, "ChildContent", (RenderFragment)(content => content.AddContent(73, "Add Manpower")));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Runs on every parameter update and re-points DTO at the first non-null source. If all
        /// three are null, DTO keeps whatever it held before, so a previously chosen source stays
        /// in view. Example: with both CompanyProfile and BizPlan set, the company profile's
        /// RegisterBizDTO is used and BizPlan is ignored.
        /// </summary>
        protected override void OnParametersSet()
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
        }
        /// <summary>
        /// The new row is blank; its fields fill in through the bound callbacks. BizOperationDTO
        /// and its list are created here when they are still missing.
        /// </summary>
        private void AddNewField()
        {
            // Creating the parent object and list only when null matches the render guard: on an
            // empty form the first click creates both and adds one row, so one block appears; with
            // two rows already present, a click makes three.
            DTO.BizOperationDTO ??= new();
            DTO.BizOperationDTO.Manpowers ??= new List<CreateManpowerDTO>();
            DTO.BizOperationDTO.Manpowers.Add(new CreateManpowerDTO
            {
            });
        }
    }
}
