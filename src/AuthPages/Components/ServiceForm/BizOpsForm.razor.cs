using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
using RaldaTor.Response;

namespace RaldaTor.AuthPages.Components.ServiceForm;

public partial class BizOpsForm
{
    /// <summary>
    /// Blob storage client used by the three Update methods to upload the selected files and get
    /// back the URLs stored in the lists.
    /// </summary>
    [Inject]
    private IClientBlobStorageService ClientBlobStorageService { get; set; }

    [Parameter]
    public CreateCompanyProfileDTO CompanyProfile { get; set; }
    /// <summary>
    /// Starts as an empty instance and is replaced by the parent's CompanyProfile only when that
    /// parameter is set; BSP and CoreDTO below follow the same pattern.
    /// </summary>
    private CreateCompanyProfileDTO CProfile { get; set; } = new();

    [Parameter]
    public CreateBizPlanDTO BizPlan { get; set; }
    private CreateBizPlanDTO BSP { get; set; } = new();

    [Parameter]
    public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }
    private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new();

    /// <summary>
    /// The record every handler edits. It is reassigned on each parameter pass, and stays as a
    /// fresh empty instance when none of the three parameters is supplied.
    /// </summary>
    public RegisterBizDTO DTO { get; set; } = new();

    [Parameter]
    public EventCallback<ImageUpdateDTO<CreateCompanyAwardsDTO>> OnBizPermitImageUpdated { get; set; }

    /// <summary>
    /// Files chosen by the user. The Handle methods store them and the Update methods read them.
    /// Each stays set until the matching Handle method is called again.
    /// </summary>
    private IBrowserFile PermitLocalFileData;
    private IBrowserFile MenuLocalFileData;
    private IBrowserFile ChartLocalFileData;

    /// <summary>
    /// Set to true only when the matching list already existed before defaults were filled in.
    /// Nothing here sets these back to false, so once true they stay true across later parameter
    /// passes.
    /// </summary>
    public bool havePermit { get; set; }
    public bool haveMenu { get; set; }
    public bool haveOrgChart { get; set; }

    /// <summary>
    /// Blazor calls this each time the parent supplies parameters, so the choice of source object
    /// and the list defaults run again on every re-render of the parent.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (CompanyProfile != null)
        {
            CProfile = CompanyProfile;
            // Assigning the same instance means edits made here land in the parent's object.
            // CompanyProfile takes precedence over BizPlan, and BizPlan over ZALRIVOCore.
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

        // Must come first, because the checks and defaults below dereference BizOperationDTO.
        DTO.BizOperationDTO ??= new CreateBizOperationDTO();

        // These checks must run before the ??= lines below. After those lines the lists are never
        // null, so every flag would read true.
        if (DTO.BizOperationDTO.BizPermit != null)
        {
            havePermit = true;
        }
        if (DTO.BizOperationDTO.ProductMenu != null)
        {
            haveMenu = true;
        }
        if (DTO.BizOperationDTO.OrganizationalChart != null)
        {
            haveOrgChart = true;
        }

        // Empty lists let the Add methods call Add without a null check. They also mean the null
        // guards in the Update methods pass whenever parameters have been set.
        DTO.BizOperationDTO.BizPermit ??= new List<string>();
        DTO.BizOperationDTO.ProductMenu ??= new List<string>();
        DTO.BizOperationDTO.OrganizationalChart ??= new List<string>();
    }

    public async Task UpdateBizPermitImage()
    {
        if (DTO.BizOperationDTO.BizPermit != null)
        {
            // Makes one upload per existing entry, each using the same selected file. For example,
            // three entries with one file picked give three URLs of that file. If no file is
            // picked, the entries are kept as they are.
            List<string> imgList = new();
            foreach (var item in DTO.BizOperationDTO.BizPermit)
            {
                if (PermitLocalFileData != null)
                {
                    var imageUrl = await ClientBlobStorageService.UploadPermitImage(PermitLocalFileData);
                    imgList.Add(imageUrl);
                }
                else
                {
                    imgList.Add(item);
                }
            }
            if (imgList != null)
            {
                DTO.BizOperationDTO.BizPermit = imgList;
            }
        }
    }

    /// <summary>
    /// Works like UpdateBizPermitImage but uses MenuLocalFileData and the product menu upload call.
    /// </summary>
    public async Task UpdateProductMenuImage()
    {
        if (DTO.BizOperationDTO.ProductMenu != null)
        {
            List<string> imgList = new();
            foreach (var item in DTO.BizOperationDTO.ProductMenu)
            {
                if (MenuLocalFileData != null)
                {
                    var imageUrl = await ClientBlobStorageService.UploadProductMenuImage(MenuLocalFileData);
                    imgList.Add(imageUrl);
                }
                else
                {
                    imgList.Add(item);
                }
            }
            if (imgList != null)
            {
                DTO.BizOperationDTO.ProductMenu = imgList;
            }
        }
    }

    /// <summary>
    /// Works like UpdateBizPermitImage but uses ChartLocalFileData and the org chart upload call.
    /// </summary>
    public async Task UpdateOrgChartImage()
    {
        if (DTO.BizOperationDTO.OrganizationalChart != null)
        {
            List<string> imgList = new();
            foreach (var item in DTO.BizOperationDTO.OrganizationalChart)
            {
                if (ChartLocalFileData != null)
                {
                    var imageUrl = await ClientBlobStorageService.UploadOrgChartImage(ChartLocalFileData);
                    imgList.Add(imageUrl);
                }
                else
                {
                    imgList.Add(item);
                }
            }
            if (imgList != null)
            {
                DTO.BizOperationDTO.OrganizationalChart = imgList;
            }
        }
    }

    private async Task SetPermitImage(string imageUrl, string item)
    {
        item = imageUrl;
    }

    private async Task SetProductMenuImage(string imageUrl, string item)
    {
        item = imageUrl;
    }

    private async Task SetOrgChartImage(string imageUrl, string item)
    {
        item = imageUrl;
    }

    /// <summary>
    /// Only records the file. Nothing is uploaded until UpdateBizPermitImage runs, so a later pick
    /// before that call replaces this one.
    /// </summary>
    public void HandleBizPermitDataChanged(IBrowserFile fileData)
    {
        PermitLocalFileData = fileData;
    }

    public void HandleProductMenuDataChanged(IBrowserFile fileData)
    {
        MenuLocalFileData = fileData;

    }

    public void HandleOrgChartDataChanged(IBrowserFile fileData)
    {
        ChartLocalFileData = fileData;
    }

    /// <summary>
    /// Appends an empty placeholder entry. If a permit file is selected when UpdateBizPermitImage
    /// runs, the entry is replaced by an upload URL. Otherwise the empty string is kept in the
    /// list.
    /// </summary>
    private void AddNewPermit()
    {
        DTO.BizOperationDTO.BizPermit.Add(string.Empty);
    }

    /// <summary>
    /// Adds an empty menu placeholder that UpdateProductMenuImage fills or keeps, in the same way
    /// as the permit list.
    /// </summary>
    private void AddProductMenu()
    {
        DTO.BizOperationDTO.ProductMenu.Add(string.Empty);
    }

    /// <summary>
    /// Adds an empty chart placeholder that UpdateOrgChartImage fills or keeps, in the same way as
    /// the permit list.
    /// </summary>
    private void AddOrgChart()
    {
        DTO.BizOperationDTO.OrganizationalChart.Add(string.Empty);
    }
}
