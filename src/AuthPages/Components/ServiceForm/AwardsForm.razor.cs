/*
 * Code-behind for the awards section of a business form. It chooses which RegisterBizDTO to edit
 * using the same parameter order as the assessment form. When an award's file changes, it pairs
 * the file with that award and raises OnAwardImageUpdated, so the parent decides when to upload.
 * The parent then passes the collected pairs to UpdateAwardImage, which uploads each file and
 * writes the returned URL into the award.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using RaldaTor.Response;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.BizDTO;
using MudBlazor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

namespace RaldaTor.AuthPages.Components.ServiceForm
{
    public partial class AwardsForm
    {
        [Parameter]
        public CreateCompanyProfileDTO CompanyProfile { get; set; }

        [Parameter]
        public CreateBizPlanDTO BizPlan { get; set; }
        [Parameter]
        public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }

        [Parameter]
        public EventCallback<ImageUpdateDTO<CreateCompanyAwardsDTO>> OnAwardImageUpdated { get; set; } 

        public RegisterBizDTO DTO { get; set; } = new RegisterBizDTO();
        private CreateCompanyProfileDTO CProfile { get; set; } = new CreateCompanyProfileDTO();
        private CreateBizPlanDTO BSP { get; set; } = new CreateBizPlanDTO();
        private CreateZALRIVOCoreDTO coreDTO { get; set; } = new CreateZALRIVOCoreDTO();


        [Inject]
        private IClientBlobStorageService ClientBlobStorageService { get; set; }



        /// <summary>
        /// CompanyProfile wins over BizPlan, and BizPlan wins over ZALRIVOCore. If none is set, DTO
        /// is left unchanged.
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
                coreDTO = ZALRIVOCore;
                DTO = coreDTO.RegisterBiz;
            }
        }

        /// <summary>
        /// A null list does nothing. Uploads run one after another, and each is awaited before the
        /// next starts.
        /// </summary>
        public async Task UpdateAwardImage(List<ImageUpdateDTO<CreateCompanyAwardsDTO>> awardItem)
        {
            if (awardItem != null)
            {
                foreach (var award in awardItem)
                {
                var newUrl = await  ClientBlobStorageService.UploadAwardImage(award.FileData);

                        // If the upload returns a null or empty URL, the award keeps whatever
                        // AwardPhoto it already had.
                        if(!string.IsNullOrEmpty(newUrl))
                {
                    award.Data.AwardPhoto = newUrl;
                }
            }
        }
        }
        /// <summary>
        /// Sets the photo URL directly, with no upload step.
        /// </summary>
        private async Task SetImageUrl(string imageUrl, CreateCompanyAwardsDTO awardItem)
        {
            awardItem.AwardPhoto = imageUrl;
        }

        /// <summary>
        /// Holds the file most recently passed to HandleFileDataChanged.
        /// </summary>
        private Microsoft.AspNetCore.Components.Forms.IBrowserFile LocalFileData;

        /// <summary>
        /// Nothing is uploaded here. The award and its file only travel to the parent through the
        /// callback.
        /// </summary>
        public async Task HandleFileDataChanged(IBrowserFile fileData, CreateCompanyAwardsDTO awardItem)
        {
            LocalFileData = fileData; 
            var description = new ImageUpdateDTO<CreateCompanyAwardsDTO>()
            {
                Data = awardItem,
                FileData = fileData
            };

            await OnAwardImageUpdated.InvokeAsync(description);
        }

        /// <summary>
        /// Appends a blank award so the form shows a new empty entry. This requires DTO and its
        /// CompanyAwards list to be non-null.
        /// </summary>
        private void AddNewField()
        {
            DTO.CompanyAwards.Add(new CreateCompanyAwardsDTO());
        }



    }







}
