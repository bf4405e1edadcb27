/*
 * Runs an eleven-page wizard inside a MudBlazor dialog that collects a business plan into one
 * shared CreateBizPlanDTO and submits it. On startup it reads a business id from browser local
 * storage, loads that business and copies its data into the model, so the pages open pre-filled.
 * Every page form is bound to the same model, and page visibility is switched by CSS class, so all
 * pages stay alive while the user moves between them. Image changes reported by four child forms
 * are collected in lists. On confirm, each form's image-upload method runs, the plan is sent, and
 * a response dialog is shown that can move the wizard to another page.
 */
using RaldaTor.Services.ClientBusinessService;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.CardContainer;
using RaldaTor.AuthPages.Components.ServiceForm;
using RaldaTor.Response;
using RaldaTor.Services.ClientRaldaTor.ClientBusinessPlanServices;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog
{
    public partial class BizPlanDialog : ComponentBase
    {
        /// <summary>
        /// BusinessServices loads the stored business and converts its child collections into
        /// create DTOs. bizPlanService performs the final submission.
        /// </summary>
        [Inject] private IClientBusinessServices BusinessServices { get; set; } = null!;
        [Inject] private ILocalStorageService LocalStorageService { get; set; } = null!;
        [Inject] private IDialogService dialog { get; set; } = null!;
        [Inject] private NavigationManager navigationManager { get; set; } = null!;
        [Inject] private IClientBusinessPlanService bizPlanService { get; set; } = null!;

        /// <summary>
        /// Cascaded by the enclosing MudBlazor dialog. It is closed after a successful submit and
        /// when SetPage receives 20.
        /// </summary>
        [CascadingParameter] private MudDialogInstance MudDialog { get; set; } = new();
        /// <summary>
        /// Copied onto the request just before submission in CreateBizPlan.
        /// </summary>
        [Parameter] public int ServiceId { get; set; }
        [Parameter] public int BusinessId { get; set; }
        /// <summary>
        /// Forwarded only to FranchiseForm on the last page.
        /// </summary>
        [Parameter] public string ServiceTitle { get; set; } = string.Empty;

        /// <summary>
        /// The single model shared by the EditForm and by every page form through its BizPlan
        /// parameter, so edits on any page land in this one object. OnInitializedAsync fills BizId
        /// and RegisterBiz.
        /// </summary>
        private CreateBizPlanDTO bizDetails { get; set; } = new();
        /// <summary>
        /// True while CreateBizPlan runs. It disables the confirm button and swaps its label for a
        /// spinner with "PROCESSING".
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set only through the DataPrivacy callback. The confirm button stays disabled until it is
        /// true.
        /// </summary>
        private bool isChecked;
        /// <summary>
        /// Selects the visible page, from 1 to 11. Each page container compares against it, and the
        /// action bar picks its buttons from it.
        /// </summary>
        public int currPage = 1;
        /// <summary>
        /// Starts at 0 and becomes 1 after a submit that returned 1, otherwise 2. While it is 1,
        /// the confirm button on page 11 is replaced by a View button.
        /// </summary>
        private int isResult;
        private int progress { get; set; }

        /// <summary>
        /// Reassigned by AddComponentReferenceCapture when each form renders. CreateBizPlan calls
        /// its upload methods on these references, so it needs the captured instances of the
        /// rendered forms.
        /// </summary>
        public BusinessDetailsForm BusinessDetailsFormRef { get; set; } = new();
        public ProductsOrServicesForm ProductOrServiceRef { get; set; } = new();
        public MembersForm MembersFormRef { get; set; } = new();
        public AwardsForm AwardsFormRef { get; set; } = new();
        public BranchForm BranchFormRef { get; set; } = new();
        public BizOpsForm BizOpsFormRef { get; set; } = new();

        /// <summary>
        /// Filled by the image-update callbacks, one entry per notification. Entries are appended,
        /// never merged or removed, and each list is handed to its form's upload method on confirm.
        /// </summary>
        public List<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>> ProductItem { get; set; } = new();
        public List<ImageUpdateDTO<CreateTeamMemberDTO>> MemberItem { get; set; } = new();
        public List<ImageUpdateDTO<CreateCompanyAwardsDTO>> AwardItem { get; set; } = new();
        public List<ImageUpdateDTO<CreateCompanyBranchDTO>> BranchItem { get; set; } = new();

        /// <summary>
        /// Builds the dialog: a style block, an EditForm holding eleven page containers, and an
        /// action bar whose buttons depend on currPage, isResult, isLoading and isChecked.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<style>\n    .btn-submit:hover {\n        background-color: #060817 !important;\n    }\n\n    .mud-input.mud-input-outlined {\n        background: white !important;\n        border-radius: 5px !important;\n    }\n\n        .mud-input.mud-input-outlined.mud-input-adorned-end {\n            background: white !important;\n            border-radius: 5px !important;\n        }\n\n    .bizplan-dialog {\n        width: 620px;\n        height: 100%;\n        border-radius: 15px;\n    }\n\n    @media screen and (max-width: 620px) {\n        .bizplan-dialog {\n            width: 100%;\n        }\n    }\n</style>\n");
            builder.OpenComponent<MudBlazor.MudDialog>(1);
            builder.AddComponentParameter(2, "Class", "bizplan-dialog");
            // The backdrop click is routed to the empty ActionNothing handler instead of the
            // dialog's default handling, so clicking outside does not dismiss the wizard.
            builder.AddComponentParameter(3, "OnBackdropClick", EventCallback.Factory.Create<MouseEventArgs>(this, ActionNothing));
            builder.AddAttribute(4, "DialogContent", (RenderFragment)(content =>
            {
                content.OpenComponent<EditForm>(5);
                // The EditForm edits bizDetails. The DataAnnotationsValidator attaches
                // data-annotation validation to the EditContext built from it.
                content.AddComponentParameter(6, "Model", bizDetails);
                content.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => form =>
                {
                    form.OpenComponent<DataAnnotationsValidator>(8);
                    form.CloseComponent();

                    form.AddMarkupContent(9, "\n            ");
                    form.OpenComponent<MudContainer>(10);
                    // Pages are hidden with d-none rather than left out of the render tree. This
                    // keeps every form instance, its captured reference and its entered state for
                    // the whole session, which CreateBizPlan relies on when it calls upload
                    // methods on forms the user may not be viewing.
                    form.AddComponentParameter(11, "Class", currPage == 1 ? "d-block" : "d-none");
                    form.AddAttribute(12, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<BusinessDetailsForm>(13);
                        page.AddComponentParameter(14, "BizPlan", bizDetails);
                        // Captures the rendered instance so CreateBizPlan can call UpdateBizImage
                        // on it.
                        page.AddComponentReferenceCapture(15, value => BusinessDetailsFormRef = (BusinessDetailsForm)value);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(16, "\n            ");
                    form.OpenComponent<MudContainer>(17);
                    form.AddComponentParameter(18, "Class", currPage == 2 ? "d-block" : "d-none");
                    form.AddAttribute(19, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<CompanyDetailsForm>(20);
                        page.AddComponentParameter(21, "BizPlan", bizDetails);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(22, "\n            ");
                    form.OpenComponent<MudContainer>(23);
                    form.AddComponentParameter(24, "Class", currPage == 3 ? "d-block" : "d-none");
                    form.AddAttribute(25, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<BizOpsForm>(26);
                        page.AddComponentParameter(27, "BizPlan", bizDetails);
                        // BizOpsForm is captured because three of its upload methods run on
                        // confirm: permit, product menu and org chart.
                        page.AddComponentReferenceCapture(28, value => BizOpsFormRef = (BizOpsForm)value);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(29, "\n            ");
                    form.OpenComponent<MudContainer>(30);
                    form.AddComponentParameter(31, "Class", currPage == 4 ? "d-block" : "d-none");
                    form.AddAttribute(32, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<AssessmentForm>(33);
                        page.AddComponentParameter(34, "BizPlan", bizDetails);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(35, "\n            ");
                    form.OpenComponent<MudContainer>(36);
                    form.AddComponentParameter(37, "Class", currPage == 5 ? "d-block" : "d-none");
                    form.AddAttribute(38, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<Manpower>(39);
                        page.AddComponentParameter(40, "BizPlan", bizDetails);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(41, "\n            ");
                    form.OpenComponent<MudContainer>(42);
                    form.AddComponentParameter(43, "Class", currPage == 6 ? "d-block" : "d-none");
                    form.AddAttribute(44, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<ProductsOrServicesForm>(45);
                        // Each image change reported by the products form is appended to
                        // ProductItem through HandleProductImageUpdated.
                        page.AddComponentParameter(46, "OnProductImageUpdated", EventCallback.Factory.Create<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>>(this, HandleProductImageUpdated));
                        page.AddComponentParameter(47, "BizPlan", bizDetails);
                        page.AddComponentReferenceCapture(48, value => ProductOrServiceRef = (ProductsOrServicesForm)value);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(49, "\n            ");
                    form.OpenComponent<MudContainer>(50);
                    form.AddComponentParameter(51, "Class", currPage == 7 ? "d-block" : "d-none");
                    form.AddAttribute(52, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<MembersForm>(53);
                        // Member image changes accumulate in MemberItem for UpdateMemberImage on
                        // confirm.
                        page.AddComponentParameter(54, "OnMemberImageUpdated", EventCallback.Factory.Create<ImageUpdateDTO<CreateTeamMemberDTO>>(this, HandleMemberImageUpdated));
                        page.AddComponentParameter(55, "BizPlan", bizDetails);
                        page.AddComponentReferenceCapture(56, value => MembersFormRef = (MembersForm)value);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(57, "\n            ");
                    form.OpenComponent<MudContainer>(58);
                    form.AddComponentParameter(59, "Class", currPage == 8 ? "d-block" : "d-none");
                    form.AddAttribute(60, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<AwardsForm>(61);
                        // Award image changes accumulate in AwardItem.
                        page.AddComponentParameter(62, "OnAwardImageUpdated", EventCallback.Factory.Create<ImageUpdateDTO<CreateCompanyAwardsDTO>>(this, HandleAwardUpdated));
                        page.AddComponentParameter(63, "BizPlan", bizDetails);
                        page.AddComponentReferenceCapture(64, value => AwardsFormRef = (AwardsForm)value);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(65, "\n            ");
                    form.OpenComponent<MudContainer>(66);
                    form.AddComponentParameter(67, "Class", currPage == 9 ? "d-block" : "d-none");
                    form.AddAttribute(68, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<BranchForm>(69);
                        // Branch image changes accumulate in BranchItem.
                        page.AddComponentParameter(70, "OnBranchImageUpdated", EventCallback.Factory.Create<ImageUpdateDTO<CreateCompanyBranchDTO>>(this, HandleBranchUpdated));
                        page.AddComponentParameter(71, "BizPlan", bizDetails);
                        page.AddComponentReferenceCapture(72, value => BranchFormRef = (BranchForm)value);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(73, "\n            ");
                    form.OpenComponent<MudContainer>(74);
                    form.AddComponentParameter(75, "Class", currPage == 10 ? "d-block" : "d-none");
                    form.AddAttribute(76, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<FinancialsForm>(77);
                        page.AddComponentParameter(78, "BizPlan", bizDetails);
                        page.CloseComponent();
                    }));
                    form.CloseComponent();

                    form.AddMarkupContent(79, "\n            ");
                    form.OpenComponent<MudContainer>(80);
                    // The last page uses d-flex with a column layout so the franchise form and the
                    // privacy consent stack with a gap. The other pages use d-block.
                    form.AddComponentParameter(81, "Class", (currPage == 11 ? "d-flex" : "d-none") + " flex-column gap-3");
                    form.AddAttribute(82, "ChildContent", (RenderFragment)(page =>
                    {
                        page.OpenComponent<FranchiseForm>(83);
                        page.AddComponentParameter(84, "ServiceTitle", ServiceTitle);
                        page.AddComponentParameter(85, "BizPlan", bizDetails);
                        page.CloseComponent();
                        page.AddMarkupContent(86, "\n                ");
                        page.OpenComponent<DataPrivacy>(87);
                        // The consent component reports its checkbox state here, which drives
                        // isChecked and so the confirm button.
                        page.AddComponentParameter(88, "CheckDataPrivacy", EventCallback.Factory.Create<bool>(this, CheckDataPrivacy));
                        page.CloseComponent();
                    }));
                    form.CloseComponent();
                }));
                content.CloseComponent();
            }));
            builder.AddAttribute(89, "DialogActions", (RenderFragment)(actions =>
            {
                actions.OpenElement(90, "div");
                actions.AddAttribute(91, "class", "mb-4 mr-4 px-5");
                // Pages 2 to 10 get Previous and Next, page 11 gets Previous plus Confirm or View,
                // and page 1 falls to the final else with Next only. For example, currPage = 1
                // fails both tests and gets Next only. This keeps button navigation within 1 to
                // 11, because Next never appears on 11 and Previous never appears on 1.
                if (currPage != 11 && currPage != 1)
                {
                    actions.OpenComponent<MudButton>(92);
                    actions.AddComponentParameter(93, "Variant", Variant.Text);
                    actions.AddComponentParameter(94, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                    actions.AddAttribute(95, "ChildContent", (RenderFragment)(label => label.AddContent(96, "Previous")));
                    actions.CloseComponent();
                    actions.AddMarkupContent(97, "\n                ");
                    actions.OpenComponent<SubmitButton>(98);
                    actions.AddComponentParameter(99, "className", "create-btn");
                    actions.AddComponentParameter(100, "button_name", "Next");
                    actions.AddComponentParameter(101, "OnClick", EventCallback.Factory.Create(this, NextPage));
                    actions.CloseComponent();
                }
                else if (currPage == 11)
                {
                    actions.OpenComponent<MudButton>(102);
                    actions.AddComponentParameter(103, "Variant", Variant.Text);
                    actions.AddComponentParameter(104, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                    actions.AddAttribute(105, "ChildContent", (RenderFragment)(label => label.AddContent(106, "Previous")));
                    actions.CloseComponent();
                    // Until a submit returns 1, isResult is 0 or 2, so Confirm is shown. After a
                    // failed attempt (isResult 2) the user can confirm again.
                    if (isResult != 1)
                    {
                        actions.OpenComponent<MudButton>(107);
                        actions.AddComponentParameter(108, "Class", "btn-submit submit-btn");
                        // Both the Disabled flag and the grey style depend on the same condition:
                        // disabled while a submit runs or until privacy consent is given.
                        actions.AddComponentParameter(109, "Disabled", isLoading || !isChecked);
                        actions.AddComponentParameter(110, "Style", isLoading || !isChecked ? "background-color: #ced4da !important" : "");
                        // Always submits the shared bizDetails instance, not a copy.
                        actions.AddComponentParameter(111, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CreateBizPlan(bizDetails)));
                        actions.AddAttribute(112, "ChildContent", (RenderFragment)(label =>
                        {
                            if (isLoading)
                            {
                                label.AddMarkupContent(113, "<l-line-spinner size=\"25\" stroke=\"3\" speed=\"1\" color=\"#101642\"></l-line-spinner>\n                            ");
                                label.AddMarkupContent(114, "<span style=\"padding-left: 5px; color: white;\">PROCESSING</span>");
                            }
                            else
                            {
                                label.AddMarkupContent(115, "<span style=\"padding: 0 10px;\">CONFIRM</span>");
                            }
                        }));
                        actions.CloseComponent();
                    }
                    else if (isResult == 1)
                    {
                        actions.OpenComponent<SubmitButton>(116);
                        actions.AddComponentParameter(117, "className", "submit-btn");
                        // After a successful submit, View navigates to the service-table route.
                        actions.AddComponentParameter(118, "OnClick", EventCallback.Factory.Create(this, () => navigationManager.NavigateTo("service-table", false, false)));
                        actions.AddComponentParameter(119, "button_name", "View");
                        actions.CloseComponent();
                    }
                }
                else
                {
                    actions.OpenComponent<SubmitButton>(120);
                    actions.AddComponentParameter(121, "className", "create-btn");
                    actions.AddComponentParameter(122, "button_name", "Next");
                    actions.AddComponentParameter(123, "OnClick", EventCallback.Factory.Create(this, NextPage));
                    actions.CloseComponent();
                }
                actions.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// The four handlers only append the reported item. The upload work happens later in
        /// CreateBizPlan.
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
        /// Reads "BizId" from local storage and parses it. If the key is absent, 0 is passed to
        /// GetBizForBinding. A stored value that is not an integer makes int.Parse throw a
        /// FormatException, which ends initialization before the model is filled.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            int BizId = 0;

            string? biz = await LocalStorageService.GetItemAsync<string>("BizId");
            if (biz != null)
            {
                BizId = int.Parse(biz);
            }

            // Every scalar field is copied across. Each child collection or sub-object is
            // converted by a BusinessServices helper, and a null source becomes an empty list or a
            // new DTO, so every page form binds to a non-null object.
            GetBizForBinding bizToDB = await BusinessServices.GetBizForBinding(BizId);

            RegisterBizDTO bizToBinding = new()
            {
                BizOwner = bizToDB.BizOwner,
                BusinessName = bizToDB.BusinessName,
                NatureOfBusiness = bizToDB.NatureOfBusiness,
                CompanyEmail = bizToDB.CompanyEmail,
                CompanyImage = bizToDB.CompanyImage,
                Address = bizToDB.Address,
                City = bizToDB.City,
                Region = bizToDB.Region,
                Phone = bizToDB.Phone,
                Website = bizToDB.Website,
                OtherContactInfo = bizToDB.OtherContactInfo,
                Facebook = bizToDB.Facebook,
                Instagram = bizToDB.Instagram,
                Tiktok = bizToDB.Tiktok,
                TargetMarket = bizToDB.TargetMarket,
                Scope = bizToDB.Scope,
                MarketSize = bizToDB.MarketSize,
                Strengths = bizToDB.Strengths,
                Weaknesses = bizToDB.Weaknesses,
                Opportunities = bizToDB.Opportunities,
                Threats = bizToDB.Threats,
                YearsOfOperation = bizToDB.YearsOfOperation,
                NumberofEmployee = bizToDB.NumberofEmployee,
                Competitors = bizToDB.Competitors,
                FinancialManagement = bizToDB.FinancialManagement,
                CRM = bizToDB.CRM,
                POS = bizToDB.POS,
                Background = bizToDB.Background,
                Mission = bizToDB.Mission,
                Vision = bizToDB.Vision,
                USP = bizToDB.USP,
                CSR = bizToDB.CSR,
                Objectives = bizToDB.Objectives,
                LongTermGoal = bizToDB.LongTermGoal,
                TeamMember = bizToDB.TeamMember == null ?
                    new List<CreateTeamMemberDTO>()
                    : BusinessServices.ConvertCreateMember(bizToDB.TeamMember),
                CompanyAwards = bizToDB.Awards == null ?
                    new List<CreateCompanyAwardsDTO>()
                    : BusinessServices.ConvertCreateAward(bizToDB.Awards),
                CompanyProductOrServices = bizToDB.ProductOrService == null ?
                    new List<CreateCompanyProductOrServiceDTO>()
                    : BusinessServices.ConvertCreateProduct(bizToDB.ProductOrService),
                Branches = bizToDB.Branches == null ?
                    new List<CreateCompanyBranchDTO>()
                    : BusinessServices.ConvertGetBranchToCreate(bizToDB.Branches),
                BizFranchise = bizToDB.BizFranchise == null ?
                    new CreateFranchiseDevelopmentDTO()
                    : BusinessServices.ConvertGetFranchiseToCreate(bizToDB.BizFranchise),
                BizFinancial = bizToDB.BizFinancial == null ?
                    new CreateFinancialDTO()
                    : BusinessServices.ConvertGetFinancialsToCreate(bizToDB.BizFinancial),
                BizOperationDTO = bizToDB.BizOperationDTO == null ?
                    new CreateBizOperationDTO()
                    : BusinessServices.ConvertGetBizOptToCreate(bizToDB.BizOperationDTO),
            };

            // Assigned only after both awaits finish. Until then bizDetails keeps its default
            // BizId and RegisterBiz while the forms render against it.
            bizDetails.BizId = BizId;
            bizDetails.RegisterBiz = bizToBinding;
        }


        /// <summary>
        /// Submits the plan. First, every image-upload method on the captured forms is awaited one
        /// at a time, in the order listed, each receiving its accumulated list where it takes one.
        /// Only after all of them finish is ServiceId stamped onto the request and the plan sent.
        /// Those forms hold the same bizDetails instance through BizPlan.
        /// </summary>
        private async Task CreateBizPlan(CreateBizPlanDTO request)
        {
            isLoading = true;

            await this.BusinessDetailsFormRef.UpdateBizImage();
            await ProductOrServiceRef.UpdateProductImage(ProductItem);
            await MembersFormRef.UpdateMemberImage(MemberItem);
            await AwardsFormRef.UpdateAwardImage(AwardItem);
            await BranchFormRef.UpdateBranchImage(BranchItem);
            await BizOpsFormRef.UpdateBizPermitImage();
            await BizOpsFormRef.UpdateProductMenuImage();
            await BizOpsFormRef.UpdateOrgChartImage();

            request.ServiceId = ServiceId;
            // A result of 1 is the only value treated as success. On success the wizard dialog is
            // closed before the response dialog opens.
            int result = await bizPlanService.CreateBizPlan(request);
            if (result == 1)
            {
                MudDialog.Close();
            }

            // The response dialog is shown for every result. It receives the numeric result and a
            // SetPage callback so it can steer this wizard back to a page or out of it.
            DialogParameters parameters = new();
            parameters.Add("Response", result);
            parameters.Add("SetPage", EventCallback.Factory.Create<int>(this, SetPage));
            DialogOptions options = new() { CloseOnEscapeKey = true };
            dialog.Show<ServiceResponseDialog>("", parameters, options);

            // Collapses the result into the three-state isResult. For example, a result of 1 gives
            // 1, so View replaces Confirm; a result of 0 or 3 gives 2, so Confirm stays available.
            isResult = result == 1 ? 1 : 2;

            // Re-enables the confirm button and restores its label. This is reached only if every
            // awaited call above completes without throwing.
            isLoading = false;
        }

        /// <summary>
        /// Callback from the response dialog. A page value of 20 navigates to the services route
        /// and closes the wizard. Every value, including 20, is then stored in currPage, and only 1
        /// to 11 match a page container.
        /// </summary>
        public void SetPage(int Page)
        {
            if (Page == 20)
            {
                navigationManager.NavigateTo("services", false, false);
                MudDialog.Close();
            }
            currPage = Page;
        }




        /// <summary>
        /// These step currPage by one without bounds of their own. The action bar keeps them in
        /// range by showing Next only on pages 1 to 10 and Previous only on 2 to 11.
        /// </summary>
        private void NextPage()
        {
            currPage += 1;
        }
        private void PrevPage()
        {
            currPage -= 1;
        }

        /// <summary>
        /// Bound to OnBackdropClick so a backdrop click has no effect.
        /// </summary>
        private void ActionNothing()
        {
        }
        /// <summary>
        /// Stores the consent state and re-renders so the confirm button's enabled state and style
        /// update immediately.
        /// </summary>
        private void CheckDataPrivacy(bool isEnabled)
        {
            isChecked = isEnabled;
            StateHasChanged();
        }
    }
}
