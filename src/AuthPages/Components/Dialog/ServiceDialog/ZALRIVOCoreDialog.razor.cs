/*
 * Builds a request from a stored business record, uploads images held by child forms, submits the
 * request to the core service, and then opens a follow-up dialog that depends on the result.
 * OnInitializedAsync reads "BizId" from local storage, loads that business, copies it into a
 * RegisterBizDTO and stores it in CoreDetails. While the user edits, the child forms report images
 * through the Handle callbacks, which add them to lists. CreateZALRIVOCore hands those lists back
 * to the forms for upload before it submits. currPage holds the current step: NextPage and
 * PrevPage move it by one, and SetPage sets it directly.
 */
namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog
{
    using Blazored.LocalStorage;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using MudBlazor;
    using RaldaTor.AuthPages.Components.ServiceForm;
    using RaldaTor.Response;
    using RaldaTor.Services.ClientBusinessService;
    using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOCoreServices;
    using RaldaTor.Shared.DTOs.BizDTO;
    using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOCoreDTO;
    using System.Net;
    using System.Net.Http;
    using static System.Net.WebRequestMethods;

    public partial class ZALRIVOCoreDialog
    {
        /// <summary>
        /// Set at the start of CreateZALRIVOCore and cleared at its end, so it stays true while
        /// images upload and the request is sent.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// Holds the last value passed to CheckDataPrivacy.
        /// </summary>
        private bool isChecked;

        /// <summary>
        /// Stays 0 until a submission finishes, then becomes 1 when the service returned 1 and 2
        /// for any other result.
        /// </summary>
        private int isResult;

        [CascadingParameter]
        MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();

        [Parameter]
        public string ServiceTitle { get; set; } = string.Empty;

        private CreateZALRIVOCoreDTO CoreDetails { get; set; } = new CreateZALRIVOCoreDTO();

        [Inject]
        private IClientBusinessServices BusinessServices { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageService { get; set; }

        [Parameter]
        public int ServiceId { get; set; }

        [Parameter]
        public int BusinessId { get; set; }

        [Inject]
        private IDialogService dialog { get; set; }

        [Inject]
        private NavigationManager navigationManager { get; set; }

        [Inject]
        private IClientZALRIVOCoreService coreService { get; set; }

        public int currPage = 1;

        private int progress { get; set; } = 0;

        /// <summary>
        /// Each form reference is called during submission to upload the images it holds.
        /// </summary>
        public BusinessDetailsForm BusinessDetailsFormRef { get; set; } = new BusinessDetailsForm();

        public ProductsOrServicesForm ProductOrServiceRef { get; set; } = new ProductsOrServicesForm();

        public MembersForm MembersFormRef { get; set; } = new MembersForm();

        public AwardsForm AwardsFormRef { get; set; } = new AwardsForm();

        public BranchForm BranchFormRef { get; set; } = new BranchForm();

        public BizOpsForm BizOpsFormRef { get; set; } = new BizOpsForm();
        /// <summary>
        /// These lists collect image updates reported by the child forms. Each update adds a new
        /// entry, so an item updated twice appears twice.
        /// </summary>
        public List<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>> ProductItem { get; set; } =
            new List<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>>();

        public List<ImageUpdateDTO<CreateTeamMemberDTO>> MemberItem { get; set; } =
            new List<ImageUpdateDTO<CreateTeamMemberDTO>>();

        public List<ImageUpdateDTO<CreateCompanyAwardsDTO>> AwardItem { get; set; } =
    new List<ImageUpdateDTO<CreateCompanyAwardsDTO>>();

        public List<ImageUpdateDTO<CreateCompanyBranchDTO>> BranchItem { get; set; } =
            new List<ImageUpdateDTO<CreateCompanyBranchDTO>>();

        /// <summary>
        /// Adds the update to ProductItem, which ProductOrServiceRef uploads at submission.
        /// </summary>
        public void HandleProductImageUpdated(ImageUpdateDTO<CreateCompanyProductOrServiceDTO> req)
        {
            ProductItem.Add(req);

        }

        public void HandleMemberImageUpdated(ImageUpdateDTO<CreateTeamMemberDTO> req)
        {
            MemberItem.Add(req);
        }
        public void HandleAwardUpdated(ImageUpdateDTO<CreateCompanyAwardsDTO> req)
        {
            AwardItem.Add(req);
        }
        public void HandleBranchUpdated(ImageUpdateDTO<CreateCompanyBranchDTO> req)
        {
            BranchItem.Add(req);
        }

        /// <summary>
        /// Finds the business ID in local storage and loads that business into
        /// CoreDetails.RegisterBiz.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            int BizId = 0;
            var result = await LocalStorageService.GetItemAsync<string>("BizId");
            // When the key is missing, BizId stays 0 and the lookup runs with 0. A stored value
            // that is not numeric makes int.Parse throw.
            if(result != null)
            {
                BizId = int.Parse(result);
            }

            var request = await BusinessServices.GetBizForBinding(BizId);

            // Scalar fields are copied as they are. A null collection or section becomes an empty
            // list or a new object, so these members of RegisterBiz are never null. Sections that
            // are present go through the matching BusinessServices converter.
            RegisterBizDTO? biz = new RegisterBizDTO
            {
                BizOwner = request.BizOwner,
                BusinessName = request.BusinessName,
                NatureOfBusiness = request.NatureOfBusiness,
                CompanyEmail = request.CompanyEmail,
                CompanyImage = request.CompanyImage,
                Address = request.Address,
                City = request.City,
                Region = request.Region,
                Phone = request.Phone,
                Website = request.Website,
                OtherContactInfo = request.OtherContactInfo,
                Facebook = request.Facebook,
                Instagram = request.Instagram,
                Tiktok = request.Tiktok,
                TargetMarket = request.TargetMarket,
                Scope = request.Scope,
                MarketSize = request.MarketSize,
                Strengths = request.Strengths,
                Weaknesses = request.Weaknesses,
                Opportunities = request.Opportunities,
                Threats = request.Threats,
                YearsOfOperation = request.YearsOfOperation,
                NumberofEmployee = request.NumberofEmployee,
                Competitors = request.Competitors,
                FinancialManagement = request.FinancialManagement,
                CRM = request.CRM,
                POS = request.POS,
                Background = request.Background,
                Mission = request.Mission,
                Vision = request.Vision,
                USP = request.USP,
                CSR = request.CSR,
                Objectives = request.Objectives,
                LongTermGoal = request.LongTermGoal,
                TeamMember = request.TeamMember == null ? new List<CreateTeamMemberDTO>() : BusinessServices.ConvertCreateMember(request.TeamMember),
                CompanyAwards = request.Awards == null ? new List<CreateCompanyAwardsDTO>() : BusinessServices.ConvertCreateAward(request.Awards),
                CompanyProductOrServices = request.ProductOrService == null ? new List<CreateCompanyProductOrServiceDTO>() : BusinessServices.ConvertCreateProduct(request.ProductOrService),
                Branches = request.Branches == null ? new List<CreateCompanyBranchDTO>() : BusinessServices.ConvertGetBranchToCreate(request.Branches),
                BizFranchise = request.BizFranchise == null ? new CreateFranchiseDevelopmentDTO() : BusinessServices.ConvertGetFranchiseToCreate(request.BizFranchise),
                BizFinancial = request.BizFinancial == null ? new CreateFinancialDTO() : BusinessServices.ConvertGetFinancialsToCreate(request.BizFinancial),
                BizOperationDTO = request.BizOperationDTO == null ? new CreateBizOperationDTO() : BusinessServices.ConvertGetBizOptToCreate(request.BizOperationDTO),
            };

            // The ID read from storage is kept with the request, including 0 when no ID was
            // stored.
            CoreDetails.BizId = BizId;
            CoreDetails.RegisterBiz = biz;
        }

        /// <summary>
        /// All image uploads finish one after another before the request is sent, so the submission
        /// goes out only after every form has uploaded. ServiceId is copied from the dialog's
        /// parameter just before the call.
        /// </summary>
        private async Task CreateZALRIVOCore(CreateZALRIVOCoreDTO request)
        {
            isLoading = true;
            await BusinessDetailsFormRef.UpdateBizImage();
            await ProductOrServiceRef.UpdateProductImage(ProductItem);
            await MembersFormRef.UpdateMemberImage(MemberItem);
            await AwardsFormRef.UpdateAwardImage(AwardItem);
            await BranchFormRef.UpdateBranchImage(BranchItem);
            await BizOpsFormRef.UpdateBizPermitImage();
            await BizOpsFormRef.UpdateProductMenuImage();
            await BizOpsFormRef.UpdateOrgChartImage();
            request.ServiceId = ServiceId;

            // A result of 1 is treated as success; any other value goes to the failure path.
            var result = await coreService.CreateZALRIVOCore(request);

            // On success the dialog closes first and PhoneCallDialog opens after that.
            if (result == 1)
            {
                MudDialog.Close();
            }


            // These parameters are used only by ServiceResponseDialog on the failure path. They
            // pass it the raw result and a callback to SetPage.
            DialogParameters parameters = new DialogParameters();
            parameters.Add("Response", result);
            // The callback lets the response dialog change this dialog's page, or leave to
            // services by passing 20.
            parameters.Add("SetPage", EventCallback.Factory.Create<int>(this, SetPage));

            var options = new DialogOptions
            {
                CloseOnEscapeKey = true
            };


            if (result == 1)
            {
                dialog.Show<PhoneCallDialog>("");
            }
            else
            {
                dialog.Show<ServiceResponseDialog>("", parameters, options);
            }

            // For example, a result of 1 sets isResult to 1, while 0 or 3 sets it to 2.
            if (result == 1)
            {
                isResult = 1;
            }
            else
            {
                isResult = 2;
            }

            isLoading = false;
        }

        /// <summary>
        /// Page 20 navigates to "services" and closes the dialog. currPage is still set to 20
        /// afterwards, and any other value only changes currPage.
        /// </summary>
        public void SetPage(int Page)
        {
            if (Page == 20)
            {
                // Navigate to services
                navigationManager.NavigateTo("services");
                MudDialog.Close();
            }
            currPage = Page;
        }


        // BUTTONS
        // NEXT PAGE
        private void NextPage()
        {
            // Moves one step forward; this method applies no upper limit.
            currPage++;
        }

        // PREVIOUS PAGE
        private void PrevPage()
        {
            // Moves one step back; this method applies no lower limit.
            currPage--;
        }

        /// <summary>
        /// Does nothing, so it can serve as a handler that has no effect.
        /// </summary>
        private void ActionNothing()
        {
            return;
        }

        /// <summary>
        /// Calls StateHasChanged so the new value is rendered right away.
        /// </summary>
        private void CheckDataPrivacy(bool isEnabled)
        {
            isChecked = isEnabled;
            StateHasChanged();
        }
    }
}
