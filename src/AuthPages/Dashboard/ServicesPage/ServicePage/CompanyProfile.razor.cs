/*
 * Presents a company profile form whose text fields and image upload bind two-way into the nested
 * RegisterBizDTO of one CreateCompanyProfileDTO; the Confirm button sends that whole object to the
 * injected profile service. OnInitializedAsync gives RegisterBizDTO a fresh instance before the
 * first render, and every field binding reaches through it. The upload button reports back through
 * two callbacks: a chosen file goes to FileData and a URL string into CompanyImage, so the URL
 * travels with the request. Confirm turns the service's int result into an error or success
 * snackbar.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using System.Linq.Expressions;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage.ServicePage
{
    [Route("/avail/Company Profile")]
    public class CompanyProfile : ComponentBase
    {
        [Parameter] public string ServiceTitle { get; set; } = string.Empty;
        /// <summary>
        /// Receives every outcome message from Confirm.
        /// </summary>
        [Inject] private ISnackbar snackbar { get; set; }
        /// <summary>
        /// Its CreateCompanyProfile result code is the only feedback Confirm gets from the request.
        /// </summary>
        [Inject] private IClientCompanyProfileService _companyProfileService { get; set; }
        /// <summary>
        /// The single form model. The EditForm, every text field, the upload callbacks and the
        /// Confirm click all work on this same instance, so the ServiceId that Confirm sets also
        /// lands on the object the form shows.
        /// </summary>
        private CreateCompanyProfileDTO businessDetails { get; set; } = new();


        /// <summary>
        /// Holds the last file handed up by the upload button through HandleFileDataChanged, and is
        /// passed back down as the button's FileData parameter on each render. It is not part of
        /// businessDetails, so Confirm does not send it; only the CompanyImage string goes into the
        /// request.
        /// </summary>
        private IBrowserFile? FileData;
        /// <summary>
        /// Chooses between the skeleton and the form. OnInitializedAsync sets it and clears it with
        /// no await in between, so renders only see false.
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Builds a heading followed by one EditForm. The form holds an upload block, eight text
        /// fields and the Confirm button, and four of the fields are paired into two responsive
        /// rows.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // Each render call carries a fixed sequence number that Blazor's diff uses to match
            // frames between renders. When editing, keep every number unique and increasing in
            // source order.
            if (isLoading)
            {
                __builder.OpenComponent<TableSkeletonLoading>(0);
                __builder.CloseComponent();

                return;
            }

            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");

            __builder.OpenComponent<MudBlazor.MudText>(3);
            __builder.AddComponentParameter(4, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Typo.h4));
            __builder.AddAttribute(5, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                __builder2.AddContent(6, "Welcome to Company Profile");
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(7, "\n\n        ");
            // EditForm builds an EditContext around businessDetails. The For expressions on the
            // fields below point into RegisterBizDTO, so field messages are keyed to the
            // properties of that nested object.
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.EditForm>(8);
            __builder.AddComponentParameter(9, "Model", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(businessDetails));
            __builder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<Microsoft.AspNetCore.Components.Forms.EditContext>)((context) => (__builder2) => {
                // Hooks DataAnnotations attribute checks into the EditContext, so each edited
                // field is validated against the attributes on the property it points at.
                __builder2.OpenComponent<Microsoft.AspNetCore.Components.Forms.DataAnnotationsValidator>(11);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(12, "\n            ");
                __builder2.OpenElement(13, "div");
                __builder2.AddAttribute(14, "class", "mb-8");
                // The button receives the current CompanyImage and FileData as inputs. It reports
                // changes through OnFileDataChanged, an EventCallback that re-renders this page
                // afterwards, and through SetImageUrl, a plain Func that does not.
                __builder2.OpenComponent<RaldaTor.AuthPages.Components.Buttons.SingleUploadButton>(15);
                __builder2.AddComponentParameter(16, "ObjectImg", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(businessDetails.RegisterBizDTO.CompanyImage));
                __builder2.AddComponentParameter(17, "Title", "avatar");
                // Creating the callback with this as its receiver is what makes Blazor re-render
                // this page after HandleFileDataChanged finishes.
                __builder2.AddComponentParameter(18, "OnFileDataChanged", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.IBrowserFile>(this, HandleFileDataChanged)));
                __builder2.AddComponentParameter(19, "FileData", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(FileData));
                __builder2.AddComponentParameter(20, "SetImageUrl", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Func<string, global::System.Threading.Tasks.Task>>(new global::System.Func<string, global::System.Threading.Tasks.Task>(SetImageUrl)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(21, "\n            ");
                __builder2.OpenElement(22, "div");
                __builder2.AddAttribute(23, "class", "pt-4 px-sm-10 px-5");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(24);
                // For gives MudTextField the field identifier it uses to find validation messages
                // for BusinessName in the EditContext.
                __builder2.AddComponentParameter(25, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.BusinessName));
                __builder2.AddComponentParameter(26, "Label", "Business Name");
                __builder2.AddComponentParameter(27, "Placeholder", "ZALRIVO");
                __builder2.AddComponentParameter(28, "Adornment", MudBlazor.Adornment.Start);
                // Required makes MudTextField show its own error when the field is left empty. It
                // does not stop Confirm from running.
                __builder2.AddComponentParameter(29, "Required", true);
                __builder2.AddComponentParameter(30, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(31, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(32, "Variant", MudBlazor.Variant.Outlined);
                // With Immediate true, ValueChanged fires as the user types rather than when the
                // input's change event fires. Address and City below omit it, so they write to the
                // DTO only on change.
                __builder2.AddComponentParameter(33, "Immediate", true);
                __builder2.AddComponentParameter(34, "Value", businessDetails.RegisterBizDTO.BusinessName);
                // Value and ValueChanged form the two-way binding: each change assigns the new
                // text straight into RegisterBizDTO.BusinessName, and the next render passes it
                // back as Value. Every field below repeats this pattern with its own property.
                __builder2.AddComponentParameter(35, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.BusinessName = __value, businessDetails.RegisterBizDTO.BusinessName)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(36, "\n            ");
                __builder2.OpenElement(37, "div");
                __builder2.AddAttribute(38, "class", "pt-4 px-sm-10 px-5");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(39);
                __builder2.AddComponentParameter(40, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.NatureOfBusiness));
                __builder2.AddComponentParameter(41, "Label", "Nature of Business");
                __builder2.AddComponentParameter(42, "Placeholder", "IT Technology");
                __builder2.AddComponentParameter(43, "Adornment", MudBlazor.Adornment.Start);
                __builder2.AddComponentParameter(44, "Required", true);
                __builder2.AddComponentParameter(45, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(46, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(47, "Variant", MudBlazor.Variant.Outlined);
                __builder2.AddComponentParameter(48, "Immediate", true);
                __builder2.AddComponentParameter(49, "Value", businessDetails.RegisterBizDTO.NatureOfBusiness);
                __builder2.AddComponentParameter(50, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.NatureOfBusiness = __value, businessDetails.RegisterBizDTO.NatureOfBusiness)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(51, "\n            ");
                __builder2.OpenElement(52, "div");
                // d-sm-flex places the two child fields side by side from the sm breakpoint up and
                // stacks them below it. The inner padding classes drop the inner-side padding only
                // from sm up, so the pair stays aligned with the single-field rows.
                __builder2.AddAttribute(53, "class", "d-sm-flex gap-3");
                __builder2.OpenElement(54, "div");
                __builder2.AddAttribute(55, "class", "pt-4 pl-sm-10 pr-sm-0 pr-5 pl-5 w-100");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(56);
                __builder2.AddComponentParameter(57, "Placeholder", "12 Sample Street\u200E");
                __builder2.AddComponentParameter(58, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.Address));
                __builder2.AddComponentParameter(59, "Label", "Address");
                __builder2.AddComponentParameter(60, "Required", true);
                __builder2.AddComponentParameter(61, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(62, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(63, "Variant", MudBlazor.Variant.Outlined);
                __builder2.AddComponentParameter(64, "Value", businessDetails.RegisterBizDTO.Address);
                __builder2.AddComponentParameter(65, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.Address = __value, businessDetails.RegisterBizDTO.Address)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(66, "\n                ");
                __builder2.OpenElement(67, "div");
                __builder2.AddAttribute(68, "class", "pt-4 pr-sm-10 pl-sm-0 pr-5 pl-5 w-100");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(69);
                __builder2.AddComponentParameter(70, "Placeholder", "Quezon City");
                __builder2.AddComponentParameter(71, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.City));
                __builder2.AddComponentParameter(72, "Label", "City");
                __builder2.AddComponentParameter(73, "Required", true);
                __builder2.AddComponentParameter(74, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(75, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(76, "Variant", MudBlazor.Variant.Outlined);
                __builder2.AddComponentParameter(77, "Value", businessDetails.RegisterBizDTO.City);
                __builder2.AddComponentParameter(78, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.City = __value, businessDetails.RegisterBizDTO.City)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(79, "\n\n            ");
                __builder2.OpenElement(80, "div");
                __builder2.AddAttribute(81, "class", "d-sm-flex gap-3");
                __builder2.OpenElement(82, "div");
                __builder2.AddAttribute(83, "class", "pt-4 pl-sm-10 pr-sm-0 pr-5 pl-5 w-100");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(84);
                __builder2.AddComponentParameter(85, "Placeholder", "Luzon");
                __builder2.AddComponentParameter(86, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.Region));
                __builder2.AddComponentParameter(87, "Label", "Region");
                __builder2.AddComponentParameter(88, "Adornment", MudBlazor.Adornment.Start);
                __builder2.AddComponentParameter(89, "Required", true);
                __builder2.AddComponentParameter(90, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(91, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(92, "Variant", MudBlazor.Variant.Outlined);
                __builder2.AddComponentParameter(93, "Value", businessDetails.RegisterBizDTO.Region);
                __builder2.AddComponentParameter(94, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.Region = __value, businessDetails.RegisterBizDTO.Region)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(95, "\n                ");
                __builder2.OpenElement(96, "div");
                __builder2.AddAttribute(97, "class", "pt-4 pr-sm-10 pl-sm-0 pr-5 pl-5 w-100");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(98);
                __builder2.AddComponentParameter(99, "Placeholder", "+63912345678");
                __builder2.AddComponentParameter(100, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.Phone));
                __builder2.AddComponentParameter(101, "Label", "Phone No.");
                __builder2.AddComponentParameter(102, "Required", true);
                __builder2.AddComponentParameter(103, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(104, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(105, "Variant", MudBlazor.Variant.Outlined);
                __builder2.AddComponentParameter(106, "Value", businessDetails.RegisterBizDTO.Phone);
                __builder2.AddComponentParameter(107, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.Phone = __value, businessDetails.RegisterBizDTO.Phone)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(108, "\n            ");
                __builder2.OpenElement(109, "div");
                __builder2.AddAttribute(110, "class", "pt-4 px-sm-10 px-5");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(111);
                __builder2.AddComponentParameter(112, "Placeholder", "inquiries@company.example");
                __builder2.AddComponentParameter(113, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.CompanyEmail));
                __builder2.AddComponentParameter(114, "Label", "Company Email");
                __builder2.AddComponentParameter(115, "Adornment", MudBlazor.Adornment.Start);
                __builder2.AddComponentParameter(116, "Required", true);
                __builder2.AddComponentParameter(117, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(118, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(119, "Variant", MudBlazor.Variant.Outlined);
                __builder2.AddComponentParameter(120, "Value", businessDetails.RegisterBizDTO.CompanyEmail);
                __builder2.AddComponentParameter(121, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.CompanyEmail = __value, businessDetails.RegisterBizDTO.CompanyEmail)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(122, "\n            ");
                __builder2.OpenElement(123, "div");
                __builder2.AddAttribute(124, "class", "pt-4 px-sm-10 px-5");
                __builder2.OpenComponent<MudBlazor.MudTextField<string>>(125);
                __builder2.AddComponentParameter(126, "Placeholder", "https://company.example/");
                __builder2.AddComponentParameter(127, "For", (Expression<Func<string>>)(() => businessDetails.RegisterBizDTO.Website));
                __builder2.AddComponentParameter(128, "Label", "Website");
                __builder2.AddComponentParameter(129, "Required", true);
                __builder2.AddComponentParameter(130, "Margin", MudBlazor.Margin.Dense);
                __builder2.AddComponentParameter(131, "InputType", MudBlazor.InputType.Text);
                __builder2.AddComponentParameter(132, "Variant", MudBlazor.Variant.Outlined);
                __builder2.AddComponentParameter(133, "Value", businessDetails.RegisterBizDTO.Website);
                __builder2.AddComponentParameter(134, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => businessDetails.RegisterBizDTO.Website = __value, businessDetails.RegisterBizDTO.Website)));
                __builder2.CloseComponent();
                __builder2.CloseElement();
                __builder2.AddMarkupContent(135, "\n\n            ");
                __builder2.OpenElement(136, "div");
                __builder2.AddAttribute(137, "class", "py-3 px-sm-10 mt-0 mb-4 text-end");
                __builder2.OpenComponent<MudBlazor.MudButton>(138);
                __builder2.AddComponentParameter(139, "Variant", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(MudBlazor.Variant.Outlined));
                __builder2.AddComponentParameter(140, "Color", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(MudBlazor.Color.Primary));
                // OnClick passes the same businessDetails instance, so Confirm works on the live
                // form model. This is a click handler and not a form submit, so the EditForm's
                // validation does not run first, and Confirm is called whatever the fields hold.
                __builder2.AddComponentParameter(141, "OnClick", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => Confirm(businessDetails))));
                __builder2.AddAttribute(142, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(143, "Confirm");
                }
                ));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }

        /// <summary>
        /// Runs once per component instance, so later parameter changes do not reset the form.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            isLoading = true;
            // Replaces whatever RegisterBizDTO held with a new instance before the first render
            // reads its properties for the field bindings.
            businessDetails.RegisterBizDTO = new RegisterBizDTO();
            isLoading = false;
        }
        /// <summary>
        /// Sets ServiceId to 1 on the shared object, overwriting any earlier value, then awaits the
        /// service. The form stays filled in after both success and error, so a second click
        /// resends the same data.
        /// </summary>
        private async Task Confirm(CreateCompanyProfileDTO request)
        {
            request.ServiceId = 1;
            int result = await _companyProfileService.CreateCompanyProfile(request);

            // Only 0, 2, 3 and 4 count as failures, and each is shown with its number in the
            // message. Any other value, such as 1, 5 or -1, takes the success branch. A new
            // failure code needs its own branch here, or it will be reported as Successful.
            if (result == 0) { snackbar.Add("Error 0", Severity.Error); }
            else if (result == 2) { snackbar.Add("Error 2", Severity.Error); }
            else if (result == 3) { snackbar.Add("Error 3", Severity.Error); }
            else if (result == 4) { snackbar.Add("Error 4", Severity.Error); }
            else
            {
                snackbar.Add("Successful", Severity.Success);
            }

        }


        /// <summary>
        /// Completes synchronously despite being async. Because it arrives as a Func rather than an
        /// EventCallback, calling it does not re-render this page by itself. The stored URL reaches
        /// ObjectImg on the next render and is sent with the next Confirm.
        /// </summary>
        private async Task SetImageUrl(string imageUrl)
        {
            businessDetails.RegisterBizDTO.CompanyImage = imageUrl;
        }
        /// <summary>
        /// Invoked through an EventCallback, so Blazor re-renders this page after it returns, and
        /// the new FileData flows back into the upload button's FileData parameter.
        /// </summary>
        public async Task HandleFileDataChanged(IBrowserFile fileData)

        {
            FileData = fileData;

        }
    }
}
