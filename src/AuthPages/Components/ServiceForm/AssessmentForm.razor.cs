/*
 * Code-behind for a form component that edits the registration data of a business. Whichever
 * parent DTO the host passes in supplies the RegisterBizDTO object that the form binds to through
 * DTO.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using RaldaTor.Response;
using RaldaTor.Services.ClientBusinessService;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;

namespace RaldaTor.AuthPages.Components.ServiceForm
{
    public partial class AssessmentForm
    {
        [Inject]
        private ILocalStorageService LocalStorageService { get; set; }

        [Inject]
        private IClientBusinessServices BusinessServices { get; set; }

        [Inject]
        private IClientBlobStorageService ClientBlobStorageService { get; set; }

        [Parameter]
        public CreateCompanyProfileDTO CompanyProfile { get; set; }

        private CreateCompanyProfileDTO CProfile { get; set; } = new CreateCompanyProfileDTO();

        [Parameter]
        public CreateBizPlanDTO BizPlan { get; set; }
        private CreateBizPlanDTO BSP { get; set; } = new CreateBizPlanDTO();

        [Parameter]
        public CreateZALRIVOCoreDTO ZALRIVOCore { get; set; }
        private CreateZALRIVOCoreDTO CoreDTO { get; set; } = new CreateZALRIVOCoreDTO();

        public RegisterBizDTO DTO { get; set; } = new RegisterBizDTO();

        /// <summary>
        /// Checks the parameters in a fixed order: CompanyProfile first, then BizPlan, then
        /// ZALRIVOCore. For example, if both CompanyProfile and BizPlan are set, only
        /// CompanyProfile is used. If all three are null, DTO keeps its current value, which on
        /// first render is the empty instance created above.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (CompanyProfile != null)
            {
                CProfile = CompanyProfile;
                // DTO is read from the selected parent's registration property. If that property
                // is null, DTO becomes null and the bound markup has nothing to read.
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
    }
}
