/*
 * Shows a document preview inside a MudBlazor carousel, either for a company profile (Item) or for
 * a selected service document (ZALRIVOServiceOutput); Item takes precedence when both are set.
 * OnInitializedAsync copies the chosen parameter into a private DTO and computes isPending.
 * OnParametersSetAsync then picks the document URL into DocSrc; for service documents it checks
 * that URL with a HEAD request and can fall back to DefaultLink. BuildRenderTree feeds the DTO,
 * DocSrc and a title into BuildCarouselItems. For an Accepted or Pending status that method
 * renders an overlaid iframe slide plus a blurred preview slide hosting UnlockDialog; for any
 * other status it renders one plain iframe slide.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using RaldaTor.AuthPages.Components.Dialog;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;
using static RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.Carousel
{
    public class CProfileCarousel : ComponentBase
    {
        /// <summary>
        /// pay-dialog centers the unlock dialog over the whole preview, and frame-blocker stretches
        /// an absolutely positioned layer across the iframe.
        /// </summary>
        private const string Styles = "<style>\n    .pay-dialog {\n        display: flex;\n        justify-content: center;\n        align-items: center;\n        position: absolute;\n        width: 100%;\n        height: 100%;\n        top: 0;\n        left: 0;\n    }\n\n    .container {\n        min-width: 100%;\n        padding: 0;\n        margin: 0;\n    }\n\n    .wrapper {\n        background: white;\n        border-radius: 12px;\n        position: relative;\n        margin: 0;\n        padding: 10px;\n    }\n    .frame-blocker {\n        width: inherit;\n        height: inherit;\n        position: absolute;\n        top: 0;\n        left: 0;\n    }\n</style>";
        /// <summary>
        /// Raw SVG content passed to MudCarousel as its NextIcon; PreviousIconSvg below is used the
        /// same way for PreviousIcon.
        /// </summary>
        private const string NextIconSvg = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M22,12c0-5.52-4.48-10-10-10S2,6.48,2,12c0,5.52,4.48,10,10,10S22,17.52,22,12z M12,13l-4,0v-2l4,0V8l4,4l-4,4V13z\"/></g>";
        private const string PreviousIconSvg = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M2,12c0,5.52,4.48,10,10,10s10-4.48,10-10c0-5.52-4.48-10-10-10C6.48,2,2,6.48,2,12z M12,11l4,0v2l-4,0l0,3l-4-4l4-4L12,11 z\"/></g>";

        [Parameter]
        public GetCProfileDTO Item { get; set; }

        [Parameter]
        public GetZALRIVOServiceOutput ZALRIVOServiceOutput { get; set; }
        [Parameter]
        public string SelectedDocs { get; set; }
        [Parameter]
        public EventCallback Function { get; set; }
        [Inject]
        private HttpClient httpClient { get; set; }
        /// <summary>
        /// Working copies created up front so the render methods have non-null objects;
        /// OnInitializedAsync swaps in the parameter object for whichever branch applies.
        /// </summary>
        private GetCProfileDTO cprofileDTO = new GetCProfileDTO();
        private GetZALRIVOServiceOutput ServiceDTO = new GetZALRIVOServiceOutput();
        /// <summary>
        /// Set in OnInitializedAsync from the same Accepted-or-Pending test that BuildCarouselItems
        /// uses. It drives ShowArrows, so arrows appear when the carousel holds two slides.
        /// </summary>
        public bool isPending { get; set; }
        /// <summary>
        /// Document URL for the iframe. OnParametersSetAsync fills it; until then it is empty.
        /// </summary>
        private string DocSrc = string.Empty;
        /// <summary>
        /// Fallback URL used when a document link is null, or, for service documents, when the HEAD
        /// check returns a non-success status or throws HttpRequestException.
        /// </summary>
        private string DefaultLink = "https://www.canva.com/design/DAGMaJ2m5pY/mDJnycZgEkYZLtx6OkUzmQ/view";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);
            // Item is checked first and that branch returns, so the service carousel renders only
            // when no profile is given; with neither parameter set, only the style block is
            // emitted.
            if (Item != null)
            {
                builder.OpenComponent<MudCarousel<GetCProfileDTO>>(1);
                AddCarouselParameters(builder);
                // The profile branch passes the same AvailedService for both the lock check and
                // the unlock dialog, and it reads the link from DocSrc.
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(items => BuildCarouselItems(
                    items,
                    cprofileDTO.AvailedService,
                    cprofileDTO.AvailedService,
                    DocSrc,
                    cprofileDTO.AvailedService.AvailedService + " preview",
                    "\n                <div class=\"frame-blocker\"></div>")));
                builder.CloseComponent();
                return;
            }
            if (ZALRIVOServiceOutput != null)
            {
                // This carousel type gets sequence 2 and the profile carousel gets sequence 1, so
                // the diff can tell the two generic types apart. Both branches share sequences
                // 3–11 through AddCarouselParameters and ChildContent.
                builder.OpenComponent<MudCarousel<GetZALRIVOServiceOutput>>(2);
                AddCarouselParameters(builder);
                // After OnInitializedAsync, ServiceDTO refers to the ZALRIVOServiceOutput object,
                // so both DTO arguments point to the same availed service until the parameter is
                // replaced. A selection of Franchise Agreement gives the title Franchise Agreement
                // preview. This blocker also suppresses the context menu.
                builder.AddAttribute(11, "ChildContent", (RenderFragment)(items => BuildCarouselItems(
                    items,
                    ServiceDTO.AvailedServicesDTO,
                    ZALRIVOServiceOutput.AvailedServicesDTO,
                    DocSrc,
                    SelectedDocs + " preview",
                    "\n                <div class=\"frame-blocker\" oncontextmenu=\"return false;\"></div>")));
                builder.CloseComponent();
            }
        }

        private void AddCarouselParameters(RenderTreeBuilder builder)
        {
            builder.AddComponentParameter(3, "Style", "height: 100%; width: 100%");
            builder.AddComponentParameter(4, "AutoCycle", false);
            builder.AddComponentParameter(5, "NextIcon", NextIconSvg);
            builder.AddComponentParameter(6, "Class", "d-flex align-center justify-center");
            // Arrows follow isPending, which is computed once at initialization, not the status
            // read at render time.
            builder.AddComponentParameter(7, "ShowArrows", isPending);
            builder.AddComponentParameter(8, "ShowBullets", false);
            builder.AddComponentParameter(9, "PreviousIcon", PreviousIconSvg);
            builder.AddComponentParameter(10, "EnableSwipeGesture", true);
        }

        private void BuildCarouselItems(RenderTreeBuilder builder, GetAvailedServicesDTO service, GetAvailedServicesDTO unlockService, string link, string title, string blockerMarkup)
        {
            // A status of Accepted or Pending selects the two-slide layout; any other status gives
            // a single plain iframe slide.
            var isLocked = service.Status == DocumentServiceStatus.Accepted ||
                service.Status == DocumentServiceStatus.Pending;

            if (!isLocked)
            {
                // The single-slide path uses sequences 0–3 and the two-slide path uses 4–11. When
                // the status changes, the diff therefore replaces the slides instead of patching
                // one layout into the other.
                builder.OpenComponent<MudCarouselItem>(0);
                builder.AddComponentParameter(1, "Class", "cursor-default user-select-none");
                builder.AddComponentParameter(2, "Style", "height: 100%; width: 100%");
                builder.AddAttribute(3, "ChildContent", (RenderFragment)(frame => BuildDocumentFrame(frame, link, title, null)));
                builder.CloseComponent();
                return;
            }

            builder.OpenComponent<MudCarouselItem>(4);
            builder.AddComponentParameter(5, "Class", "cursor-default user-select-none");
            builder.AddComponentParameter(6, "Style", "height: 100%; width: 100%");
            // In this path the iframe gets the blocker markup, which lays a frame-blocker div over
            // it.
            builder.AddAttribute(7, "ChildContent", (RenderFragment)(frame => BuildDocumentFrame(frame, link, title, blockerMarkup)));
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\n            ");
            builder.OpenComponent<MudCarouselItem>(9);
            builder.AddComponentParameter(10, "Class", "user-select-none");
            // The second slide shows the blurred preview with an UnlockDialog for unlockService.
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(locked => BuildLockedPreview(locked, unlockService)));
            builder.CloseComponent();
        }

        private static void BuildDocumentFrame(RenderTreeBuilder builder, string link, string title, string blockerMarkup)
        {
            builder.OpenElement(0, "iframe");
            // The embed flag is appended directly, so a link X becomes X?embed; while DocSrc is
            // still empty, the src is just ?embed.
            builder.AddAttribute(1, "src", link + "?embed");
            builder.AddAttribute(2, "title", title);
            builder.AddAttribute(3, "width", "inherit");
            builder.AddAttribute(4, "height", "inherit");
            builder.AddAttribute(5, "frameborder", "0");
            // Both branches emit allowfullscreen. With a blocker it is a valueless boolean
            // attribute; without one it carries the value allowfullscreen. Separate sequence
            // numbers keep the two forms apart in the diff.
            if (blockerMarkup != null)
            {
                builder.AddAttribute(6, "allowfullscreen");
            }
            else
            {
                builder.AddAttribute(7, "allowfullscreen", "allowfullscreen");
            }
            builder.CloseElement();

            // The blocker is added after the iframe closes, as a sibling, so its absolute
            // positioning places it on top of the frame.
            if (blockerMarkup != null)
            {
                builder.AddMarkupContent(8, blockerMarkup);
            }
        }

        private void BuildLockedPreview(RenderTreeBuilder builder, GetAvailedServicesDTO unlockService)
        {
            // position-relative on the outer div anchors the absolutely positioned pay-dialog
            // layer, which covers the slide and centers the dialog over the blurred image.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "position-relative");
            builder.AddAttribute(2, "style", "height: 100%;");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "style", "height: inherit;");
            builder.OpenComponent<MudImage>(5);
            builder.AddComponentParameter(6, "Src", "./images/table-of-content-blurred.jpg");
            builder.AddComponentParameter(7, "Style", "width: 100%; height: inherit;");
            builder.AddComponentParameter(8, "ObjectFit", ObjectFit.Cover);
            builder.AddComponentParameter(9, "ObjectPosition", ObjectPosition.Center);
            builder.AddComponentParameter(10, "Alt", "Table of Content");
            builder.CloseComponent();
            builder.CloseElement();

            builder.AddMarkupContent(11, "\n                    ");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "pay-dialog");
            builder.OpenComponent<UnlockDialog>(14);
            builder.AddComponentParameter(15, "AvailedService", unlockService);
            // The parent's Function callback is passed through to the dialog.
            builder.AddComponentParameter(16, "Function", EventCallback.Factory.Create(this, Function));
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        protected override async Task OnInitializedAsync()
        {
            // Both empty availed-service DTOs are created before the parameter checks, so the
            // branch that is not chosen still has a non-null service object. Assigning Item or
            // ZALRIVOServiceOutput afterwards replaces the chosen one.
            ServiceDTO.AvailedServicesDTO = new GetAvailedServicesDTO();
            cprofileDTO.AvailedService = new GetAvailedServicesDTO();
            if (Item != null)
            {
                cprofileDTO = Item;
                isPending = cprofileDTO.AvailedService.Status == DocumentServiceStatus.Accepted ||
                    cprofileDTO.AvailedService.Status == DocumentServiceStatus.Pending;
            }
            else if (ZALRIVOServiceOutput != null)
            {
                ServiceDTO = ZALRIVOServiceOutput;
                isPending = ServiceDTO.AvailedServicesDTO.Status == DocumentServiceStatus.Accepted ||
                    ServiceDTO.AvailedServicesDTO.Status == DocumentServiceStatus.Pending;
            }
        }

        /// <summary>
        /// OnInitializedAsync completes without awaiting, so this runs straight after it. While the
        /// HEAD request is in flight, Blazor renders once with the chosen link, then renders again
        /// after the check, which may have swapped in DefaultLink.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            if (Item != null)
            {
                // Decide which URL to use
                DocSrc = Item.CPLink ?? DefaultLink;
            }
            else if (ZALRIVOServiceOutput != null)
            {
                // SelectedDocs is compared against five document names, ignoring case, so
                // franchise proposal also matches Franchise Proposal. Each name maps to its own
                // link, with DefaultLink used when that link is null; an unmatched name leaves
                // DocSrc empty going into the check.
                if (SelectedDocs.Equals("Business Strategy Plan", StringComparison.OrdinalIgnoreCase))
                {
                    DocSrc = ServiceDTO.BizPlanFileLink ?? DefaultLink;
                }
                else if (SelectedDocs.Equals("Operations Manual Internal", StringComparison.OrdinalIgnoreCase))
                {
                    DocSrc = ServiceDTO.BizOpsInternalLink ?? DefaultLink;
                }
                else if (SelectedDocs.Equals("Operations Manual Franchisee", StringComparison.OrdinalIgnoreCase))
                {
                    DocSrc = ServiceDTO.BizOpsFranchiseeLink ?? DefaultLink;
                }
                else if (SelectedDocs.Equals("Franchise Agreement", StringComparison.OrdinalIgnoreCase))
                {
                    DocSrc = ServiceDTO.FranchiseAgreementLink ?? DefaultLink;
                }
                else if (SelectedDocs.Equals("Franchise Proposal", StringComparison.OrdinalIgnoreCase))
                {
                    DocSrc = ServiceDTO.FranchiseProposalLink ?? DefaultLink;
                }
                else
                {
                    DocSrc = string.Empty;
                }

                // Check if the URL is reachable
                try
                {
                    // A HEAD request fetches only the status and headers. A non-success status
                    // such as 404 replaces DocSrc with DefaultLink.
                    var response = await httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, DocSrc));
                    if (!response.IsSuccessStatusCode)
                    {
                        DocSrc = DefaultLink;
                    }
                }
                catch (HttpRequestException)
                {
                    DocSrc = DefaultLink;
                }
            }
        }

    }
}
