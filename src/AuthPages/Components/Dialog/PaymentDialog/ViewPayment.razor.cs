/*
 * Shows one order's proof of payment in a dialog. It renders a header, then the order's receipt
 * images as a manually driven carousel, then read-only bank type and reference number fields when
 * the order has them. OnParametersSetAsync copies the order's image list into PaymentImage and
 * sets loadingProgress, and BuildDialogContent reads both when MudDialog renders its body. The
 * content stops after the header while loading or when the order has no image list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.Header;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Shared.DTOs.ZALRIVOPaymentDTO;
using RaldaTor.Shared.Enum;

namespace RaldaTor.AuthPages.Components.Dialog.PaymentDialog
{
    public class ViewPayment : ComponentBase
    {
        [Inject] NavigationManager NavigationManager { get; set; }
        [CascadingParameter] MudDialogInstance MudDialog { get; set; } = new MudDialogInstance();
        [Parameter]
        public GetAllPaymentsDTO order { get; set; } = new GetAllPaymentsDTO();

        private List<GetPaymentCarouselDTO> PaymentImage = new List<GetPaymentCarouselDTO>();
        private bool loadingProgress = true;

        private void Cancel() => MudDialog.Cancel();

        /// <summary>
        /// This runs each time parameters are set, including when a different order is passed. If
        /// the new order's list is null, PaymentImage keeps its previous list, but
        /// BuildDialogContent checks order.ZALRIVOPaymentCarousel directly and shows no carousel.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            loadingProgress = true;

            if (order.ZALRIVOPaymentCarousel != null)
            {
                PaymentImage = order.ZALRIVOPaymentCarousel;
            }

            loadingProgress = false;
        }

        private List<string> imgs = new List<string>();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<style>\n    .mud-icon-button-label {\n        color: #767676 !important;\n    }\n    .dialog-container{\n        width: 550px !important;\n    }\n</style>\n\n\n");

            builder.OpenComponent<MudDialog>(1);
            builder.AddComponentParameter(2, "Class", "dialog-container");
            // The method group is cast to a RenderFragment that MudDialog invokes when it renders,
            // so it reads the current order and loadingProgress each time.
            builder.AddAttribute(3, "DialogContent", (RenderFragment)BuildDialogContent);
            builder.CloseComponent();
        }

        private void BuildDialogContent(RenderTreeBuilder content)
        {
            // The header div is closed before either early return below, so returning still leaves
            // every opened frame closed.
            content.OpenElement(0, "div");
            content.AddAttribute(1, "class", "px-sm-3 mt-n4");
            content.OpenComponent<HeaderInfos>(2);
            content.AddComponentParameter(3, "title", "PROOF OF PAYMENT");
            content.AddComponentParameter(4, "icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M21 19V5c0-1.1-.9-2-2-2H5c-1.1 0-2 .9-2 2v14c0 1.1.9 2 2 2h14c1.1 0 2-.9 2-2zM8.5 13.5l2.5 3.01L14.5 12l4.5 6H5l3.5-4.5z\"/>");
            content.CloseComponent();
            content.CloseElement();

            if (loadingProgress)
            {
                content.OpenComponent<PaymentLoading>(5);
                content.CloseComponent();
                return;
            }

            // A null image list ends the content here, so the bank type and reference fields are
            // hidden as well, even when the order has values for them.
            if (order.ZALRIVOPaymentCarousel == null)
            {
                return;
            }

            // Each conditional block below uses its own literal sequence numbers, so the diff can
            // tell which optional parts are present from one render to the next.
            content.OpenElement(6, "div");
            content.AddAttribute(7, "class", "d-flex flex-column");

            // The item type is object because slides are declared as child MudCarouselItem
            // components rather than bound from a data source. With AutoCycle off, slides change
            // only through arrows, bullets or swipes.
            content.OpenComponent<MudCarousel<object>>(8);
            content.AddComponentParameter(9, "Class", "mud-width-full");
            content.AddComponentParameter(10, "Style", "height: 700px; border-radius: 12px!important;");
            content.AddComponentParameter(11, "ShowArrows", true);
            content.AddComponentParameter(12, "ShowBullets", true);
            content.AddComponentParameter(13, "EnableSwipeGesture", true);
            content.AddComponentParameter(14, "AutoCycle", false);
            content.AddAttribute(15, "ChildContent", (RenderFragment)(slides =>
            {
                // Each entry produces one slide, so an empty list yields a carousel with no
                // slides.
                foreach (var receipt in PaymentImage)
                {
                    slides.OpenComponent<MudCarouselItem>(0);
                    slides.AddComponentParameter(1, "Color", Color.Primary);
                    slides.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenElement(0, "div");
                        item.AddAttribute(1, "class", "d-flex justify-content-center");
                        item.AddAttribute(2, "style", "height:100%; background: #C6CAD4!important");
                        item.OpenComponent<MudImage>(3);
                        item.AddComponentParameter(4, "Src", receipt.PaymentImageUrl);
                        item.AddComponentParameter(5, "Width", (int?)400);
                        item.AddComponentParameter(6, "Height", (int?)500);
                        item.AddComponentParameter(7, "ObjectFit", ObjectFit.Contain);
                        item.AddComponentParameter(8, "Fluid", true);
                        item.CloseComponent();
                        item.CloseElement();
                    }));
                    slides.CloseComponent();
                }
            }));
            content.CloseComponent();

            // default(BankType) is the enum's zero value, so the field is left out when the
            // order's bank type equals it.
            if (order.BankType != default(BankType))
            {
                content.OpenComponent<MudTextField<BankType>>(16);
                content.AddComponentParameter(17, "Class", "mt-7");
                content.AddComponentParameter(18, "Label", "Bank Type");
                content.AddComponentParameter(19, "InputType", InputType.Text);
                content.AddComponentParameter(20, "Variant", Variant.Outlined);
                content.AddComponentParameter(21, "Margin", Margin.Dense);
                content.AddComponentParameter(22, "ReadOnly", true);
                content.AddComponentParameter(23, "Value", order.BankType);
                // ReadOnly prevents typing, but ValueChanged still assigns into the order
                // parameter object itself.
                content.AddComponentParameter(24, "ValueChanged", EventCallback.Factory.Create<BankType>(this, value => order.BankType = value));
                content.CloseComponent();
            }

            // The field is hidden for a null or empty reference number, but a whitespace-only
            // value is still shown.
            if (!string.IsNullOrEmpty(order.RefNo))
            {
                content.OpenComponent<MudTextField<string>>(25);
                content.AddComponentParameter(26, "Label", "Reference No.");
                content.AddComponentParameter(27, "Class", "mt-5");
                content.AddComponentParameter(28, "InputType", InputType.Text);
                content.AddComponentParameter(29, "Variant", Variant.Outlined);
                content.AddComponentParameter(30, "Margin", Margin.Dense);
                content.AddComponentParameter(31, "ReadOnly", true);
                content.AddComponentParameter(32, "Value", order.RefNo);
                content.AddComponentParameter(33, "ValueChanged", EventCallback.Factory.Create<string>(this, value => order.RefNo = value));
                content.CloseComponent();
            }

            content.CloseElement();
        }
    }
}
