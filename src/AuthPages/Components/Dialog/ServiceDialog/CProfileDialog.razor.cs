/*
 * Runs a five-page dialog that gathers a company profile for a service and submits it. On start it
 * reads a business id from browser local storage, fetches that business and copies its fields into
 * the shared companyDetails model. All five pages stay rendered and only their CSS class changes
 * with currPage, so the child forms stay mounted and keep their input. The forms report image
 * changes through callbacks that fill three lists. On confirm, CreateCProfile passes those lists
 * back to the forms, posts the model and opens a result dialog whose SetPage callback can move
 * this dialog to another page or close it.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Services.ClientBusinessService;
using Blazored.LocalStorage;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Response;
using RaldaTor.Services.ClientNest.ClientBlobStorageService;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using RaldaTor.AuthPages.Components.ServiceForm;
using RaldaTor.AuthPages.Components.CardContainer;
using RaldaTor.AuthPages.Components.Buttons;

namespace RaldaTor.AuthPages.Components.Dialog.ServiceDialog
{
    public class CProfileDialog : ComponentBase
    {
        /// <summary>
        /// The dialog instance that hosts this component; CreateCProfile closes it after a
        /// successful submit, and SetPage closes it when asked for page 20.
        /// </summary>
        [CascadingParameter]
        private MudDialogInstance? MudDialog { get; set; } = new MudDialogInstance();

        [Inject]
        private IClientBlobStorageService BlobStorageService { get; set; }


        [Inject]
        private IClientBusinessServices BusinessServices { get; set; }

        [Inject]
        private ILocalStorageService LocalStorageService { get; set; }

        [Parameter]
        public int ServiceId { get; set; }
        [Parameter]
        public int BusinessId { get; set; }
        /// <summary>
        /// One instance is shared by the EditForm and, through each child's CompanyProfile
        /// parameter, by all five forms, so edits on any page land in the object that
        /// CreateCProfile submits.
        /// </summary>
        private CreateCompanyProfileDTO companyDetails { get; set; } = new CreateCompanyProfileDTO();


        [Inject]
        private IDialogService dialog { get; set; }
        [Inject]
        private NavigationManager navigationManager { get; set; }
        [Inject]
        private IClientCompanyProfileService companyProfileService { get; set; }

        /// <summary>
        /// The page shown, 1 to 5. NextPage and PrevPage do not check bounds; the range holds
        /// because page 1 renders only Next and page 5 has no Next. For example, starting at 1,
        /// three Next clicks give 4.
        /// </summary>
        public int currPage = 1;


        /// <summary>
        /// These references are reassigned by the AddComponentReferenceCapture calls in
        /// BuildRenderTree when the forms render, and CreateCProfile calls upload methods on the
        /// captured instances.
        /// </summary>
        public BusinessDetailsForm BusinessDetailsFormRef { get; set; } = new BusinessDetailsForm();

        public AwardsForm AwardsFormRef { get; set; } = new AwardsForm();

        public MembersForm MembersFormRef { get; set; } = new MembersForm();

        public ProductsOrServicesForm ProductOrServiceFormRef { get; set; } = new ProductsOrServicesForm();
        public DataPrivacy DataPrivacyRef { get; set; } = new DataPrivacy();

        /// <summary>
        /// Each list gains an entry for every image-change event from its form, repeats included,
        /// and is handed whole to that form's upload method on submit; nothing here clears it.
        /// </summary>
        public List<ImageUpdateDTO<CreateCompanyAwardsDTO>> awardItem = new List<ImageUpdateDTO<CreateCompanyAwardsDTO>>();
        public List<ImageUpdateDTO<CreateTeamMemberDTO>> memberItem = new List<ImageUpdateDTO<CreateTeamMemberDTO>>();
        public List<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>> productItem = new List<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>>();

        public IBrowserFile FileData { get; set; }

        /// <summary>
        /// Set for the length of CreateCProfile; while true the confirm button is disabled and
        /// shows a spinner with PROCESSING.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Mirrors the DataPrivacy checkbox; the confirm button stays disabled until it is true.
        /// </summary>
        private bool isChecked = false;
        /// <summary>
        /// 0 before any submit, 1 after a response of 1 and 2 after any other response; only 1
        /// swaps the confirm button for the View button.
        /// </summary>
        private int isResult = 0;

        private int progress { get; set; }

        /// <summary>
        /// Builds the dialog by hand with fixed sequence numbers; Blazor diffs renders by these
        /// numbers, so each must stay constant and unique for its place in the tree.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // A raw style block inside the dialog content; the media query makes the 620px dialog
            // take full width on screens that narrow or narrower.
            builder.AddMarkupContent(0, "<style>\n    .btn-submit:hover {\n        background-color: #060817 !important;\n    }\n\n    .mud-input.mud-input-outlined {\n        background: white !important;\n        border-radius: 5px !important;\n    }\n\n    .mud-input.mud-input-outlined.mud-input-adorned-end {\n        background: white !important;\n        border-radius: 5px !important;\n    }\n\n    .cprofile-dialog{\n        width: 620px;\n        height: 100%;\n        border-radius: 15px;\n    }\n\n    @media screen and (max-width: 620px) {\n        .cprofile-dialog {\n            width: 100%;\n        }\n    }\n</style>\n    ");

            builder.OpenComponent<MudBlazor.MudDialog>(1);
            builder.AddComponentParameter(2, "Class", "cprofile-dialog");
            // Supplying a handler here replaces MudBlazor's default backdrop-click behaviour, and
            // the handler does nothing, so clicking outside does not close the dialog and lose
            // entered data.
            builder.AddComponentParameter(3, "OnBackdropClick", EventCallback.Factory.Create<MouseEventArgs>(this, ActionNothing));
            builder.AddAttribute(4, "DialogContent", (RenderFragment)(contentBuilder =>
            {
                contentBuilder.OpenComponent<EditForm>(5);
                contentBuilder.AddComponentParameter(6, "Model", (object)companyDetails);
                // One EditForm spans all pages, so the DataAnnotationsValidator checks annotations
                // on companyDetails as a whole, not page by page.
                contentBuilder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
                {
                    formBuilder.OpenComponent<DataAnnotationsValidator>(8);
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(9, "\n                ");

                    formBuilder.OpenComponent<MudContainer>(10);
                    // Hidden pages get d-none instead of being left out of the tree, so their
                    // components and captured references survive page changes.
                    formBuilder.AddComponentParameter(11, "Class", currPage == 1 ? "d-block" : "d-none");
                    formBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(pageBuilder =>
                    {
                        pageBuilder.OpenComponent<BusinessDetailsForm>(13);
                        pageBuilder.AddComponentParameter(14, "CompanyProfile", companyDetails);
                        pageBuilder.AddComponentReferenceCapture(15, reference => BusinessDetailsFormRef = (BusinessDetailsForm)reference);
                        pageBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(16, "\n                ");

                    formBuilder.OpenComponent<MudContainer>(17);
                    formBuilder.AddComponentParameter(18, "Class", currPage == 2 ? "d-block" : "d-none");
                    formBuilder.AddAttribute(19, "ChildContent", (RenderFragment)(pageBuilder =>
                    {
                        // This form takes no callback and no reference capture; it only edits
                        // companyDetails directly.
                        pageBuilder.OpenComponent<CompanyDetailsForm>(20);
                        pageBuilder.AddComponentParameter(21, "CompanyProfile", companyDetails);
                        pageBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(22, "\n                ");

                    formBuilder.OpenComponent<MudContainer>(23);
                    formBuilder.AddComponentParameter(24, "Class", currPage == 3 ? "d-block" : "d-none");
                    formBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(pageBuilder =>
                    {
                        pageBuilder.OpenComponent<ProductsOrServicesForm>(26);
                        // Each image the product form reports is appended to productItem for
                        // upload on confirm.
                        pageBuilder.AddComponentParameter(27, "OnProductImageUpdated", EventCallback.Factory.Create<ImageUpdateDTO<CreateCompanyProductOrServiceDTO>>(this, HandleProductImageUpdated));
                        pageBuilder.AddComponentParameter(28, "CompanyProfile", companyDetails);
                        pageBuilder.AddComponentReferenceCapture(29, reference => ProductOrServiceFormRef = (ProductsOrServicesForm)reference);
                        pageBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(30, "\n                ");

                    formBuilder.OpenComponent<MudContainer>(31);
                    formBuilder.AddComponentParameter(32, "Class", currPage == 4 ? "d-block" : "d-none");
                    formBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(pageBuilder =>
                    {
                        pageBuilder.OpenComponent<MembersForm>(34);
                        pageBuilder.AddComponentParameter(35, "OnMemberImageUpdated", EventCallback.Factory.Create<ImageUpdateDTO<CreateTeamMemberDTO>>(this, HandleMemberImageUpdated));
                        pageBuilder.AddComponentParameter(36, "CompanyProfile", companyDetails);
                        pageBuilder.AddComponentReferenceCapture(37, reference => MembersFormRef = (MembersForm)reference);
                        pageBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                    formBuilder.AddMarkupContent(38, "\n                ");

                    formBuilder.OpenComponent<MudContainer>(39);
                    // Page 5 uses d-flex with a column gap, because it stacks two components, the
                    // awards form and the privacy checkbox.
                    formBuilder.AddComponentParameter(40, "Class", (currPage == 5 ? "d-flex" : "d-none") + " flex-column gap-3");
                    formBuilder.AddAttribute(41, "ChildContent", (RenderFragment)(pageBuilder =>
                    {
                        pageBuilder.OpenComponent<AwardsForm>(42);
                        pageBuilder.AddComponentParameter(43, "OnAwardImageUpdated", EventCallback.Factory.Create<ImageUpdateDTO<CreateCompanyAwardsDTO>>(this, HandleAwardImageUpdated));
                        pageBuilder.AddComponentParameter(44, "CompanyProfile", companyDetails);
                        pageBuilder.AddComponentReferenceCapture(45, reference => AwardsFormRef = (AwardsForm)reference);
                        pageBuilder.CloseComponent();
                        pageBuilder.AddMarkupContent(46, "\n                    ");
                        pageBuilder.OpenComponent<DataPrivacy>(47);
                        // The privacy component reports its checkbox state through
                        // CheckDataPrivacy, which drives isChecked.
                        pageBuilder.AddComponentParameter(48, "CheckDataPrivacy", EventCallback.Factory.Create<bool>(this, CheckDataPrivacy));
                        pageBuilder.CloseComponent();
                    }));
                    formBuilder.CloseComponent();
                }));
                contentBuilder.CloseComponent();
            }));
            builder.AddAttribute(49, "DialogActions", (RenderFragment)(actionBuilder =>
            {
                actionBuilder.OpenElement(50, "div");
                actionBuilder.AddAttribute(51, "class", "mb-4 mr-4 px-5");
                // The buttons depend on the page: page 1 shows only Next, pages 2 to 4 show
                // Previous and Next, and page 5 shows Previous plus confirm or View.
                if (currPage != 5 && currPage != 1)
                {
                    actionBuilder.OpenComponent<MudButton>(52);
                    actionBuilder.AddComponentParameter(53, "Variant", Variant.Text);
                    actionBuilder.AddComponentParameter(54, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                    actionBuilder.AddAttribute(55, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(56, "Previous")));
                    actionBuilder.CloseComponent();
                    actionBuilder.AddMarkupContent(57, "\n                ");
                    actionBuilder.OpenComponent<SubmitButton>(58);
                    actionBuilder.AddComponentParameter(59, "className", "create-btn");
                    actionBuilder.AddComponentParameter(60, "button_name", "Next");
                    actionBuilder.AddComponentParameter(61, "OnClick", EventCallback.Factory.Create(this, NextPage));
                    actionBuilder.CloseComponent();
                }
                else if (currPage == 5)
                {
                    actionBuilder.OpenComponent<MudButton>(62);
                    actionBuilder.AddComponentParameter(63, "Variant", Variant.Text);
                    actionBuilder.AddComponentParameter(64, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PrevPage));
                    actionBuilder.AddAttribute(65, "ChildContent", (RenderFragment)(buttonBuilder => buttonBuilder.AddContent(66, "Previous")));
                    actionBuilder.CloseComponent();

                    // Before a successful submit, page 5 offers confirm. After a failed one
                    // (isResult 2) it still offers confirm, so the user can try again.
                    if (isResult != 1)
                    {
                        // For example, with the box ticked and nothing loading, isDisabled is
                        // false. Clicking sets isLoading, the next render disables the button, and
                        // a second submit cannot start while the first is awaited.
                        bool isDisabled = isLoading || !isChecked;
                        actionBuilder.OpenComponent<MudButton>(67);
                        actionBuilder.AddComponentParameter(68, "Class", "btn-submit submit-btn");
                        actionBuilder.AddComponentParameter(69, "Disabled", isDisabled);
                        actionBuilder.AddComponentParameter(70, "Style", isDisabled ? "background-color: #ced4da !important" : "");
                        actionBuilder.AddComponentParameter(71, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CreateCProfile(companyDetails)));
                        actionBuilder.AddAttribute(72, "ChildContent", (RenderFragment)(buttonBuilder =>
                        {
                            if (isLoading)
                            {
                                buttonBuilder.AddMarkupContent(73, "<l-line-spinner size=\"25\" stroke=\"3\" speed=\"1\" color=\"white\"></l-line-spinner>\n                            ");
                                buttonBuilder.AddMarkupContent(74, "<span style=\"padding-left: 5px; color: white;\">PROCESSING</span>");
                            }
                            else
                                buttonBuilder.AddMarkupContent(75, "<span style=\"padding: 0 10px;\">CONFIRM</span>");
                        }));
                        actionBuilder.CloseComponent();
                    }
                    else
                    {
                        actionBuilder.OpenComponent<SubmitButton>(76);
                        actionBuilder.AddComponentParameter(77, "className", "submit-btn");
                        // Shown after success; it sends the user to the service-table route.
                        actionBuilder.AddComponentParameter(78, "OnClick", EventCallback.Factory.Create(this, () => navigationManager.NavigateTo("service-table")));
                        actionBuilder.AddComponentParameter(79, "button_name", "View");
                        actionBuilder.CloseComponent();
                    }
                }
                else
                {
                    actionBuilder.OpenComponent<SubmitButton>(80);
                    actionBuilder.AddComponentParameter(81, "className", "create-btn");
                    actionBuilder.AddComponentParameter(82, "button_name", "Next");
                    actionBuilder.AddComponentParameter(83, "OnClick", EventCallback.Factory.Create(this, NextPage));
                    actionBuilder.CloseComponent();
                }
                actionBuilder.CloseElement();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// With no BizId key in local storage, BizId stays 0 and GetBiz is called with 0. Otherwise
        /// the stored string is parsed with int.Parse, which throws on a non-numeric value.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            int BizId = 0;
            var test = await LocalStorageService.GetItemAsync<string>("BizId");

            if (test != null)
                BizId = int.Parse(test);

            // The fetched business is copied field by field into a RegisterBizDTO. The member,
            // award and product lists are converted with the BusinessServices helpers, so the
            // profile forms start filled with the business's current data.
            GetBizDTO result = await BusinessServices.GetBiz(BizId);
            RegisterBizDTO request = new RegisterBizDTO()
            {
                BusinessName = result.BusinessName,
                NatureOfBusiness = result.NatureOfBusiness,
                CompanyEmail = result.CompanyEmail,
                CompanyImage = result.CompanyImage,
                Address = result.Address,
                City = result.City,
                Region = result.Region,
                Phone = result.Phone,
                Website = result.Website,
                TeamMember = BusinessServices.ConvertCreateMember(result.TeamMember),
                CompanyAwards = BusinessServices.ConvertCreateAward(result.Awards),
                CompanyProductOrServices = BusinessServices.ConvertCreateProduct(result.ProductOrService),
                Background = result.Background,
                Mission = result.Mission,
                Vision = result.Vision,
                USP = result.USP,
                CSR = result.CSR,
            };
            // companyDetails is modified in place, not replaced, so the forms holding it as their
            // CompanyProfile see the loaded values.
            companyDetails.BizId = BizId;
            companyDetails.RegisterBizDTO = request;
        }

        /// <summary>
        /// Called by AwardsForm through its OnAwardImageUpdated callback; the request is only
        /// stored, and the upload happens in CreateCProfile.
        /// </summary>
        public void HandleAwardImageUpdated(ImageUpdateDTO<CreateCompanyAwardsDTO> req)
        {
            awardItem.Add(req);
        }
        /// <summary>
        /// Called by MembersForm through OnMemberImageUpdated; the request is stored for
        /// CreateCProfile.
        /// </summary>
        public void HandleMemberImageUpdated(ImageUpdateDTO<CreateTeamMemberDTO> req)
        {
            memberItem.Add(req);
        }
        /// <summary>
        /// Called by ProductsOrServicesForm through OnProductImageUpdated; the request is stored
        /// for CreateCProfile.
        /// </summary>
        public void HandleProductImageUpdated(ImageUpdateDTO<CreateCompanyProductOrServiceDTO> req)
        {
            productItem.Add(req);
        }

        /// <summary>
        /// Receives companyDetails from the confirm button. It awaits each step in turn: the
        /// business image, then awards, members and products, then the profile create call.
        /// </summary>
        private async Task CreateCProfile(CreateCompanyProfileDTO request)
        {
            isLoading = true;
            // ServiceId comes from the dialog parameter and is written into the model only at
            // submit time.
            request.ServiceId = ServiceId;

            await BusinessDetailsFormRef.UpdateBizImage();

            await AwardsFormRef.UpdateAwardImage(awardItem);
            await MembersFormRef.UpdateMemberImage(memberItem);
            await ProductOrServiceFormRef.UpdateProductImage(productItem);


            // A response of 1 counts as success in the checks below; any other value is treated as
            // failure.
            int response = await companyProfileService.CreateCompanyProfile(request);

            // On success this dialog closes before the result dialog opens. On failure it stays
            // open on page 5 so the user can go back or try again.
            if (response == 1)
                MudDialog.Close();
            // The result dialog gets the response code and a callback into SetPage, so it can
            // change this dialog's page or trigger the page-20 exit.
            var side = new DialogParameters
            {{ "Response", response }, { "SetPage", EventCallback.Factory.Create<int>(this, SetPage)}};

            var options = new DialogOptions { CloseOnEscapeKey = true };

            dialog.Show<ServiceResponseDialog>("", side, options);

            if (response == 1)
                isResult = 1;
            else
                isResult = 2;

            // Clearing isLoading re-enables the button after a failure, or reveals View after
            // success.
            isLoading = false;
        }

        /// <summary>
        /// Page 20 is a special request: it navigates to the services route and closes this dialog.
        /// currPage still becomes 20 afterwards, which hides all five pages. Any other value, such
        /// as 3, simply shows that page.
        /// </summary>
        public void SetPage(int Page)
        {
            if (Page == 20)
            {
                navigationManager.NavigateTo("services");
                MudDialog.Close();
            }
            currPage = Page;
        }

        /// <summary>
        /// Adds one page with no upper check; only the buttons rendered in BuildRenderTree keep the
        /// value at 5 or below.
        /// </summary>
        private void NextPage()
        {
            currPage += 1;
        }
        /// <summary>
        /// Subtracts one page with no lower check; Previous is never rendered on page 1.
        /// </summary>
        private void PrevPage()
        {
            currPage -= 1;
        }
        /// <summary>
        /// The backdrop-click handler; it is empty on purpose, so clicking outside the dialog does
        /// nothing.
        /// </summary>
        private void ActionNothing()
        {

        }
        /// <summary>
        /// Stores the checkbox state and re-renders, so the confirm button's Disabled state and
        /// grey style follow the checkbox at once.
        /// </summary>
        public void CheckDataPrivacy(bool isEnabled)
        {
            isChecked = isEnabled;
            StateHasChanged();
        }
    }
    
}
