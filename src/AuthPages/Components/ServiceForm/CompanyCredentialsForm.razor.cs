/*
 * Renders a header and a single five-line text field that edits the company background text held
 * in DTO.RegisterBizDTO.Background. Unlike the other service forms, it binds straight to its one
 * parameter instead of choosing among three.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

namespace RaldaTor.AuthPages.Components.ServiceForm;

public class CompanyCredentialsForm : ComponentBase
{
    private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

    /// <summary>
    /// The parent must supply this with a non-null RegisterBizDTO, because rendering reads
    /// DTO.RegisterBizDTO.Background directly.
    /// </summary>
    [Parameter] public CreateCompanyProfileDTO DTO { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
        builder.OpenComponent<HeaderInfos>(2);
        builder.AddComponentParameter(3, "title", " COMPANY DETAILS");
        builder.AddComponentParameter(4, "icon", EditIcon);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "class", "pt-4 px-sm-10 px-5");
        builder.OpenComponent<MudTextField<string>>(7);
        builder.AddComponentParameter(8, "Label", "Company Background");
        // Setting Lines above 1 makes MudTextField render a multi-line text area.
        builder.AddComponentParameter(9, "Lines", 5);
        builder.AddComponentParameter(10, "Placeholder", "Our company history...");
        builder.AddComponentParameter(11, "Adornment", Adornment.Start);
        builder.AddComponentParameter(12, "ShrinkLabel", true);
        builder.AddComponentParameter(13, "Margin", Margin.Dense);
        builder.AddComponentParameter(14, "InputType", InputType.Text);
        builder.AddComponentParameter(15, "Variant", Variant.Outlined);
        builder.AddComponentParameter(16, "Value", DTO.RegisterBizDTO.Background);
        // The setter writes back into the parameter's RegisterBizDTO, and because the callback
        // targets this component, the field re-renders with the new value.
        builder.AddComponentParameter(17, "ValueChanged",
            EventCallback.Factory.Create<string>(this, value => DTO.RegisterBizDTO.Background = value));
        builder.CloseComponent();
        builder.CloseElement();
    }
}
