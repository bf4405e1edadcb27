/*
 * Shows the output of one availed service at /Availed-Services/{ServiceTitle}, where the client
 * can pay, approve, ask for revisions or download the chosen document. OnInitializedAsync fetches
 * the output by title and copies any existing payment into singlePayment. It then builds the
 * document list, picks the first document's URL and sets the four button flags from the service
 * status. BuildRenderTree draws a skeleton until loading ends, then a preview carousel, the
 * details panel from BuildDetailsPanel and 150 confetti divs. Button handlers open MudBlazor
 * dialogs and call the client services, then change the status held on the page and re-run
 * UpdateButtonStates, so the page re-renders without another fetch.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Carousel;
using RaldaTor.AuthPages.Components.Dialog.PaymentDialog;
using RaldaTor.AuthPages.Components.MudChip;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Services.ClientRaldaTor.ClientAvailedServiceServices;
using RaldaTor.Services.ClientRaldaTor.ClientZALRIVOPaymentServices;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage
{
    /// <summary>
    /// The route segment fills ServiceTitle. The same value is sent as the service name in the
    /// fetch and is reused in the breadcrumb link back to this page.
    /// </summary>
    [Route("/Availed-Services/{ServiceTitle}")]
    public class ZALRIVOServiceOutput : ComponentBase
    {
        [Parameter]
        public string ServiceTitle { get; set; } = string.Empty;

        [Inject]
        private IClientZALRIVOPaymentService paymentService { get; set; }

        [Inject]
        private ISnackbar Snackbar { get; set; }

        [Inject]
        IDialogService dialog { get; set; }

        [Inject]
        private Blazored.LocalStorage.ILocalStorageService LocalStorageService { get; set; }

        [Inject]
        AuthenticationStateProvider authStateProvider { get; set; }

        [Inject]
        NavigationManager navigationManager { get; set; }

        [Inject]
        IClientCompanyProfileService companyProfile { get; set; }

        [Inject]
        IClientAvailedServicesService availedServiceClient { get; set; }

        /// <summary>
        /// Holds the fetched service output. Every part of the page body, the payment copy and the
        /// status updates read from it, and the handlers change its status and revision count in
        /// place after successful calls.
        /// </summary>
        private ZALRIVOServiceDTO.GetZALRIVOServiceOutput zalrivoServiceOutput { get; set; } = new();
        /// <summary>
        /// Request body for the fetch. Only ServiceName is set, in OnInitializedAsync.
        /// </summary>
        private ZALRIVOServiceDTO.GetServiceOutputPayload payload { get; set; } = new();

        /// <summary>
        /// Each flag is passed as the Disabled parameter of its button, so true means the button is
        /// greyed out. Only UpdateButtonStates and the rejected-payment check in OnInitializedAsync
        /// assign them.
        /// </summary>
        public bool PaymentBtn, DownloadBtn, ApproveBtn, RejectBtn;
        /// <summary>
        /// Pre-filled payment handed to the payment dialog. GetPaymentDetails copies an existing
        /// payment into it, or sets only the service and invoice ids when there is none.
        /// </summary>
        public CreatePaymentDTO singlePayment = new();
        public string SelectedDoc { get; set; } = string.Empty;
        public List<string> Documents = new();

        /// <summary>
        /// Used as the Href of the Download button. UpdateSelectedDoc replaces it whenever a known
        /// document name is picked.
        /// </summary>
        public string DocFileUrl = string.Empty;

        private int BizId;
        /// <summary>
        /// True while OnInitializedAsync runs. The first render happens at its first await, so the
        /// skeleton shows during the fetch.
        /// </summary>
        private bool isLoading;

        /// <summary>
        /// Read only through confettiClasses. TriggerConfetti sets it true for five seconds.
        /// </summary>
        private bool showConfetti = false;

        /// <summary>
        /// Emitted as raw markup at the start of every render, before the loading check, so the
        /// styles are present even under the skeleton. The drop keyframes move each confetti piece
        /// down by one viewport height.
        /// </summary>
        private const string PageStyles = @"<style>
    .container {
        margin-top: 44px;
        min-width: 1000px;
    }

    .wrapper {
        background: white;
        border-radius: 12px;
        min-height: 1000px;
        position: relative;
        padding: 80px 80px 80px;
        margin-top: 20px;
    }

    .header {
        border-radius: 12px 12px 0 0;
        display: flex;
        flex-direction: column;
        justify-content: center;
        background: rgb(20,82,172);
        background: linear-gradient(353deg, rgba(20,82,172,1) 0%, rgba(0,26,66,1) 100%);
        border-bottom: 15px solid #FFA631;
        position: absolute;
        left: 0;
        top: 0;
        width: 100%;
        padding: 40px;
        position: absolute;
        text-align: center;
        border-bottom-left-radius: 50% 60%;
        border-bottom-right-radius: 50% 40%;
        overflow: hidden;
    }

    .logo {
        padding: 5px;
        margin-bottom: 20px;
        align-self: center
    }

    .title {
        text-align: center;
        color: white;
        text-transform: none;
        font-size: 26px;
        font-family: 'Poppins' !important;
    }

    .body {
        padding-top: 200px;
    }

    .body-text {
        font-size: 13px !important;
        letter-spacing: -.2px !important;
        font-family: 'Poppins' !important;
        line-height: 2rem;
        color: #6F7E9F !important;
        text-align: justify;
        text-indent: 50px;
    }

    .body-title {
        font-weight: 600 !important;
        letter-spacing: -.2px !important;
        font-family: 'Poppins' !important;
        line-height: 2rem;
        color: #6F7E9F !important;
    }

    .product-text, .product-rates {
        letter-spacing: -.2px !important;
        font-family: 'Poppins' !important;
        line-height: 2rem;
        text-align: justify;
        color: #6F7E9F !important;
    }

    .product-rates {
        color: darkred !important;
    }

    .hover-effect {
        transition: background-color 0.3s,;
    }

        .hover-effect:hover {
            background-color: #f0f0f0;
        }

    .divider {
        padding: 1px 0;
        background-color: black;
    }

    .confetti-wrapper {
      position: relative;
      min-height: 100%;
    }

    .confetti {
        position: absolute;
    }

    .confetti.hidden {
        display: none;
    }

    @keyframes drop {
      to {
        transform: translateY(100vh);
      }
    }
</style>";

        /// <summary>
        /// SVG path markup that MudBlazor draws as a button icon; the constants below serve the
        /// same role for the other buttons.
        /// </summary>
        private const string BackIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M20 11H7.83l5.59-5.59L12 4l-8 8 8 8 1.41-1.41L7.83 13H20v-2z\"/>";

        private const string PayIcon = "<g><path d=\"M0 0v24h24V0H0zm1 13V7c0-1.66 1.34-3 3-3h12c1.66 0 3 1.34 3 3v7c0 1.1-.9 2-2 2H4c-1.66 0-3-1.34-3-3zm22 5c0 1.1-.9 2-2 2H5c-.55 0-1-.45-1-1s.45-1 1-1h16V8c0-.55.45-1 1-1s1 .45 1 1v10z\" fill=\"none\"/><path d=\"M23 8v10c0 1.1-.9 2-2 2H5c-.55 0-1-.45-1-1s.45-1 1-1h16V8c0-.55.45-1 1-1s1 .45 1 1zM4 16c-1.66 0-3-1.34-3-3V7c0-1.66 1.34-3 3-3h12c1.66 0 3 1.34 3 3v7c0 1.1-.9 2-2 2H4zm3-6c0 1.66 1.34 3 3 3s3-1.34 3-3-1.34-3-3-3-3 1.34-3 3z\"/></g>";

        private const string ApproveIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M6 18h12c.55 0 1 .45 1 1s-.45 1-1 1H6c-.55 0-1-.45-1-1s.45-1 1-1zm5.01-4.1c-.78.77-2.04.77-2.82-.01L6 11.7c-.55-.55-.54-1.44.03-1.97.54-.52 1.4-.5 1.92.02L9.6 11.4l6.43-6.43c.54-.54 1.41-.54 1.95 0l.04.04c.54.54.54 1.42-.01 1.96l-7 6.93z\"/>";

        private const string RevisionIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M3 17.46v3.04c0 .28.22.5.5.5h3.04c.13 0 .26-.05.35-.15L17.81 9.94l-3.75-3.75L3.15 17.1c-.1.1-.15.22-.15.36zM20.71 7.04c.39-.39.39-1.02 0-1.41l-2.34-2.34c-.39-.39-1.02-.39-1.41 0l-1.83 1.83 3.75 3.75 1.83-1.83z\"/>";

        private const string DownloadIcon = "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19.35 10.04C18.67 6.59 15.64 4 12 4 9.11 4 6.6 5.64 5.35 8.04 2.34 8.36 0 10.91 0 14c0 3.31 2.69 6 6 6h13c2.76 0 5-2.24 5-5 0-2.64-2.05-4.78-4.65-4.96zM17 13l-4.65 4.65c-.2.2-.51.2-.71 0L7 13h3V9h4v4h3z\"/>";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyles);

            // The body reads fields of zalrivoServiceOutput. Returning here keeps those reads from
            // running until OnInitializedAsync has stored the fetched output.
            if (isLoading)
            {
                builder.OpenComponent<TableSkeletonLoading>(1);
                builder.CloseComponent();
                return;
            }

            // Outer container, closed at the end of the method. Its position-relative class is the
            // anchor for the absolutely positioned confetti divs added after the grid.
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "pa-sm-10 pa-5 position-relative");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "d-flex gap-3");
            builder.OpenComponent<IconButton>(6);
            builder.AddComponentParameter(7, "icon", BackIcon);
            // The back arrow goes to the service table, the same target as the first breadcrumb.
            builder.AddComponentParameter(8, "OnClick", EventCallback.Factory.Create(this, () => navigationManager.NavigateTo("/service-table")));
            builder.CloseComponent();
            builder.OpenComponent<MudText>(9);
            builder.AddComponentParameter(10, "Typo", Typo.h4);
            // The heading is the availed service name in upper case.
            builder.AddComponentParameter(11, "ChildContent", new RenderFragment(title =>
                title.AddContent(12, zalrivoServiceOutput.AvailedServicesDTO.AvailedService.ToUpper())));
            builder.CloseComponent();
            builder.CloseElement();

            // _items is built at the end of OnInitializedAsync. It exists by the time this line
            // runs, because rendering past the loading check only happens once isLoading is false.
            builder.OpenComponent<MudBreadcrumbs>(13);
            builder.AddComponentParameter(14, "Items", _items);
            builder.AddComponentParameter(15, "Class", "ml-n2 mb-n5");
            builder.CloseComponent();

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "d-flex flex-column align-center justify-center");
            builder.AddAttribute(18, "style", "width: 100%;");
            builder.OpenComponent<MudGrid>(19);
            builder.AddComponentParameter(20, "Class", "d-flex align-center justify-center rounded-lg mt-10 mud-elevation-1 bg-white");
            builder.AddComponentParameter(21, "Style", "height: 100%; width: 100%");
            // Two columns: an 8-wide preview on the left and a 4-wide details panel on the right.
            builder.AddComponentParameter(22, "ChildContent", new RenderFragment(grid =>
            {
                grid.OpenComponent<MudItem>(23);
                grid.AddComponentParameter(24, "md", 8);
                grid.AddComponentParameter(25, "Style", "height: 70vh; width: 100%;");
                grid.AddComponentParameter(26, "ChildContent", new RenderFragment(preview =>
                {
                    // The carousel gets the selected document name and the whole output. It also
                    // gets AddPayment as its Function callback, so the payment dialog can be
                    // opened from the preview as well as from the Pay button.
                    preview.OpenComponent<CProfileCarousel>(27);
                    preview.AddComponentParameter(28, "SelectedDocs", SelectedDoc);
                    preview.AddComponentParameter(29, "ZALRIVOServiceOutput", zalrivoServiceOutput);
                    preview.AddComponentParameter(30, "Function", EventCallback.Factory.Create(this, AddPayment));
                    preview.CloseComponent();
                }));
                grid.CloseComponent();

                grid.OpenComponent<MudItem>(31);
                grid.AddComponentParameter(32, "md", 4);
                grid.AddComponentParameter(33, "Class", "w-100 d-flex flex-column align-start justify-center");
                // The panel is a method group turned into a RenderFragment. Its sequence numbers
                // start again at 0 because it writes into its own builder.
                grid.AddComponentParameter(34, "ChildContent", new RenderFragment(BuildDetailsPanel));
                grid.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();

            // All 150 pieces are always in the tree; confettiClasses only toggles their
            // visibility. Reusing sequence numbers 35 to 37 inside the loop is the usual Blazor
            // pattern for repeated content. GetConfettiStyle runs again on every render, so each
            // re-render gives the pieces new random styles.
            for (int a = 0; a < 150; a++)
            {
                builder.OpenElement(35, "div");
                builder.AddAttribute(36, "style", GetConfettiStyle(a));
                builder.AddAttribute(37, "class", confettiClasses);
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        /// <summary>
        /// Builds the right-hand column: business name, document picker, price, revision count,
        /// status chip, usage notes, then a Manage row with Pay, Approve, Revision and Download
        /// buttons. Every Disabled value comes from the flags set by UpdateButtonStates.
        /// </summary>
        private void BuildDetailsPanel(RenderTreeBuilder panel)
        {
            panel.OpenElement(0, "div");

            panel.OpenComponent<MudText>(1);
            panel.AddComponentParameter(2, "Typo", Typo.h3);
            panel.AddComponentParameter(3, "Class", "fw-bold");
            panel.AddComponentParameter(4, "ChildContent", new RenderFragment(name => name.AddContent(5, zalrivoServiceOutput.BusinessName)));
            panel.CloseComponent();

            // The select is controlled. Value is SelectedDoc, and a pick goes through
            // UpdateSelectedDoc, which also moves DocFileUrl to the matching file.
            panel.OpenComponent<MudSelect<string>>(6);
            panel.AddComponentParameter(7, "Variant", Variant.Outlined);
            panel.AddComponentParameter(8, "Margin", Margin.Dense);
            panel.AddComponentParameter(9, "Label", "Select Document");
            panel.AddComponentParameter(10, "Dense", true);
            panel.AddComponentParameter(11, "Value", SelectedDoc);
            panel.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, UpdateSelectedDoc));
            panel.AddComponentParameter(13, "ChildContent", new RenderFragment(options =>
            {
                // One option per entry in Documents. The displayed text and the value are the same
                // string, which is what UpdateSelectedDoc matches on.
                foreach (string doc in Documents)
                {
                    options.OpenComponent<MudSelectItem<string>>(14);
                    options.AddComponentParameter(15, "Value", doc);
                    options.AddComponentParameter(16, "ChildContent", new RenderFragment(item => item.AddContent(17, doc)));
                    options.CloseComponent();
                }
            }));
            panel.CloseComponent();

            panel.OpenElement(18, "div");
            panel.AddAttribute(19, "class", "d-flex align-center justify-start gap-3 h-100");
            panel.OpenComponent<MudText>(20);
            panel.AddComponentParameter(21, "Typo", Typo.subtitle1);
            panel.AddComponentParameter(22, "Class", "");
            panel.AddComponentParameter(23, "ChildContent", new RenderFragment(label => label.AddContent(24, "Price")));
            panel.CloseComponent();
            panel.OpenComponent<MudText>(25);
            panel.AddComponentParameter(26, "Typo", Typo.subtitle1);
            panel.AddComponentParameter(27, "Class", "fw-bold");
            panel.AddComponentParameter(28, "ChildContent", new RenderFragment(price =>
            {
                // The currency sign is written as markup in front of the price value.
                price.AddMarkupContent(29, "₱");
                price.AddContent(30, zalrivoServiceOutput.AvailedServicesDTO.Price);
            }));
            panel.CloseComponent();
            panel.CloseElement();

            panel.OpenElement(31, "div");
            panel.AddAttribute(32, "class", "d-flex align-center justify-start gap-3 h-100");
            panel.OpenComponent<MudText>(33);
            panel.AddComponentParameter(34, "Typo", Typo.subtitle1);
            panel.AddComponentParameter(35, "Class", "");
            panel.AddComponentParameter(36, "ChildContent", new RenderFragment(label => label.AddContent(37, "Revision")));
            panel.CloseComponent();
            panel.OpenComponent<MudText>(38);
            panel.AddComponentParameter(39, "Typo", Typo.subtitle1);
            panel.AddComponentParameter(40, "Class", "fw-bold");
            // Shows the count as held on the page. UpdateStatus adds one to it after each
            // successful approve or revision request.
            panel.AddComponentParameter(41, "ChildContent", new RenderFragment(count => count.AddContent(42, zalrivoServiceOutput.RevisionCount)));
            panel.CloseComponent();
            panel.CloseElement();

            panel.OpenElement(43, "div");
            panel.AddAttribute(44, "class", "d-flex align-center justify-start gap-3 h-100");
            panel.OpenComponent<MudText>(45);
            panel.AddComponentParameter(46, "Typo", Typo.subtitle1);
            panel.AddComponentParameter(47, "Class", "");
            panel.AddComponentParameter(48, "ChildContent", new RenderFragment(label => label.AddContent(49, "Status")));
            panel.CloseComponent();
            // The chip gets the status enum's name as a string, the same form UpdateButtonStates
            // switches on.
            panel.OpenComponent<StatusMudChip>(50);
            panel.AddComponentParameter(51, "Status", zalrivoServiceOutput.AvailedServicesDTO.Status.ToString());
            panel.CloseComponent();
            panel.CloseElement();

            panel.OpenElement(52, "div");
            panel.OpenComponent<MudText>(53);
            panel.AddComponentParameter(54, "Typo", Typo.body1);
            panel.AddComponentParameter(55, "Style", "text-transform: none !important;");
            panel.AddComponentParameter(56, "ChildContent", new RenderFragment(note =>
                note.AddMarkupContent(57, "Upon completing the payment for this service, you will have the authority to approve the final output or request revisions if needed. You can use the revision button to submit revision requests and download the designed PDF document at any time.")));
            panel.CloseComponent();
            panel.OpenComponent<MudText>(58);
            panel.AddComponentParameter(59, "Typo", Typo.body1);
            panel.AddComponentParameter(60, "Style", "text-transform: none !important;");
            panel.AddComponentParameter(61, "Class", "fw-bold");
            panel.AddComponentParameter(62, "ChildContent", new RenderFragment(note =>
                note.AddContent(63, "Please note that you can only request revisions twice (2). Use them wisely.")));
            panel.CloseComponent();
            panel.CloseElement();

            // Closes the div opened at the top of the panel, so the divider, the Manage heading
            // and the button row sit after it inside the grid column.
            panel.CloseElement();

            panel.OpenComponent<MudDivider>(64);
            panel.AddComponentParameter(65, "Class", "my-5");
            panel.CloseComponent();

            panel.OpenComponent<MudText>(66);
            panel.AddComponentParameter(67, "Typo", Typo.h5);
            panel.AddComponentParameter(68, "Class", "fw-bold pb-2");
            panel.AddComponentParameter(69, "ChildContent", new RenderFragment(heading => heading.AddContent(70, "Manage")));
            panel.CloseComponent();

            panel.OpenElement(71, "div");
            panel.AddAttribute(72, "class", "d-flex align-start justify-center gap-2");

            panel.OpenComponent<MudTooltip>(73);
            panel.AddComponentParameter(74, "Text", "Pay");
            panel.AddComponentParameter(75, "ChildContent", new RenderFragment(tip =>
            {
                tip.OpenComponent<MudIconButton>(76);
                tip.AddComponentParameter(77, "Variant", Variant.Filled);
                tip.AddComponentParameter(78, "Color", Color.Success);
                tip.AddComponentParameter(79, "DropShadow", false);
                tip.AddComponentParameter(80, "Disabled", PaymentBtn);
                // Opens the same payment dialog as the carousel's Function callback. PaymentBtn is
                // false only for PENDING or unknown status, or when the stored payment was
                // rejected.
                tip.AddComponentParameter(81, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddPayment));
                tip.AddComponentParameter(82, "Size", Size.Large);
                tip.AddComponentParameter(83, "Style", "background-color: " + Colors.Green.Accent3);
                tip.AddComponentParameter(84, "Icon", PayIcon);
                tip.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<MudTooltip>(85);
            panel.AddComponentParameter(86, "Text", "Approve");
            panel.AddComponentParameter(87, "ChildContent", new RenderFragment(tip =>
            {
                tip.OpenComponent<MudIconButton>(88);
                tip.AddComponentParameter(89, "Variant", Variant.Filled);
                tip.AddComponentParameter(90, "Icon", ApproveIcon);
                tip.AddComponentParameter(91, "Disabled", ApproveBtn);
                tip.AddComponentParameter(92, "DropShadow", false);
                tip.AddComponentParameter(93, "Color", Color.Success);
                // Approval goes through a confirmation dialog inside UpdateStatus. ApproveBtn is
                // false only while the status is PAID or COMPLETED.
                tip.AddComponentParameter(94, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateStatus(DocumentServiceStatus.APPROVED)));
                tip.AddComponentParameter(95, "Size", Size.Large);
                tip.AddComponentParameter(96, "Style", "background-color: " + Colors.Green.Accent3);
                tip.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<MudTooltip>(97);
            panel.AddComponentParameter(98, "Text", "Ask for Revisions");
            panel.AddComponentParameter(99, "ChildContent", new RenderFragment(tip =>
            {
                tip.OpenComponent<MudIconButton>(100);
                tip.AddComponentParameter(101, "Variant", Variant.Filled);
                tip.AddComponentParameter(102, "Style", "background-color: " + Colors.Amber.Darken1);
                tip.AddComponentParameter(103, "Disabled", RejectBtn);
                tip.AddComponentParameter(104, "DropShadow", false);
                // The revision path asks for revision details in a dialog before calling the
                // service. It is enabled under the same statuses as Approve.
                tip.AddComponentParameter(105, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => UpdateStatus(DocumentServiceStatus.FOR_REVISION)));
                tip.AddComponentParameter(106, "Color", Color.Error);
                tip.AddComponentParameter(107, "Size", Size.Large);
                tip.AddComponentParameter(108, "Icon", RevisionIcon);
                tip.CloseComponent();
            }));
            panel.CloseComponent();

            panel.OpenComponent<MudTooltip>(109);
            panel.AddComponentParameter(110, "Text", "Download");
            panel.AddComponentParameter(111, "ChildContent", new RenderFragment(tip =>
            {
                tip.OpenComponent<MudIconButton>(112);
                tip.AddComponentParameter(113, "Variant", Variant.Filled);
                tip.AddComponentParameter(114, "Disabled", DownloadBtn);
                tip.AddComponentParameter(115, "Color", Color.Primary);
                // Rendered as a link to DocFileUrl that opens in a new tab. It is enabled for
                // PAID, COMPLETED, FOR_REVISION and APPROVED.
                tip.AddComponentParameter(116, "Target", "_blank");
                tip.AddComponentParameter(117, "DropShadow", false);
                tip.AddComponentParameter(118, "Size", Size.Large);
                tip.AddComponentParameter(119, "Href", DocFileUrl);
                tip.AddComponentParameter(120, "Style", "background-color: #101642;");
                tip.AddComponentParameter(121, "Icon", DownloadIcon);
                tip.CloseComponent();
            }));
            panel.CloseComponent();

            panel.CloseElement();
        }

        /// <summary>
        /// The order matters here. The output must be fetched before GetPaymentDetails and the
        /// document list read it, and the rejected-payment check has to come after
        /// UpdateButtonStates so that it can override PaymentBtn.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            isLoading = true;

            payload.ServiceName = ServiceTitle;
            // The fetch is keyed only by the service title from the route.
            zalrivoServiceOutput = await availedServiceClient.GetZALRIVOAvailedServiceOutput(payload);
            GetPaymentDetails();

            // These two documents are always listed. The three below are added only when the
            // matching link field is non-empty.
            Documents.Add("Business Strategy Plan");
            Documents.Add("Operations Manual Internal");

            if (!string.IsNullOrEmpty(zalrivoServiceOutput.BizOpsFranchiseeLink))
            {
                Documents.Add("Operations Manual Franchisee");
            }
            if (!string.IsNullOrEmpty(zalrivoServiceOutput.FranchiseAgreementLink))
            {
                Documents.Add("Franchise Agreement");
            }
            if (!string.IsNullOrEmpty(zalrivoServiceOutput.FranchiseProposalLink))
            {
                Documents.Add("Franchise Proposal");
            }

            // Documents always starts with "Business Strategy Plan" here, so the first pick is
            // that document and DocFileUrl starts as BizPlanFileUrl. The chain below mirrors
            // UpdateSelectedDoc.
            SelectedDoc = Documents.First();

            if (SelectedDoc.Equals("Business Strategy Plan", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.BizPlanFileUrl;
            }
            else if (SelectedDoc.Equals("Operations Manual Internal", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.BizOpsInternalUrl;
            }
            else if (SelectedDoc.Equals("Operations Manual Franchisee", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.BizOpsFranchiseeUrl;
            }
            else if (SelectedDoc.Equals("Franchise Agreement", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.FranchiseAgreementUrl;
            }
            else if (SelectedDoc.Equals("Franchise Proposal", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.FranchiseProposalUrl;
            }

            // Example: a status of PENDING_PAYMENT disables all four buttons, while PAID enables
            // Approve, Revision and Download and disables Pay.
            UpdateButtonStates(zalrivoServiceOutput.AvailedServicesDTO.Status.ToString());


            // A rejected payment re-enables Pay whatever the status set above, so the client can
            // resubmit. SubmitPayment then sends it as an update instead of a new payment.
            if (zalrivoServiceOutput.AvailedServicesDTO.Payment != null)
            {
                if (zalrivoServiceOutput.AvailedServicesDTO.Payment.PaymentStatus == ApprovalStatus.Rejected)
                {
                    PaymentBtn = false;
                }
            }

            // The first crumb is disabled, so only the crumb for the current service title is a
            // live link. A null title becomes an empty label.
            _items = new List<BreadcrumbItem>
        {
            new BreadcrumbItem("Services", href: "/service-table", disabled: true),
            new BreadcrumbItem(ServiceTitle ?? "", href: "/Availed-Services/" + ServiceTitle, disabled: false)
        };

            isLoading = false;
        }

        /// <summary>
        /// Maps a document name to its file URL with a case-insensitive match, e.g. "franchise
        /// agreement" selects FranchiseAgreementUrl. A name that matches none of the five leaves
        /// DocFileUrl as it was. StateHasChanged refreshes the Download link.
        /// </summary>
        private void UpdateSelectedDoc(string selectedDoc)
        {
            SelectedDoc = selectedDoc;

            if (SelectedDoc.Equals("Business Strategy Plan", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.BizPlanFileUrl;
            }
            else if (SelectedDoc.Equals("Operations Manual Internal", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.BizOpsInternalUrl;
            }
            else if (SelectedDoc.Equals("Operations Manual Franchisee", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.BizOpsFranchiseeUrl;
            }
            else if (SelectedDoc.Equals("Franchise Agreement", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.FranchiseAgreementUrl;
            }
            else if (SelectedDoc.Equals("Franchise Proposal", StringComparison.OrdinalIgnoreCase))
            {
                DocFileUrl = zalrivoServiceOutput.FranchiseProposalUrl;
            }

            StateHasChanged();
        }

        /// <summary>
        /// Copies an existing payment field by field into singlePayment, so the dialog opens with
        /// the earlier bank, amount, reference number and receipts. Its receipts are rebuilt
        /// through ConvertToCreatePaymentCarousel with the payment's id. Without a payment, only
        /// the availed service id is set. The invoice id is added in both cases when an invoice
        /// exists.
        /// </summary>
        private void GetPaymentDetails()
        {
            if (zalrivoServiceOutput.AvailedServicesDTO.Payment != null)
            {
                GetPaymentDTO payment = zalrivoServiceOutput.AvailedServicesDTO.Payment;

                singlePayment.Id = payment.Id;
                singlePayment.BankType = payment.BankType;
                singlePayment.Amount = payment.Amount;
                singlePayment.RefNo = payment.RefNo;
                singlePayment.AvailedServiceId = payment.AvailedServiceId;
                singlePayment.PaymentCarousel = ConvertToCreatePaymentCarousel(payment.PaymentCarousel, payment.Id);
                singlePayment.PaymentImgs = payment.PaymentImgs;
            }
            else
            {
                singlePayment.AvailedServiceId = zalrivoServiceOutput.AvailedServicesDTO.Id;
            }


            if (zalrivoServiceOutput.AvailedServicesDTO.Invoice != null)
            {

                singlePayment.InvoiceId = zalrivoServiceOutput.AvailedServicesDTO.Invoice.Id;
            }
        }

        /// <summary>
        /// Maps each receipt to a create DTO with the same image URL and the given payment id. Two
        /// receipts on payment 7 give two entries, both with ZALRIVOPaymentId 7, and the order is
        /// kept.
        /// </summary>
        private List<CreateZALRIVOPaymentCarouselDTO> ConvertToCreatePaymentCarousel(List<GetPaymentCarouselDTO> request, int Id)
        {
            return request.Select(receipt => new CreateZALRIVOPaymentCarouselDTO
            {
                PaymentImageUrl = receipt.PaymentImageUrl,
                ZALRIVOPaymentId = Id
            }).ToList();
        }

        /// <summary>
        /// Sets the Disabled flags from the status name; true disables. COMPLETED and PAID enable
        /// Approve, Revision and Download but not Pay. FOR_REVISION and APPROVED leave only
        /// Download enabled. PENDING_PAYMENT disables all four. PENDING and any other name enable
        /// only Pay.
        /// </summary>
        private void UpdateButtonStates(string Status)
        {
            switch (Status)
            {
                case "COMPLETED":
                case "PAID":
                    PaymentBtn = true;
                    ApproveBtn = false;
                    RejectBtn = false;
                    DownloadBtn = false;
                    break;
                case "FOR_REVISION":
                case "APPROVED":
                    ApproveBtn = true;
                    RejectBtn = true;
                    DownloadBtn = false;
                    PaymentBtn = true;
                    break;
                case "PENDING_PAYMENT":
                    ApproveBtn = true;
                    RejectBtn = true;
                    DownloadBtn = true;
                    PaymentBtn = true;
                    break;

                case "PENDING":
                default:
                    ApproveBtn = true;
                    RejectBtn = true;
                    DownloadBtn = true;
                    PaymentBtn = false;
                    break;
            }
        }

        /// <summary>
        /// Sends a status change for this availed service after a confirmation dialog, and applies
        /// it on the page only when the service returns a positive result. Closing or cancelling a
        /// dialog leaves result at 0, so nothing on the page changes.
        /// </summary>
        private async Task UpdateStatus(DocumentServiceStatus status)
        {
            UpdateStatusDTO updateStatusDTO = new();
            updateStatusDTO.Status = status;
            updateStatusDTO.ServiceItemId = zalrivoServiceOutput.AvailedServicesDTO.Id;
            updateStatusDTO.ServiceName = zalrivoServiceOutput.AvailedServicesDTO.AvailedService;

            int result = 0;

            if (status == DocumentServiceStatus.FOR_REVISION)
            {
                var dialogOptions = new DialogOptions() { CloseOnEscapeKey = true };
                var dialogParam = new DialogParameters();
                // The revision dialog receives the current count. The revision text it returns in
                // Data becomes RevisionDetails; if Data is not a string, the details are null.
                dialogParam.Add("Revisions", zalrivoServiceOutput.RevisionCount);
                var checkResult = await dialog.Show<AuthPages.Components.Dialog.RejectConfirmationDialog>("", dialogParam, dialogOptions).Result;

                if (!checkResult.Canceled)
                {
                    updateStatusDTO.RevisionDetails = checkResult.Data as string;
                    result = await companyProfile.UpdateStatus(updateStatusDTO);
                }

            }
            else if (status == DocumentServiceStatus.APPROVED)
            {
                var dialogOptions = new DialogOptions() { CloseOnEscapeKey = true };
                DialogParameters parameters = new()
                {
                    { "ContentText", "Once you approve this document, you can no longer ask for revisions." },
                    { "ButtonText", "Approve" },
                    { "CSS", "submit-btn" }
                };
                var checkResult = await dialog.Show<AuthPages.Components.Dialog.ApprovalDialog>("", parameters, dialogOptions).Result;

                // Only a boolean true in Data counts as confirmation; anything else, including a
                // cancelled dialog, skips the call.
                if (checkResult.Data is bool && (bool)checkResult.Data)
                {
                    result = await companyProfile.UpdateStatus(updateStatusDTO);
                    // A zero or negative result returns before the success dialog and before any
                    // change on the page.
                    if (result <= 0)
                    {
                        return;
                    }

                    StateHasChanged();
                    DialogParameters dialogParam = new();
                    dialogParam.Add("Message", $"{zalrivoServiceOutput.AvailedServicesDTO.AvailedService} completed. Would you like to explore our other available services?");
                    dialogParam.Add("Navigate", "services");
                    // The success dialog is shown without awaiting its result. The method then
                    // waits the five seconds of TriggerConfetti, so the status and button update
                    // below arrive only after the confetti ends.
                    dialog.Show<AuthPages.Components.Dialog.SuccessDialog>("", dialogParam);
                    await TriggerConfetti();
                }
            }

            // Runs for both approval and revision. The new status is stored, RevisionCount goes up
            // by one, and the buttons are recomputed. Example: a revision request on a PAID
            // service with count 0 ends with FOR_REVISION, count 1, and only Download enabled.
            if (result > 0)
            {
                zalrivoServiceOutput.AvailedServicesDTO.Status = status;
                zalrivoServiceOutput.RevisionCount += 1;
                UpdateButtonStates(zalrivoServiceOutput.AvailedServicesDTO.Status.ToString());
                StateHasChanged();
            }
        }

        /// <summary>
        /// Opens the payment dialog, pre-filled with singlePayment and given SubmitPayment as its
        /// SubmitPayment callback. TotalAmount is passed only when an invoice exists. If the dialog
        /// is not cancelled, the status held on the page becomes PAID and the page re-renders.
        /// </summary>
        private async Task AddPayment()
        {
            var dialogParameters = new DialogParameters();
            dialogParameters.Add("SubmitPayment", EventCallback.Factory.Create<CreatePaymentDTO>(this, SubmitPayment));
            dialogParameters.Add("singlePayment", singlePayment);
            if (zalrivoServiceOutput.AvailedServicesDTO.Invoice != null)
            {
                dialogParameters.Add("TotalAmount", zalrivoServiceOutput.AvailedServicesDTO.Invoice.TotalAmount);
            }

            var result = await dialog.Show<AuthPages.Components.Dialog.PaymentDialog.AddPaymentDialog>("", dialogParameters).Result;

            if (!result.Canceled)
            {
                zalrivoServiceOutput.AvailedServicesDTO.Status = DocumentServiceStatus.PAID;
                StateHasChanged();
            }
        }

        /// <summary>
        /// Chooses between update and create. If the stored payment was rejected, the request is
        /// copied into an update DTO, with a null Id sent as 0. Otherwise it goes to CreatePayment
        /// as is.
        /// </summary>
        private async Task SubmitPayment(CreatePaymentDTO paymentRequest)
        {
            if (zalrivoServiceOutput.AvailedServicesDTO.Payment != null && zalrivoServiceOutput.AvailedServicesDTO.Payment.PaymentStatus == ApprovalStatus.Rejected)
            {
                await UpdatePayment(new UpdatePaymentDTO()
                {
                    Id = paymentRequest.Id ?? 0,
                    BankType = paymentRequest.BankType,
                    Amount = paymentRequest.Amount,
                    RefNo = paymentRequest.RefNo,
                    AvailedServiceId = paymentRequest.AvailedServiceId,
                    AppointmentId = paymentRequest.AppointmentId,
                    PaymentCarousel = paymentRequest.PaymentCarousel,
                    PaymentImgs = paymentRequest.PaymentImgs
                });
            }
            else
            {
                await CreatePayment(paymentRequest);
            }

        }

        /// <summary>
        /// Any non-zero result counts as success. The status becomes PAID, the buttons are
        /// recomputed and the success dialog is shown without awaiting it. Zero shows an error
        /// snackbar.
        /// </summary>
        private async Task CreatePayment(CreatePaymentDTO paymentRequest)
        {
            int Result = await paymentService.CreatePayment(paymentRequest);


            if (Result != 0)
            {
                zalrivoServiceOutput.AvailedServicesDTO.Status = DocumentServiceStatus.PAID;
                UpdateButtonStates(zalrivoServiceOutput.AvailedServicesDTO.Status.ToString());
                StateHasChanged();
                dialog.Show<SuccessfulPaymentDialog>("");
            }
            else
            {
                Snackbar.Add("Payment failed.", Severity.Error);
            }
        }
        /// <summary>
        /// The service result is read as a code: 1 marks success the same way CreatePayment does, 0
        /// and 2 each have their own warning, and any other value asks the client to try later.
        /// </summary>
        private async Task UpdatePayment(UpdatePaymentDTO paymentRequest)
        {
            int Result = await paymentService.UpdatePayment(paymentRequest);

            if (Result == 1)
            {
                zalrivoServiceOutput.AvailedServicesDTO.Status = DocumentServiceStatus.PAID;
                UpdateButtonStates(zalrivoServiceOutput.AvailedServicesDTO.Status.ToString());
                StateHasChanged();
                dialog.Show<SuccessfulPaymentDialog>("");
            }
            else if(Result == 0)
            {
                Snackbar.Add("Payment not found", Severity.Warning);
            }
            else if (Result == 2)
            {
                Snackbar.Add("Payment failed", Severity.Warning);
            }
            else
            {
                Snackbar.Add("Please make your request later", Severity.Warning);
            }
        }

        /// <summary>
        /// Gives "confetti" while showConfetti is set and "confetti hidden" otherwise; the hidden
        /// class sets display to none in PageStyles.
        /// </summary>
        private string confettiClasses
        {
            get
            {
                return "confetti" + (showConfetti ? "" : " hidden");
            }
        }

        /// <summary>
        /// Shows the confetti for five seconds. Each flag change needs its own StateHasChanged
        /// because the method runs in the middle of an async handler, and the delay keeps the
        /// caller awaiting it for the whole time.
        /// </summary>
        private async Task TriggerConfetti()
        {
            showConfetti = true;
            StateHasChanged();

            await Task.Delay(5000);

            showConfetti = false;
            StateHasChanged();
        }

        /// <summary>
        /// Builds a random inline style for one piece. Width is 5 to 9 px and height is 0.4 times
        /// the width, so 7 px gives 2.8 px. Top is -10 to -1 percent, left is 0 to 99 percent, the
        /// hue is 0 to 359, and opacity is 0.5 up to but not reaching 1.5. The drop animation lasts
        /// 4 to 6 seconds, starts after 0 to 4 seconds, and repeats without end.
        /// </summary>
        private string GetConfettiStyle(int i)
        {
            var random = new Random();
            int width = random.Next(5, 10);
            double height = width * 0.4;
            int top = random.Next(-10, 0);
            int left = random.Next(0, 100);
            string backgroundColor = $"hsl({random.Next(0, 360)}, 100%, 50%)";
            int animationDuration = random.Next(4, 7);
            int animationDelay = random.Next(0, 5);

            return $@"
        width: {width}px;
        height: {height}px;
        background-color: {backgroundColor};
        top: {top}%;
        left: {left}%;
        opacity: {random.NextDouble() + .5};
        transform: rotate({random.Next(0, 360)}deg);
        animation: drop {animationDuration}s {animationDelay}s infinite;
    ";
        }

        /// <summary>
        /// Breadcrumb items assigned in OnInitializedAsync and read by the MudBreadcrumbs component
        /// in BuildRenderTree.
        /// </summary>
        private List<MudBlazor.BreadcrumbItem> _items;
    }
}
