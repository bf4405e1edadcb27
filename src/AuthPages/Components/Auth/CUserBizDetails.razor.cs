/*
 * Renders a "Business Details" heading followed by seven outlined text fields, each bound two-way
 * to one property of DTO.RegisterBizDTO. BuildRenderTree lays out the rows and cells as divs and
 * calls AddTextField once per field, handing it a property expression, the current value and a
 * setter lambda. AddTextField wraps each field in its own render-tree region, so its inner
 * sequence numbers never clash with the outer ones. Typed text is written straight into the shared
 * DTO, so a parent that supplies the DTO sees the edits without any further call.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

namespace RaldaTor.AuthPages.Components.Auth;

public class CUserBizDetails : ComponentBase
{
    /// <summary>
    /// Left and right cells mirror each other: from the sm breakpoint up, the left cell keeps wide
    /// left padding and drops its right padding, and the right cell does the reverse, so a pair
    /// lines up against the outer container edges.
    /// </summary>
    private const string LeftCellClass = "pt-4 pl-sm-10 pr-sm-0 pr-5 pl-5 w-100";
    private const string RightCellClass = "pt-4 pr-sm-10 pl-sm-0 pr-5 pl-5 w-100";
    private const string RowClass = "d-sm-flex gap-3";

    /// <summary>
    /// Rendering reads DTO.RegisterBizDTO members directly, so the DTO supplied here, or its
    /// RegisterBizDTO, must not be null when the component renders.
    /// </summary>
    [Parameter] public CreateCompanyProfileDTO DTO { get; set; } = new CreateCompanyProfileDTO();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex px-sm-10 px-5 justify-content-center flex-column mt-8 mb-3 ");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "style", "border-bottom: 1px solid #E4E6EC;");
        builder.AddAttribute(4, "class", "pb-4");
        builder.OpenComponent<MudText>(5);
        builder.AddComponentParameter(6, "Typo", Typo.subtitle2);
        builder.AddComponentParameter(7, "Style", "color: #202969!important; font-size: 16px!important; font-weight: 500!important");
        builder.AddComponentParameter(8, "Class", "text-start");
        // The fragment gets its own builder, so sequence 10 inside the lambda belongs to that
        // nested tree rather than the outer one.
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content => content.AddContent(10, "Business Details")));
        builder.CloseComponent();
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(11, "div");
        builder.AddAttribute(12, "class", LeftCellClass);
        // The For expression tells MudTextField which property it edits, the value argument
        // supplies what it shows now, and the setter stores each change back into the DTO.
        AddTextField(builder, 13, "ZALRIVO", "Company Name",
            () => DTO.RegisterBizDTO.BusinessName, DTO.RegisterBizDTO.BusinessName,
            value => DTO.RegisterBizDTO.BusinessName = value);
        builder.CloseElement();

        // From the sm breakpoint up, d-sm-flex places the two cells of this row side by side; on
        // smaller screens they stack vertically.
        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", RowClass);
        builder.OpenElement(16, "div");
        builder.AddAttribute(17, "class", LeftCellClass);
        AddTextField(builder, 18, "inquiries@company.example", "Company Email",
            () => DTO.RegisterBizDTO.CompanyEmail, DTO.RegisterBizDTO.CompanyEmail,
            value => DTO.RegisterBizDTO.CompanyEmail = value);
        builder.CloseElement();
        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", RightCellClass);
        AddTextField(builder, 21, "Software and Technology", "Nature of Business",
            () => DTO.RegisterBizDTO.NatureOfBusiness, DTO.RegisterBizDTO.NatureOfBusiness,
            value => DTO.RegisterBizDTO.NatureOfBusiness = value);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", RowClass);
        builder.OpenElement(24, "div");
        builder.AddAttribute(25, "class", LeftCellClass);
        AddTextField(builder, 26, "123 Sample Street", "Address",
            () => DTO.RegisterBizDTO.Address, DTO.RegisterBizDTO.Address,
            value => DTO.RegisterBizDTO.Address = value);
        builder.CloseElement();
        builder.OpenElement(27, "div");
        builder.AddAttribute(28, "class", RightCellClass);
        AddTextField(builder, 29, "Quezon City", "City",
            () => DTO.RegisterBizDTO.City, DTO.RegisterBizDTO.City,
            value => DTO.RegisterBizDTO.City = value);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(30, "div");
        builder.AddAttribute(31, "class", RowClass);
        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", LeftCellClass);
        AddTextField(builder, 34, "Luzon", "Region",
            () => DTO.RegisterBizDTO.Region, DTO.RegisterBizDTO.Region,
            value => DTO.RegisterBizDTO.Region = value, Adornment.Start);
        builder.CloseElement();
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", RightCellClass);
        AddTextField(builder, 37, "+630000000000", "Phone No.",
            () => DTO.RegisterBizDTO.Phone, DTO.RegisterBizDTO.Phone,
            value => DTO.RegisterBizDTO.Phone = value);
        builder.CloseElement();
        builder.CloseElement();

        // The Website field sits alone in its row but uses the right-cell padding.
        builder.OpenElement(38, "div");
        builder.AddAttribute(39, "class", RightCellClass);
        AddTextField(builder, 40, "company.example", "Website",
            () => DTO.RegisterBizDTO.Website, DTO.RegisterBizDTO.Website,
            value => DTO.RegisterBizDTO.Website = value);
        builder.CloseElement();
    }

    private void AddTextField(RenderTreeBuilder builder, int sequence, string placeholder, string label,
        Expression<Func<string>> forExpression, string value, Action<string> setValue,
        Adornment adornment = Adornment.None)
    {
        // The region starts a nested sequence space, so every call can reuse 0 to 10 inside it,
        // while the outer number passed in (13, 18, 21 and so on) must stay a fixed, increasing
        // constant for Blazor's diffing.
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "For", forExpression);
        builder.AddComponentParameter(2, "Placeholder", placeholder);
        builder.AddComponentParameter(3, "Label", label);
        // The parameter is added only when an adornment was requested, so other fields keep the
        // component's default; skipping sequence 4 is allowed because sequence numbers only need
        // to keep their order.
        if (adornment != Adornment.None)
        {
            builder.AddComponentParameter(4, "Adornment", adornment);
        }
        builder.AddComponentParameter(5, "ShrinkLabel", true);
        builder.AddComponentParameter(6, "Margin", Margin.Dense);
        builder.AddComponentParameter(7, "InputType", InputType.Text);
        builder.AddComponentParameter(8, "Variant", Variant.Outlined);
        builder.AddComponentParameter(9, "Value", value);
        // Passing this as the receiver makes Blazor re-render this component after each change, so
        // the Value shown above is read again from the DTO.
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create<string>(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }
}
