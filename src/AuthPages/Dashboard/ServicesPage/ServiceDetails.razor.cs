/*
 * Shows one offered service and lets the user open a booking dialog for it. OnInitializedAsync
 * fetches the current service, works out the singular or plural day label and the breadcrumb
 * trail, then clears isLoading. Until then, BuildRenderTree draws only a skeleton. After loading,
 * the render tree shows a title, breadcrumbs and a card. The card header holds the image with an
 * optional looping video overlay, and the body holds the duration and price rows, the description
 * and an Avail button. The button runs OpenDialog, which reads a business id from local storage
 * and picks one of three dialogs by service type and route title.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.SignalR.Client;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage
{
    /// <summary>
    /// Both segments are required and ServiceId must parse as an int, so a URL without a numeric
    /// last segment does not reach this page.
    /// </summary>
    [Route("/services/{ServiceTitle}/{ServiceId:int}")]
    public class ServiceDetails : ComponentBase
    {
        [Inject] private ILocalStorageService LocalStorageService { get; set; } = null!;
        [Inject] private IDialogService dialog { get; set; } = null!;
        [Inject] private NavigationManager navigationManager { get; set; } = null!;
        [Inject] private IClientCompanyProfileService companyProfileService { get; set; } = null!;
        [Inject] private IClientOfferedServicesService _offerServices { get; set; } = null!;

        /// <summary>
        /// Starts as an empty DTO so the render methods always have an object to read.
        /// OnInitializedAsync replaces it with the fetched service when that call succeeds.
        /// </summary>
        public GetZALRIVOServiceDTO Service { get; set; } = new();

        [Parameter]
        public int ServiceId { get; set; }

        [Parameter]
        public string ServiceTitle { get; set; } = string.Empty;

        private bool isLoading = false;
        private string title = string.Empty;
        private List<BreadcrumbItem> _items = new();

        /// <summary>
        /// SVG inner markup handed to MudIcon through BuildInfoRow, so it must stay valid SVG
        /// element content.
        /// </summary>
        private const string DurationIcon = "<g><path d=\"M0,0h24v24H0V0z\" fill=\"none\"/></g><g><path d=\"M11.99,2C6.47,2,2,6.48,2,12s4.47,10,9.99,10C17.52,22,22,17.52,22,12S17.52,2,11.99,2z M15.29,16.71L11,12.41V7h2v4.59 l3.71,3.71L15.29,16.71z\"/></g>";
        private const string PriceIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 14V6c0-1.1-.9-2-2-2H3c-1.1 0-2 .9-2 2v8c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zm-9-1c-1.66 0-3-1.34-3-3s1.34-3 3-3 3 1.34 3 3-1.34 3-3 3zm13-6v11c0 1.1-.9 2-2 2H4v-2h17V7h2z\"/>";

        /// <summary>
        /// Emitted as raw markup at the top of every render, the loading one included. Its
        /// border-style rules draw two open corner brackets around the video through ::before and
        /// ::after.
        /// </summary>
        private const string PageStyles = """
        <style>
            .all-class {
                background: #5AC1FF !important;
                color: #F2FAFF !important;
                padding: 8px !important;
                font-size: 40px !important;
                border-radius: 7px !important;
            }

            .intransit-class {
                background: #FFA55A !important;
                color: #FFF6F3 !important;
                padding: 8px !important;
                font-size: 40px !important;
                border-radius: 7px !important;
            }

            .pending-class {
                background: #FFD25A !important;
                color: #F7FFF1 !important;
                padding: 8px !important;
                font-size: 40px !important;
                border-radius: 7px !important;
            }

            .approved-class {
                background: #5AFF91 !important;
                color: #F0FFF5 !important;
                padding: 8px !important;
                font-size: 40px !important;
                border-radius: 7px !important;
            }

            .reject-class {
                background: #FF5A5A !important;
                color: #FFF8F8 !important;
                padding: 8px !important;
                font-size: 40px !important;
                border-radius: 7px !important;
            }

            .mud-typography-subtitle1 {
                font-weight: 700 !important;
                letter-spacing: .2px !important;
                font-size: 16px !important;
                color: #45576F !important;
            }

            .mud-typography-subtitle2 {
                font-family: 'Poppins' !important;
                font-weight: 600 !important;
                letter-spacing: .6px !important;
                font-size: 16px !important;
                color: #212121 !important;
                text-transform: uppercase !important;
            }

            .description-text{
                font-family: 'Poppins' !important;
                font-weight: 400 !important;
                letter-spacing: .6px !important;
                font-size: 13px !important;
                color: #A3B2C2 !important;
            }

            .item-div {
                transition: .3s ease;
                border-radius: 15px !important;
            }

                .item-div:hover {
                    transform: scale(1.02);
                }

            .border-style {
                position: relative;
                width: 100%;
                height: 100%;
            }

                .border-style::before,
                .border-style::after {
                    content: "";
                    position: absolute;
                    border: 5px solid white;
                }

                .border-style::before {
                    top: 20px;
                    left: -15px;
                    width: 40px;
                    height: 40px;
                    border-right: none;
                    border-bottom: none;
                }

                .border-style::after {
                    bottom: 20px;
                    right: -15px;
                    width: 40px;
                    height: 40px;
                    border-left: none;
                    border-top: none;
                }
        </style>
        """;

        /// <summary>
        /// Each AddAttribute or Open call carries a fixed sequence number tied to its place in the
        /// code, so Blazor can match frames between renders. Renumbering or sharing numbers across
        /// branches would break that diff.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, PageStyles);
            // The return leaves the skeleton as the only content, so nothing below reads Service
            // while the fetch is still pending.
            if (isLoading)
            {
                builder.OpenComponent<TableSkeletonLoading>(1);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "Class", "pa-sm-10 pa-5");

            builder.OpenComponent<MudText>(4);
            builder.AddAttribute(5, "Typo", Typo.h4);
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(text => text.AddContent(0, Service.Name)));
            builder.CloseComponent();

            builder.OpenComponent<MudBreadcrumbs>(7);
            builder.AddAttribute(8, "Items", _items);
            builder.AddAttribute(9, "Class", "ml-n2");
            builder.CloseComponent();

            builder.OpenComponent<MudCard>(10);
            builder.AddAttribute(11, "Class", "rounded-xl overflow-hidden");
            builder.AddAttribute(12, "data-aos", "fade-up");
            // Delegating to a method gives the card body its own fragment, so BuildServiceCard
            // numbers its frames from 0 again without clashing with this method.
            builder.AddAttribute(13, "ChildContent", (RenderFragment)BuildServiceCard);
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BuildServiceCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudCardHeader>(0);
            // position-relative makes the header the anchor for the absolutely positioned video
            // box added in BuildServiceMedia.
            builder.AddAttribute(1, "Class", "position-relative");
            builder.AddAttribute(2, "Style", "padding: 8px !important");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)BuildServiceMedia);
            builder.CloseComponent();

            builder.OpenComponent<MudCardContent>(4);
            builder.AddAttribute(5, "Class", "pa-8");
            builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildServiceInfo);
            builder.CloseComponent();
        }

        private void BuildServiceMedia(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudImage>(0);
            builder.AddAttribute(1, "Style", "width: 100%; border-radius: 12px 12px 0 0");
            builder.AddAttribute(2, "Height", 400);
            builder.AddAttribute(3, "Src", Service.ServiceImage);
            builder.AddAttribute(4, "ObjectFit", ObjectFit.Cover);
            builder.CloseComponent();

            // The overlay is added only when ServiceVideo has text; a null or empty value leaves
            // the image alone.
            if (!string.IsNullOrEmpty(Service.ServiceVideo))
            {
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "style", "position: absolute; right: 40px; bottom: 7px");
                builder.AddAttribute(7, "data-aos", "zoom-in");
                builder.AddAttribute(8, "data-aos-delay", "200");

                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "border-style");

                builder.OpenElement(11, "video");
                // Attributes added without a value render as bare boolean attributes on the video
                // element.
                builder.AddAttribute(12, "loop");
                builder.AddAttribute(13, "controls");
                builder.AddAttribute(14, "autoplay");
                builder.AddAttribute(15, "width", "250");
                builder.AddAttribute(16, "height", "180");
                builder.AddAttribute(17, "class", "mt-4 mb-2");

                builder.OpenElement(18, "source");
                builder.AddAttribute(19, "src", Service.ServiceVideo);
                builder.AddAttribute(20, "type", "video/mp4");
                builder.CloseElement();

                // Browsers that cannot play the video element show this text instead.
                builder.AddMarkupContent(21, "Your browser does not support the video tag.");
                builder.CloseElement();

                // Closes the inner border-style div and then the positioned wrapper; closes must
                // mirror the opens in reverse order.
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private void BuildServiceInfo(RenderTreeBuilder builder)
        {
            builder.OpenComponent<MudGrid>(0);
            builder.AddAttribute(1, "Class", "pb-3");
            builder.AddAttribute(2, "Spacing", 0);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(0);
                grid.AddAttribute(1, "xs", 12);
                grid.AddAttribute(2, "Class", "align-start d-flex flex-column gap-2");
                grid.AddAttribute(3, "ChildContent", (RenderFragment)(item =>
                {
                    // Rows use sequences 0 and 1, which BuildInfoRow turns into separate regions.
                    // For example, DurationInDays 3 with day "Days" renders "3 Days", and 1
                    // renders "1 Day".
                    BuildInfoRow(item, 0, DurationIcon, "Est. Duration", value =>
                    {
                        value.AddContent(0, Service.DurationInDays);
                        value.AddContent(1, " ");
                        value.AddContent(2, day);
                    });
                    BuildInfoRow(item, 1, PriceIcon, "Price Starts at ", value =>
                    {
                        // Puts the peso sign before the price, which is written with its default
                        // string conversion.
                        value.AddMarkupContent(0, "₱");
                        value.AddContent(1, Service.Price);
                    });
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudText>(4);
            builder.AddAttribute(5, "Class", "pb-3 description-text");
            // pre-wrap keeps the line breaks and runs of spaces stored in the description.
            builder.AddAttribute(6, "Style", "white-space: pre-wrap;");
            builder.AddAttribute(7, "Typo", Typo.subtitle1);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(0, Service.Description)));
            builder.CloseComponent();

            builder.OpenComponent<ZALRIVOBtn>(9);
            builder.AddAttribute(10, "button_name", "Avail");
            // Because the callback is created with this component as receiver, Blazor re-renders
            // this page once OpenDialog's task completes.
            builder.AddAttribute(11, "OnClick", EventCallback.Factory.Create(this, OpenDialog));
            builder.CloseComponent();
        }

        /// <summary>
        /// OpenRegion gives each call its own sequence space, so every row can reuse the numbers 0
        /// to 8 inside while the caller's sequence argument keeps the rows apart.
        /// </summary>
        private static void BuildInfoRow(RenderTreeBuilder builder, int sequence, string icon, string label, RenderFragment value)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudContainer>(0);
            builder.AddAttribute(1, "Class", "p-0 d-flex gap-3 justify-start align-center");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(row =>
            {
                row.OpenComponent<MudIcon>(0);
                row.AddAttribute(1, "Icon", icon);
                row.AddAttribute(2, "Class", "mud-typography-subtitle2");
                row.CloseComponent();

                row.OpenComponent<MudText>(3);
                row.AddAttribute(4, "Typo", Typo.subtitle2);
                row.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, label)));
                row.CloseComponent();

                row.OpenComponent<MudText>(6);
                row.AddAttribute(7, "Typo", Typo.subtitle2);
                row.AddAttribute(8, "ChildContent", value);
                row.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        protected override async Task OnInitializedAsync()
        {
            // The first render happens at the await below, so setting this first is what makes the
            // skeleton appear during the fetch.
            isLoading = true;
            try
            {
                Service = await _offerServices.GetCurrentService();
            }
            catch
            { 
                // Navigates without a full reload and without replacing the history entry. The
                // rest of this method still runs afterwards, using whatever Service held before
                // the call.
                navigationManager.NavigateTo($"/services", false, false);
            }

            title = Service.Name;

            // Zero and one both give "Day", and two or more give "Days". For example, 0 yields "0
            // Day" and 2 yields "2 Days".
            if (Service.DurationInDays <= 1)
            {
                day = "Day";
            }
            else
            {
                day = "Days";
            }
            // MudBlazor treats the third constructor argument as disabled, so "Services" shows as
            // inactive text. The second crumb falls back to an empty label if ServiceTitle is
            // null.
            _items = new List<BreadcrumbItem>
                {
                    new BreadcrumbItem("Services", href: "#",true),
                    new BreadcrumbItem(ServiceTitle ?? "",  href: "/services/"+ServiceTitle, false),
            };
            // Blazor renders again after OnInitializedAsync completes, and the cleared flag lets
            // that render show the full card.
            isLoading = false;
        }
        private bool isDisable = false;
        private async Task OpenDialog()
        {

            int Id = ServiceId;
            int BizId = 0;
            // A missing "BizId" key leaves BizId at 0. A stored value that is not an integer makes
            // int.Parse throw, which ends OpenDialog before any dialog opens.
            string? businessId = await LocalStorageService.GetItemAsync<string>("BizId");
            if (businessId != null)
            {
                BizId = int.Parse(businessId);
            }

            // MudBlazor assigns these keys to the dialog component's parameters by name, so each
            // key must match a parameter on the opened dialog.
            var parameters = new DialogParameters();
            parameters.Add("ServiceId", Id);
            parameters.Add("BusinessId", BizId);

            // The dialog widens to the Large breakpoint, fills that width and can be closed by its
            // button or the Escape key.
            DialogOptions options = new DialogOptions
            {
                MaxWidth = MaxWidth.Large,
                FullWidth = true,
                CloseButton = true,
                CloseOnEscapeKey = true,
            };

            // For SBCPLUS services, the dialog is chosen by the URL title: "Company Profile" in
            // any letter case opens CProfileDialog, and any other title opens BizPlanDialog. All
            // other service types open ZALRIVOCoreDialog.
            if (Service.ServiceType == RaldaTor.Shared.Enum.ServiceType.SBCPLUS)
            {


                if (!ServiceTitle.Equals("Company Profile", StringComparison.OrdinalIgnoreCase))
                {
                    // Only BizPlanDialog receives ServiceTitle; the other two dialogs get just
                    // ServiceId and BusinessId.
                    parameters.Add("ServiceTitle", ServiceTitle);
                    await dialog.ShowAsync<Components.Dialog.ServiceDialog.BizPlanDialog>("", parameters, options);
                }
                else if (ServiceTitle.Equals("Company Profile", StringComparison.OrdinalIgnoreCase))
                {
                    await dialog.ShowAsync<Components.Dialog.ServiceDialog.CProfileDialog>("", parameters, options);
                }
            }
            else
            {
                await dialog.ShowAsync<Components.Dialog.ServiceDialog.ZALRIVOCoreDialog>("", parameters, options);

            }
        }
        /// <summary>
        /// Stays empty until OnInitializedAsync sets it; it is rendered after the duration number.
        /// </summary>
        private string day = "";
    }
}
