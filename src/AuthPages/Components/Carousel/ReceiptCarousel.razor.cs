/*
 * Displays a list of receipt image URLs as slides in a MudBlazor carousel, with bullets and
 * auto-cycling turned off. OnParametersSetAsync copies the Receipts parameter into ReceiptImage,
 * and BuildRenderTree turns each entry into a slide through AddReceiptItem. A null list yields one
 * placeholder slide instead.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.Carousel
{
    public class ReceiptCarousel : ComponentBase
    {
        /// <summary>
        /// Below 800px of screen width the carousel gets a fixed 350px height; otherwise it
        /// inherits its parent's height.
        /// </summary>
        private const string Styles = "<style>\n    .carousel-container{\n        background-color: #eeeeee;\n        height: inherit;\n    }\n\n    @media screen and (max-width: 800px) {\n        .carousel-container {\n            height: 350px;\n        }\n    }\n</style>\n\n\n";
        private const string PlaceholderImage = "./images/placeholder/invoice-placeholder.png";

        [Parameter]
        public List<string> Receipts { get; set; }
        public List<string> ReceiptImage { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, Styles);
            builder.OpenComponent<MudCarousel<string>>(1);
            builder.AddComponentParameter(2, "Class", "carousel-container rounded-lg");
            builder.AddComponentParameter(3, "ShowBullets", false);
            builder.AddComponentParameter(4, "AutoCycle", false);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(items =>
            {
                // Only null falls back to the placeholder; an empty list renders a carousel with
                // no slides.
                if (ReceiptImage == null)
                {
                    AddReceiptItem(items, PlaceholderImage);
                    return;
                }

                // Every slide reuses the same sequence numbers, so the diff matches slides by
                // their position in the list.
                foreach (var receipt in ReceiptImage)
                {
                    AddReceiptItem(items, receipt);
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Takes the source as a parameter, so each slide's image fragment captures its own URL.
        /// </summary>
        private static void AddReceiptItem(RenderTreeBuilder builder, string source)
        {
            builder.OpenComponent<MudCarouselItem>(0);
            builder.AddComponentParameter(1, "Class", "d-flex flex-column flex-column justify-center");
            builder.AddComponentParameter(2, "Style", "height: inherit;");
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(content =>
            {
                content.OpenComponent<MudImage>(0);
                content.AddComponentParameter(1, "Src", source);
                content.AddComponentParameter(2, "ObjectFit", ObjectFit.Contain);
                content.AddComponentParameter(3, "Style", "height: 100%;");
                content.AddComponentParameter(4, "Alt", "Receipts image");
                content.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnParametersSetAsync()
        {
            // Runs on every parameter set, so ReceiptImage takes the latest Receipts reference
            // before the following render.
            ReceiptImage = Receipts;
        }
    }
}
