/*
 * Renders the landing-page hero section: a global stylesheet, then a borderless paper panel
 * holding a two-column grid. One column has the headline, subtitle and a call-to-action button,
 * and the other has three overlapping device images. Clicking the button runs BookAppointment,
 * which asks the injected dialog service to open the appointment-scheduling dialog. All content is
 * fixed, so every render produces the same tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.Pages.Components
{
    public class SuperHero : ComponentBase
    {
        /// <summary>
        /// Filled by the framework's dependency injection before the first render. The component
        /// cannot be created if IDialogService is not registered.
        /// </summary>
        [Inject] private IDialogService dialogService { get; set; }
        [Inject] private NavigationManager navigation { get; set; }

        /// <summary>
        /// The integer literals are sequence numbers that the renderer's diff uses to pair old and
        /// new frames. Each call site keeps its own constant number, and the numbers increase in
        /// source order. Every Open call must be matched by a Close inside the same builder or
        /// lambda.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // AddMarkupContent emits raw HTML without encoding. This style element therefore lands
            // in the page body and its rules apply document-wide, not only to this component.
            builder.AddMarkupContent(0, @"<style>
    .hero-button {
        background-color: #FFA63a !important;
        color: white;
        border-radius: 0 20px 0 20px ; 
        padding: 12px 24px;
        font-weight: bold;
        margin-top: 20px;
        box-shadow: 0.3em 0.3em 0 0 white, inset 0.3em 0.3em 0 0 white;
    }

        .hero-button:hover {
            box-shadow: 0 0 0 0 white, inset 6em 3.5em 0 0 white;
            color: rgb(16,22,66) !important;
        }
    .hero-span-text {
        font-weight: 600;
        font-family: 'Poppins';
        text-shadow: 2px 2px 4px rgba(0, 0, 0, 0.5);
        color: #FFA63a;
    }
</style>
");

            // Elevation 0 removes the paper's shadow. The py-md-15 class adds larger vertical
            // padding from the md breakpoint up.
            builder.OpenComponent(1, typeof(MudPaper));
            builder.AddAttribute(2, "Elevation", (object)0);
            builder.AddAttribute(3, "data-aos", (object)"fade-up");
            builder.AddAttribute(4, "Class", (object)"rounded-xl py-5 py-md-15 hero-container");
            // ChildContent is a RenderFragment lambda with its own builder. Elements opened inside
            // it must be closed inside it.
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder =>
            {
                __builder.OpenComponent(6, typeof(MudGrid));
                __builder.AddAttribute(7, "Class", (object)"d-flex align-center justify-center px-5 px-sm-16");
                __builder.AddAttribute(8, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.OpenComponent(9, typeof(MudItem));
                    // The value 6 takes half of MudBlazor's 12-column row from the md breakpoint
                    // up, so the text and the images sit side by side on wider screens.
                    __builder2.AddAttribute(10, "md", (object)6);
                    // The items are centered on small screens and left-aligned from md up. This
                    // matches the text-center and text-md-start classes on the texts inside.
                    __builder2.AddAttribute(11, "Class", (object)"d-flex flex-column align-center align-md-start justify-center text-white gap-3 py-5 pb-5 py-md-16");
                    __builder2.AddAttribute(12, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        __builder3.OpenComponent(13, typeof(MudText));
                        __builder3.AddAttribute(14, "Typo", (object)Typo.h3);
                        __builder3.AddAttribute(15, "Class", (object)" text-center text-md-start title");
                        __builder3.AddAttribute(16, "ChildContent", (RenderFragment)(__builder4 => {
                            __builder4.AddMarkupContent(17, @"
                Simplify Complex Business Challenges with ");
                            // Because this is raw markup, the span becomes a real element and
                            // picks up the orange .hero-span-text rule from the stylesheet above.
                            __builder4.AddMarkupContent(18, "<span class=\"hero-span-text\">Streamlined Solutions</span> for Optimal Growth.\n            ");
                        }));
                        __builder3.CloseComponent();

                        __builder3.AddMarkupContent(19, @"
            ");
                        __builder3.OpenComponent(20, typeof(MudText));
                        __builder3.AddAttribute(21, "Typo", (object)Typo.body1);
                        __builder3.AddAttribute(22, "Class", (object)"hero-subtitle fw-light text-center text-md-start");
                        __builder3.AddAttribute(23, "Style", (object)"color: #DDDDDD");
                        __builder3.AddAttribute(24, "ChildContent", (RenderFragment)(__builder4 => {
                            __builder4.AddMarkupContent(25, @"
                Analyzing business practices and identifying challenges & opportunities.Developing systems and solutions to upscale and expand small to medium enterprises.
            ");
                        }));
                        __builder3.CloseComponent();

                        __builder3.AddMarkupContent(26, @"
            ");
                        __builder3.OpenComponent(27, typeof(MudButton));
                        __builder3.AddAttribute(28, "Variant", (object)Variant.Filled);
                        __builder3.AddAttribute(29, "Size", (object)Size.Large);
                        __builder3.AddAttribute(30, "Class", (object)"my-5 hero-button");
                        // Passing this as the receiver makes the framework treat the click as an
                        // event on this component. The component is re-rendered after
                        // BookAppointment returns.
                        __builder3.AddAttribute(31, "OnClick", (EventCallback<MouseEventArgs>)EventCallback.Factory.Create<MouseEventArgs>((object)this, new Action(this.BookAppointment)));
                        // The stylesheet's !important background on .hero-button overrides this
                        // inline background-color. The hover rule's !important dark text color
                        // also beats the inline white.
                        __builder3.AddAttribute(32, "Style", (object)"background-color: #FFA631;color: white;");
                        __builder3.AddAttribute(33, "ChildContent", (RenderFragment)(__builder4 => {
                            // AddContent HTML-encodes its text, unlike the AddMarkupContent calls
                            // used elsewhere.
                            __builder4.AddContent(34, "Get Started");
                        }));
                        __builder3.CloseComponent();

                    }));
                    __builder2.CloseComponent();

                    __builder2.AddMarkupContent(35, "\n\n        ");
                    __builder2.OpenComponent(36, typeof(MudItem));
                    __builder2.AddAttribute(37, "md", (object)6);
                    __builder2.AddAttribute(38, "Class", (object)"d-flex align-center justify-content-center");
                    __builder2.AddAttribute(39, "ChildContent", (RenderFragment)(__builder3 =>
                    {
                        // The position-relative div is the anchor for the two absolutely
                        // positioned images below, so their percentage offsets are measured
                        // against it.
                        __builder3.OpenElement(40, "div");
                        __builder3.AddAttribute(41, "class", "position-relative");
                        __builder3.OpenComponent(42, typeof(MudImage));
                        __builder3.AddAttribute(43, "Src", (object)"./images/landing-page-asset/Laptop.png");
                        // The widths 400, 150 and 80 set the size ranking of laptop, tablet and
                        // phone. ObjectFit.Contain keeps each image's aspect ratio.
                        __builder3.AddAttribute(44, "Width", (object)400);
                        __builder3.AddAttribute(45, "ObjectFit", (object)ObjectFit.Contain);
                        __builder3.AddAttribute(46, "data-aos", (object)"fade");
                        // The laptop's delay of 300 is lower than the 400 used by the two smaller
                        // images, so the laptop is set to appear first.
                        __builder3.AddAttribute(47, "data-aos-delay", (object)"300");
                        __builder3.AddAttribute(48, "Class", (object)"hero-img");
                        __builder3.CloseComponent();

                        __builder3.AddMarkupContent(49, "\n                ");
                        __builder3.OpenComponent(50, typeof(MudImage));
                        __builder3.AddAttribute(51, "Src", (object)"./images/landing-page-asset/Tablet.png");
                        __builder3.AddAttribute(52, "Width", (object)150);
                        __builder3.AddAttribute(53, "ObjectFit", (object)ObjectFit.Contain);
                        // The negative right offset pushes the tablet slightly past the right edge
                        // of the wrapper so it overlaps the laptop's corner.
                        __builder3.AddAttribute(54, "Style", (object)" position: absolute;\n                             top: 8%;\n                             right: -7%;");
                        __builder3.AddAttribute(55, "data-aos", (object)"fade");
                        __builder3.AddAttribute(56, "data-aos-delay", (object)"400");
                        __builder3.AddAttribute(57, "Class", (object)"hero-img1");
                        __builder3.CloseComponent();

                        __builder3.AddMarkupContent(58, "\n                ");
                        __builder3.OpenComponent(59, typeof(MudImage));
                        __builder3.AddAttribute(60, "Src", (object)"./images/landing-page-asset/Phone.png");
                        __builder3.AddAttribute(61, "Width", (object)80);
                        __builder3.AddAttribute(62, "ObjectFit", (object)ObjectFit.Contain);
                        // The phone is placed lower than the tablet and slightly past the left
                        // edge.
                        __builder3.AddAttribute(63, "Style", (object)" position: absolute;\n                             top: 21%;\n                             left: -3%;");
                        __builder3.AddAttribute(64, "data-aos", (object)"fade");
                        __builder3.AddAttribute(65, "data-aos-delay", (object)"400");
                        __builder3.AddAttribute(66, "Class", (object)"hero-img2");
                        __builder3.CloseComponent();

                        __builder3.CloseElement();
                    }));
                    __builder2.CloseComponent();
                }));
                __builder.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens the appointment dialog each time the button is clicked. Nothing stops several
        /// dialogs from stacking if it is clicked again while one is open.
        /// </summary>
        private void BookAppointment()
        {
            // The options allow the dialog up to MudBlazor's large width, stretch it to that
            // width, and let it be closed by Escape or a close button.
            var options = new DialogOptions()
            {
                MaxWidth = MaxWidth.Large,
                FullWidth = true,
                CloseOnEscapeKey = true,
                CloseButton = true
            };
            // Show returns a dialog reference that is neither awaited nor stored. The method
            // returns at once and the dialog's result is not read here.
            dialogService.Show<AuthPages.Components.Dialog.AppointmentDialog.ScheduleAppointmentDialog>("", options);
        }
    }
}
