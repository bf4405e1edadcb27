/*
 * Renders the company details part of a business registration: a company image upload button, then
 * text fields for owner, business name, nature of business, address, city, region, phone, email
 * and website, each bound to a property of DTO. OnParametersSetAsync takes DTO from the first of
 * the three parameters that is set, so edits land in that parameter's RegisterBizDTO. A picked
 * image is only remembered in FileData. UpdateBizImage must be called afterwards to upload it and
 * replace CompanyImage with the returned URL.
 */
using System.Linq.Expressions;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Response;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

namespace RaldaTor.AuthPages.Components.ServiceForm;

public class BusinessDetailsForm : ComponentBase
{
    private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

    [Inject]
    private ILocalStorageService LocalStorageService { get; set; } = default!;

    [Inject]
    private IClientBusinessServices BusinessServices { get; set; } = default!;
    [Inject]
    private IClientBlobStorageService ClientBlobStorageService { get; set; } = null!;

    private CreateCompanyProfileDTO CProfile { get; set; } = new();
    private CreateBizPlanDTO BSP { get; set; } = new();
    private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();

    [Parameter] public CreateCompanyProfileDTO CompanyProfile { get; set; }
    [Parameter] public CreateBizPlanDTO BizPlan { get; set; }
    [Parameter] public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }

    /// <summary>
    /// Starts as an empty RegisterBizDTO and stays that way when none of the three parameters is
    /// supplied.
    /// </summary>
    public RegisterBizDTO DTO { get; set; } = new();

    /// <summary>
    /// Holds the image that has been chosen but not yet uploaded; while it is null, UpdateBizImage
    /// has nothing to send. It is also handed back to the upload button as its FileData.
    /// </summary>
    public IBrowserFile FileData { get; set; }

    #region Rendering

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
        builder.AddAttribute(6, "class", "pt-4");
        builder.OpenComponent<SingleUploadButton>(7);
        // ObjectImg and ExistingImageUrl both read CompanyImage, so once UpdateBizImage or
        // SetImageUrl changes it, the next render shows the new image.
        builder.AddComponentParameter(8, "ObjectImg", DTO.CompanyImage);
        builder.AddComponentParameter(9, "Title", "company");
        builder.AddComponentParameter(10, "ExistingImageUrl", DTO.CompanyImage);
        builder.AddComponentParameter(11, "OnFileDataChanged", EventCallback.Factory.Create<IBrowserFile>(this, HandleFileDataChanged));
        builder.AddComponentParameter(12, "FileData", FileData);
        builder.AddComponentParameter(13, "SetImageUrl", new Func<string, Task>(SetImageUrl));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(14, "div");
        builder.AddAttribute(15, "class", "pt-4");
        // The two booleans are startAdornment and required. Owner, business name and nature of
        // business get both. Region and email get only the adornment. Address, city, phone and
        // website get neither.
        AddTextField(builder, 16, () => DTO.BizOwner, "Business Owner", "John Doe", true, true,
            DTO.BizOwner, value => DTO.BizOwner = value);
        builder.CloseElement();

        builder.OpenElement(17, "div");
        builder.AddAttribute(18, "class", "pt-4");
        AddTextField(builder, 19, () => DTO.BusinessName, "Business Name", "Example Corp", true, true,
            DTO.BusinessName, value => DTO.BusinessName = value);
        builder.CloseElement();

        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "pt-4");
        AddTextField(builder, 22, () => DTO.NatureOfBusiness, "Nature of Business", "IT Technology", true, true,
            DTO.NatureOfBusiness, value => DTO.NatureOfBusiness = value);
        builder.CloseElement();

        // The d-sm-flex wrapper puts Address and City in one row on small screens and wider, and
        // stacks them below that breakpoint.
        builder.OpenElement(23, "div");
        builder.AddAttribute(24, "class", "d-sm-flex gap-3");
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "pt-4 w-100");
        AddTextField(builder, 27, () => DTO.Address, "Address", "Sample Street\u200E", false, false,
            DTO.Address, value => DTO.Address = value);
        builder.CloseElement();
        builder.OpenElement(28, "div");
        builder.AddAttribute(29, "class", "pt-4 w-100");
        AddTextField(builder, 30, () => DTO.City, "City", "Example City", false, false,
            DTO.City, value => DTO.City = value);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(31, "div");
        builder.AddAttribute(32, "class", "d-sm-flex gap-3");
        builder.OpenElement(33, "div");
        builder.AddAttribute(34, "class", "pt-4 w-100");
        AddTextField(builder, 35, () => DTO.Region, "Region", "Luzon", true, false,
            DTO.Region, value => DTO.Region = value);
        builder.CloseElement();
        builder.OpenElement(36, "div");
        builder.AddAttribute(37, "class", "pt-4 w-100");
        AddTextField(builder, 38, () => DTO.Phone, "Phone No.", "+63900000000", false, false,
            DTO.Phone, value => DTO.Phone = value);
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(39, "div");
        builder.AddAttribute(40, "class", "pt-4");
        AddTextField(builder, 41, () => DTO.CompanyEmail, "Company Email", "inquiries@company.example", true, false,
            DTO.CompanyEmail, value => DTO.CompanyEmail = value);
        builder.CloseElement();

        builder.OpenElement(42, "div");
        builder.AddAttribute(43, "class", "pt-4");
        AddTextField(builder, 44, () => DTO.Website, "Website", "https://company.example/", false, false,
            DTO.Website, value => DTO.Website = value);
        builder.CloseElement();
    }

    /// <summary>
    /// Adornment and Required are added only when their flags are true. Their fixed sequence
    /// numbers 4 and 9 are skipped otherwise, which Blazor accepts because sequence numbers only
    /// need to increase. The region restarts numbering at 0 on each call. Example: the Address call
    /// passes false, false, so the text field receives sequences 1 to 3, 5 to 8, and 10 to 11.
    /// </summary>
    private void AddTextField(RenderTreeBuilder builder, int sequence, Expression<Func<string>> field, string label, string placeholder, bool startAdornment, bool required, string value, Action<string> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "For", field);
        builder.AddComponentParameter(2, "Label", label);
        builder.AddComponentParameter(3, "Placeholder", placeholder);
        if (startAdornment)
        {
            builder.AddComponentParameter(4, "Adornment", Adornment.Start);
        }
        builder.AddComponentParameter(5, "ShrinkLabel", true);
        builder.AddComponentParameter(6, "Margin", Margin.Dense);
        builder.AddComponentParameter(7, "InputType", InputType.Text);
        builder.AddComponentParameter(8, "Variant", Variant.Outlined);
        if (required)
        {
            builder.AddComponentParameter(9, "Required", true);
        }
        builder.AddComponentParameter(10, "Value", value);
        builder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    #endregion

    #region Lifecycle & Initialization

    /// <summary>
    /// CompanyProfile takes precedence over BizPlan, which takes precedence over ZALRIVOCore. If
    /// none is set, DTO keeps its current object.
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
    }

    #endregion

    #region Save Logic
    /// <summary>
    /// Uploads the stored file through the blob storage service and writes the URL into
    /// CompanyImage. A null FileData skips the call, a null or empty URL keeps the current image,
    /// and FileData stays set after the upload.
    /// </summary>
    public async Task UpdateBizImage()
    {
        if (FileData != null)
        {
            string newImageUrl = await ClientBlobStorageService.UploadCompanyImage(FileData);
            if (!string.IsNullOrEmpty(newImageUrl))
            {
                DTO.CompanyImage = newImageUrl;
            }
        }
    }

    /// <summary>
    /// Lets the upload button set CompanyImage directly, without uploading through UpdateBizImage.
    /// </summary>
    private async Task SetImageUrl(string imageUrl)
    {
        DTO.CompanyImage = imageUrl;
    }

    /// <summary>
    /// Only remembers the file; nothing is uploaded until UpdateBizImage runs.
    /// </summary>
    public async Task HandleFileDataChanged(IBrowserFile fileData)
    {
        FileData = fileData;
    }
    #endregion
}
