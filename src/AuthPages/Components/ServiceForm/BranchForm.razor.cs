/*
 * Renders an editable list of company branches: one row per entry in DTO.Branches, each with a
 * photo upload button, name and address fields and a divider, then a button that appends an empty
 * branch. OnParametersSetAsync takes DTO from the first of the three parameters that is set, so
 * every field edit and photo change writes into that parameter's RegisterBizDTO. Picking a photo
 * does not upload it. HandleFileDataChanged reports the file and its branch through
 * OnBranchImageUpdated. UpdateBranchImage later uploads a list of such requests and writes each
 * returned URL into its branch.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Response;

namespace RaldaTor.AuthPages.Components.ServiceForm;

public class BranchForm : ComponentBase
{
    /// <summary>
    /// SVG path markup passed as icon strings to HeaderInfos and to the Add Branch MudButton.
    /// </summary>
    private const string EditIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 17.25V21h3.75L17.81 9.94l-3.75-3.75L3 17.25zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";
    private const string AddIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";

    [Inject]
    private IClientBlobStorageService ClientBlobStorageService { get; set; } = null!;

    private CreateCompanyProfileDTO CProfile { get; set; } = new();
    private CreateBizPlanDTO BSP { get; set; } = new();
    private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();

    [Parameter] public CreateCompanyProfileDTO CompanyProfile { get; set; }
    [Parameter] public CreateBizPlanDTO BizPlan { get; set; }
    [Parameter] public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }
    [Parameter] public EventCallback<ImageUpdateDTO<CreateCompanyBranchDTO>> OnBranchImageUpdated { get; set; }
    /// <summary>
    /// Starts as an empty RegisterBizDTO and stays that way when none of the three parameters is
    /// supplied, so the form still renders, with no rows.
    /// </summary>
    public RegisterBizDTO DTO { get; set; } = new();


    /// <summary>
    /// Holds the last file picked in any row. It is passed as FileData to every row's upload button
    /// rather than kept per branch.
    /// </summary>
    private IBrowserFile LocalFileData;

    #region Rendering

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "px-sm-3 mt-n4");
        builder.OpenComponent<HeaderInfos>(2);
        builder.AddComponentParameter(3, "title", " COMPANY BRANCHES");
        builder.AddComponentParameter(4, "icon", EditIcon);
        builder.CloseComponent();
        builder.CloseElement();

        // When Branches is null no rows render, but the Add Branch button still renders and
        // AddNewField then creates the list.
        if (DTO.Branches != null)
        {
            // Each pass reuses sequence numbers 5 to 24. Blazor allows repeated sequences inside a
            // loop, and with no key set it matches rows by position.
            foreach (var item in DTO.Branches)
            {
                builder.OpenElement(5, "div");

                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "pt-4");
                builder.OpenComponent<SingleUploadButton>(8);
                builder.AddComponentParameter(9, "ObjectImg", item.BranchPhoto);
                builder.AddComponentParameter(10, "ExistingImageUrl", item.BranchPhoto);
                builder.AddComponentParameter(11, "Title", "Branch");
                // The lambda captures item, so the handler knows which branch the file belongs to.
                // Because the callback targets this component, the form re-renders after the
                // handler runs.
                builder.AddComponentParameter(12, "OnFileDataChanged",
                    EventCallback.Factory.Create<IBrowserFile>(this, fileData => HandleFileDataChanged(fileData, item)));
                builder.AddComponentParameter(13, "FileData", LocalFileData);
                // Lets the upload button write a URL straight into this branch's BranchPhoto
                // without going through UpdateBranchImage.
                builder.AddComponentParameter(14, "SetImageUrl", new Func<string, Task>(url => SetImageUrl(url, item)));
                builder.CloseComponent();
                builder.CloseElement();

                builder.OpenElement(15, "div");
                builder.AddAttribute(16, "class", "pt-4");
                // The getter expression feeds MudTextField's For, while the value and setter
                // lambda give two-way binding on this item's property.
                AddTextField(builder, 17, () => item.BranchName, "Branch Name", "Example City Branch",
                    item.BranchName, value => item.BranchName = value);
                builder.CloseElement();

                builder.OpenElement(18, "div");
                builder.AddAttribute(19, "class", "pt-4");
                AddTextField(builder, 20, () => item.BranchAddress, "Branch Address", "12 Sample St. Example City 1000",
                    item.BranchAddress, value => item.BranchAddress = value);
                builder.CloseElement();

                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "pt-4");
                builder.OpenComponent<MudDivider>(23);
                builder.AddComponentParameter(24, "Class", "my-5");
                builder.CloseComponent();
                builder.CloseElement();

                builder.CloseElement();
            }
        }

        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "pt-4");
        builder.OpenComponent<MudButton>(27);
        // Because the callback targets this component, the form re-renders after AddNewField and
        // the new empty row appears.
        builder.AddComponentParameter(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNewField));
        builder.AddComponentParameter(29, "StartIcon", AddIcon);
        builder.AddComponentParameter(30, "Variant", Variant.Outlined);
        builder.AddComponentParameter(31, "Color", Color.Default);
        builder.AddComponentParameter(32, "Style", $"border: 1px solid {Colors.Gray.Darken1}; color: {Colors.Gray.Darken1};");
        builder.AddComponentParameter(33, "Class", "py-3 px-4 rounded-lg");
        builder.AddComponentParameter(34, "FullWidth", true);
        builder.AddAttribute(35, "ChildContent", (RenderFragment)(content => content.AddContent(0, "Add Branch")));
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Wraps one MudTextField in a region. The region takes the caller's sequence number and
    /// restarts the inner numbering at 0, so the helper can be called several times per row without
    /// its sequence numbers colliding. Every field built here is marked Required.
    /// </summary>
    private void AddTextField(RenderTreeBuilder builder, int sequence, Expression<Func<string>> field, string label, string placeholder, string value, Action<string> setValue)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<MudTextField<string>>(0);
        builder.AddComponentParameter(1, "For", field);
        builder.AddComponentParameter(2, "Label", label);
        builder.AddComponentParameter(3, "Placeholder", placeholder);
        builder.AddComponentParameter(4, "ShrinkLabel", true);
        builder.AddComponentParameter(5, "Margin", Margin.Dense);
        builder.AddComponentParameter(6, "InputType", InputType.Text);
        builder.AddComponentParameter(7, "Variant", Variant.Outlined);
        builder.AddComponentParameter(8, "Required", true);
        builder.AddComponentParameter(9, "Value", value);
        builder.AddComponentParameter(10, "ValueChanged", EventCallback.Factory.Create(this, setValue));
        builder.CloseComponent();
        builder.CloseRegion();
    }

    #endregion

    #region Lifecycle & Initialization

    /// <summary>
    /// CompanyProfile wins over BizPlan, which wins over ZALRIVOCore. If several are set, only the
    /// first is used; if none is set, DTO keeps its current object.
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
    /// Uploads each request's file in turn, awaiting one before starting the next, and writes the
    /// returned URL into that request's branch. A null list does nothing, and a null or empty URL
    /// leaves the existing BranchPhoto in place. Example: with two requests where the first upload
    /// returns an empty string and the second returns a URL, only the second branch's photo
    /// changes.
    /// </summary>
    public async Task UpdateBranchImage(List<ImageUpdateDTO<CreateCompanyBranchDTO>> branchItem)
    {
        if (branchItem != null)
        {
            foreach (var branch in branchItem)
            {
                string newImageUrl = await ClientBlobStorageService.UploadBranchImage(branch.FileData);
                if (!string.IsNullOrEmpty(newImageUrl))
                {
                    branch.Data.BranchPhoto = newImageUrl;
                }
            }
        }

    }

    private async Task SetImageUrl(string imageUrl, CreateCompanyBranchDTO branchItem)
    {
        branchItem.BranchPhoto = imageUrl;
    }

    /// <summary>
    /// Stores the file for the rows' FileData parameter and pairs the branch object with the file
    /// in an ImageUpdateDTO for the parent. The upload happens only when UpdateBranchImage is
    /// called with such requests.
    /// </summary>
    public async Task HandleFileDataChanged(IBrowserFile fileData, CreateCompanyBranchDTO branchItem)
    {
        LocalFileData = fileData;
        var updateRequest = new ImageUpdateDTO<CreateCompanyBranchDTO> { Data = branchItem, FileData = fileData };
        await OnBranchImageUpdated.InvokeAsync(updateRequest);
    }
    #endregion

    /// <summary>
    /// Creates the list on first use, so a DTO that arrived with null Branches can still gain rows.
    /// </summary>
    private void AddNewField()
    {
        DTO.Branches ??= new();
        DTO.Branches.Add(new CreateCompanyBranchDTO()); // Add a new BusinessBranch
    }

}
