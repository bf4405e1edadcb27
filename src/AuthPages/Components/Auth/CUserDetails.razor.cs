/*
 * Renders a User Details heading and six required outlined text fields in three rows of two: first
 * and last name, address and city, region and phone. Each field is two-way bound to one property
 * of the registerDTO parameter. Typing assigns the new value straight into whatever RegisterDTO
 * instance the parameter holds, so a parent that passes its own instance reads the entered values
 * from it without any extra callback. When no parameter is supplied, the component edits its own
 * new instance. Each field's For expression names the bound property, which MudBlazor uses to link
 * the field to validation messages for that property.
 */
using Microsoft.AspNetCore.Components;
using RaldaTor.Shared.DTOs.AuthDTO;

namespace RaldaTor.AuthPages.Components.Auth
{
    public class CUserDetails : ComponentBase
    {
        /// <summary>
        /// Starts as a fresh RegisterDTO, so the bindings below have an object to read and write
        /// even before a parent sets the parameter.
        /// </summary>
        [Parameter]
        public RegisterDTO registerDTO { get; set; } = new RegisterDTO();

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // The outer column uses small side padding on narrow screens and px-sm-10 from the sm
            // breakpoint up.
            __builder.AddAttribute(1, "class", "d-flex px-sm-10 px-5 justify-content-center flex-column mt-8 mb-3 ");
            __builder.OpenElement(2, "div");
            // The bottom border separates the heading from the fields below it.
            __builder.AddAttribute(3, "style", "border-bottom: 1px solid #E4E6EC;");
            __builder.AddAttribute(4, "class", "pb-4");
            __builder.OpenComponent<global::MudBlazor.MudText>(5);
            __builder.AddComponentParameter(6, "Typo", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.Typo>(global::MudBlazor.Typo.subtitle2));
            // The !important declarations force the heading color, size and weight over the
            // Typo.subtitle2 defaults.
            __builder.AddComponentParameter(7, "Style", "color: #202969!important; font-size: 16px!important; font-weight: 500!important");
            __builder.AddComponentParameter(8, "Class", "text-start");
            __builder.AddAttribute(9, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
            {
                __builder2.AddMarkupContent(10, "\n                      User Details\n                    ");
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(11, "\n\n");
            // d-sm-flex places the two fields side by side from the sm breakpoint up and stacks
            // them below it; gap-3 spaces them.
            __builder.OpenElement(12, "div");
            __builder.AddAttribute(13, "class", "d-sm-flex gap-3");
            __builder.OpenElement(14, "div");
            // The left cell pads on the left at sm and up while the right cell pads on the right,
            // so the pair keeps the outer margins symmetric; below sm both cells pad 5 on each
            // side.
            __builder.AddAttribute(15, "class", "pt-4 pl-sm-10 pr-sm-0 pr-5 pl-5 w-100");
            __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(16);
            // For points at the same property that Value and ValueChanged use, so validation
            // messages attach to this field.
            __builder.AddComponentParameter(17, "For", (global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>)(() => registerDTO.UserFirstName));
            __builder.AddComponentParameter(18, "Placeholder", "Juan");
            __builder.AddComponentParameter(19, "Label", "First Name");
            __builder.AddComponentParameter(20, "Required", true);
            __builder.AddComponentParameter(21, "Margin", global::MudBlazor.Margin.Dense);
            __builder.AddComponentParameter(22, "InputType", global::MudBlazor.InputType.Text);
            __builder.AddComponentParameter(23, "Variant", global::MudBlazor.Variant.Outlined);
            // Value and ValueChanged together form the two-way binding; the inferred callback
            // assigns the typed text to registerDTO.UserFirstName, and since it is created with
            // this as receiver the component renders again after each change.
            __builder.AddComponentParameter(24, "Value", registerDTO.UserFirstName);
            __builder.AddComponentParameter(25, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => registerDTO.UserFirstName = __value, registerDTO.UserFirstName)));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(26, "\n    ");
            __builder.OpenElement(27, "div");
            __builder.AddAttribute(28, "class", "pt-4 pr-sm-10 pl-sm-0 pr-5 pl-5 w-100");
            __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(29);
            __builder.AddComponentParameter(30, "Placeholder", "Dela Cruz");
            // The same binding pattern as the first field, pointed at UserLastName; the property
            // must match in For, Value and ValueChanged or validation and the entered text go to
            // different members.
            __builder.AddComponentParameter(31, "For", (global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>)(() => registerDTO.UserLastName));
            __builder.AddComponentParameter(32, "Label", "Last Name");
            __builder.AddComponentParameter(33, "Required", true);
            __builder.AddComponentParameter(34, "Margin", global::MudBlazor.Margin.Dense);
            __builder.AddComponentParameter(35, "InputType", global::MudBlazor.InputType.Text);
            __builder.AddComponentParameter(36, "Variant", global::MudBlazor.Variant.Outlined);
            __builder.AddComponentParameter(37, "Value", registerDTO.UserLastName);
            __builder.AddComponentParameter(38, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => registerDTO.UserLastName = __value, registerDTO.UserLastName)));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(39, "\n\n");
            // Second row: address on the left and city on the right, using the same padding
            // pattern as the first row.
            __builder.OpenElement(40, "div");
            __builder.AddAttribute(41, "class", "d-sm-flex gap-3");
            __builder.OpenElement(42, "div");
            __builder.AddAttribute(43, "class", "pt-4 pl-sm-10 pr-sm-0 pr-5 pl-5 w-100");
            __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(44);
            __builder.AddComponentParameter(45, "Placeholder", "Sample Street\u200E");
            __builder.AddComponentParameter(46, "For", (global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>)(() => registerDTO.UserAddress));
            __builder.AddComponentParameter(47, "Label", "Address");
            // Required marks the field as required for validation; the placeholder is only a hint
            // and never becomes the value, so an untouched field leaves the property as the DTO
            // holds it.
            __builder.AddComponentParameter(48, "Required", true);
            __builder.AddComponentParameter(49, "Margin", global::MudBlazor.Margin.Dense);
            __builder.AddComponentParameter(50, "InputType", global::MudBlazor.InputType.Text);
            __builder.AddComponentParameter(51, "Variant", global::MudBlazor.Variant.Outlined);
            __builder.AddComponentParameter(52, "Value", registerDTO.UserAddress);
            __builder.AddComponentParameter(53, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => registerDTO.UserAddress = __value, registerDTO.UserAddress)));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(54, "\n    ");
            __builder.OpenElement(55, "div");
            __builder.AddAttribute(56, "class", "pt-4 pr-sm-10 pl-sm-0 pr-5 pl-5 w-100");
            __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(57);
            __builder.AddComponentParameter(58, "Placeholder", "Quezon City");
            __builder.AddComponentParameter(59, "For", (global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>)(() => registerDTO.UserCity));
            // The city value is written to UserCity on each change, as with the other fields.
            __builder.AddComponentParameter(60, "Label", "City");
            __builder.AddComponentParameter(61, "Required", true);
            __builder.AddComponentParameter(62, "Margin", global::MudBlazor.Margin.Dense);
            __builder.AddComponentParameter(63, "InputType", global::MudBlazor.InputType.Text);
            __builder.AddComponentParameter(64, "Variant", global::MudBlazor.Variant.Outlined);
            __builder.AddComponentParameter(65, "Value", registerDTO.UserCity);
            __builder.AddComponentParameter(66, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => registerDTO.UserCity = __value, registerDTO.UserCity)));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(67, "\n\n");
            // Third row: region on the left and phone on the right.
            __builder.OpenElement(68, "div");
            __builder.AddAttribute(69, "class", "d-sm-flex gap-3");
            __builder.OpenElement(70, "div");
            __builder.AddAttribute(71, "class", "pt-4 pl-sm-10 pr-sm-0 pr-5 pl-5 w-100");
            __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(72);
            __builder.AddComponentParameter(73, "Placeholder", "Luzon");
            __builder.AddComponentParameter(74, "For", (global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>)(() => registerDTO.UserRegion));
            __builder.AddComponentParameter(75, "Label", "Region");
            // Adornment.Start is set here with no adornment icon or text among the parameters
            // shown.
            __builder.AddComponentParameter(76, "Adornment", global::MudBlazor.Adornment.Start);
            __builder.AddComponentParameter(77, "Required", true);
            __builder.AddComponentParameter(78, "Margin", global::MudBlazor.Margin.Dense);
            __builder.AddComponentParameter(79, "InputType", global::MudBlazor.InputType.Text);
            __builder.AddComponentParameter(80, "Variant", global::MudBlazor.Variant.Outlined);
            __builder.AddComponentParameter(81, "Value", registerDTO.UserRegion);
            __builder.AddComponentParameter(82, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => registerDTO.UserRegion = __value, registerDTO.UserRegion)));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.AddMarkupContent(83, "\n    ");
            __builder.OpenElement(84, "div");
            __builder.AddAttribute(85, "class", "pt-4 pr-sm-10 pl-sm-0 pr-5 pl-5 w-100");
            __builder.OpenComponent<global::MudBlazor.MudTextField<string>>(86);
            // The placeholder shows an international number form, but InputType.Text accepts any
            // characters, and no format check is made in this component.
            __builder.AddComponentParameter(87, "Placeholder", "+63912345678");
            __builder.AddComponentParameter(88, "For", (global::System.Linq.Expressions.Expression<global::System.Func<global::System.String>>)(() => registerDTO.UserPhone));
            __builder.AddComponentParameter(89, "Label", "Phone No.");
            __builder.AddComponentParameter(90, "Required", true);
            __builder.AddComponentParameter(91, "Margin", global::MudBlazor.Margin.Dense);
            __builder.AddComponentParameter(92, "InputType", global::MudBlazor.InputType.Text);
            __builder.AddComponentParameter(93, "Variant", global::MudBlazor.Variant.Outlined);
            __builder.AddComponentParameter(94, "Value", registerDTO.UserPhone);
            // Each Open or Add call carries a fixed sequence number that the renderer uses to
            // match frames between renders; a new field needs its own numbers that don't repeat
            // existing ones.
            __builder.AddComponentParameter(95, "ValueChanged", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => registerDTO.UserPhone = __value, registerDTO.UserPhone)));
            __builder.CloseComponent();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
