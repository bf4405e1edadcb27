/*
 * Shows four fixed slides in a MudBlazor carousel, built in code inside BuildRenderTree. The
 * private carouselItems list holds the data. The render method opens one MudCarousel, and its
 * ChildContent fragment loops over that list to emit one fading MudCarouselItem per entry, each
 * with an image, a title and a description. There are no parameters, injected services or
 * lifecycle methods, so the output depends only on that list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;

namespace RaldaTor.AuthPages.Components
{
    public class AuthCarousel : ComponentBase
    {
        /// <summary>
        /// Created once per component instance. The order here is the order the carousel shows and
        /// cycles through, and adding or removing entries changes the number of slides and bullets
        /// with no other code to touch.
        /// </summary>
        private List<CarouselItem> carouselItems = new List<CarouselItem>
        {
            new CarouselItem
            {
                ImageSrc = "./images/auth-asset/continuous-improvement-icon.png",
                Title = "Business Processes and Improvement",
                Description = "Enhancing business processes for improved efficiency"
            },
            new CarouselItem
            {
                ImageSrc = "./images/auth-asset/enlargement-icon.png",
                Title = "Business System Development",
                Description = "Refining business systems for operational effectiveness"
            },
            new CarouselItem
            {
                ImageSrc = "./images/auth-asset/growth-icon.png",
                Title = "Business Coaching & Mentoring",
                Description = "Guiding business success through coaching and mentoring"
            },
            new CarouselItem
            {
                ImageSrc = "./images/auth-asset/mobile-development-icon.png",
                Title = "Software Development and Automation",
                Description = "Proficient in software development and automation to optimize operations"
            }
        };

        /// <summary>
        /// The sequence numbers passed to the builder are fixed per call site, not per slide.
        /// Blazor's diffing expects each position in the code to keep its number, which is why the
        /// loop reuses 10 through 37 for every item.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The TData argument is object because no ItemsSource is passed; the slides come only
            // from the ChildContent fragment set below.
            builder.OpenComponent<MudCarousel<object>>(0);
            builder.AddComponentParameter(1, "Class", "mud-width-full");
            builder.AddComponentParameter(2, "Style", "height:380px;");
            // With arrows off, users move between slides with the bullets, by swiping, or by
            // letting auto-cycling advance them.
            builder.AddComponentParameter(3, "ShowArrows", false);
            builder.AddComponentParameter(4, "ShowBullets", true);
            builder.AddComponentParameter(5, "EnableSwipeGesture", true);
            builder.AddComponentParameter(6, "AutoCycle", true);
            // AutoCycleTime is a TimeSpan: 5000 ms.
            builder.AddComponentParameter(7, "AutoCycleTime", TimeSpan.FromMilliseconds(5000));
            builder.AddComponentParameter(8, "BulletsClass", "p-1");
            // This fragment reads carouselItems each time it runs, so it reflects the list as it
            // stands at render time.
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(slides =>
            {
                foreach (var item in carouselItems)
                {
                    slides.OpenComponent<MudCarouselItem>(10);
                    slides.AddComponentParameter(11, "Transition", Transition.Fade);
                    slides.AddComponentParameter(12, "Style", "height: 100%");
                    slides.AddComponentParameter(13, "Class", "d-flex align-items-center");
                    // Each slide's fragment captures the loop variable item. A C# foreach gives a
                    // fresh variable on each pass, so every slide keeps its own image, title and
                    // description.
                    slides.AddAttribute(14, "ChildContent", (RenderFragment)(slide =>
                    {
                        slide.OpenElement(15, "div");
                        slide.AddAttribute(16, "class", "d-flex justify-content-center align-items-center row gap-3");
                        slide.OpenComponent<MudImage>(17);
                        slide.AddComponentParameter(18, "Src", item.ImageSrc);
                        slide.AddComponentParameter(19, "Width", (int?)100);
                        slide.AddComponentParameter(20, "Height", (int?)100);
                        // The fixed 100 by 100 box with Contain scales icons of any aspect ratio
                        // to fit without cropping.
                        slide.AddComponentParameter(21, "ObjectFit", ObjectFit.Contain);
                        slide.CloseComponent();
                        slide.AddMarkupContent(22, "\n                ");
                        slide.OpenElement(23, "div");
                        slide.AddAttribute(24, "class", "px-5");

                        slide.OpenComponent<MudText>(25);
                        slide.AddComponentParameter(26, "Typo", Typo.subtitle2);
                        // The !important flags make this colour and size win over the styling that
                        // Typo.subtitle2 applies.
                        slide.AddComponentParameter(27, "Style", "color: #FFA631 !important; font-size: 18px !important; font-weight: 500 !important");
                        slide.AddComponentParameter(28, "Align", Align.Center);
                        slide.AddAttribute(29, "ChildContent", (RenderFragment)(title => title.AddContent(30, item.Title)));
                        slide.CloseComponent();
                        slide.AddMarkupContent(31, "\n                    ");

                        slide.OpenComponent<MudText>(32);
                        slide.AddComponentParameter(33, "Typo", Typo.subtitle2);
                        slide.AddComponentParameter(34, "Style", "color: #F9FBFF !important; font-size: 14px !important;");
                        slide.AddComponentParameter(35, "Align", Align.Center);
                        slide.AddAttribute(36, "ChildContent", (RenderFragment)(description => description.AddContent(37, item.Description)));
                        slide.CloseComponent();

                        // These two calls close the inner px-5 div and then the outer row div,
                        // pairing with the two OpenElement calls above. Dropping either would
                        // leave the render tree unbalanced.
                        slide.CloseElement();
                        slide.CloseElement();
                    }));
                    slides.CloseComponent();
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Holds one slide's content. Nothing checks the three strings, so an unset value reaches
        /// the image or text as is.
        /// </summary>
        private class CarouselItem
        {
            public string ImageSrc { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
        }
    }
}
