/*
 * Renders the site's root landing page as a Blazor component built directly with RenderTreeBuilder
 * instead of markup. BuildRenderTree emits the page title and a shared style block, then a
 * centered wrapper. Into that wrapper, BuildHomeSection, BuildServicesSection and
 * BuildTestimonialSection each write one section, followed by webinar and footer sections. Each
 * section uses its own block of sequence numbers (100s, 200s, 300s, then 400 and 410) so the
 * renderer's diff can match frames between renders. On initialization the page reads the
 * authentication state and sends signed-in users to the dashboard, while the services
 * call-to-action opens an appointment dialog through the injected dialog service.
 */
namespace RaldaTor.Pages
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Authorization;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using MudBlazor;
    using RaldaTor.AuthPages.Components.Dialog.AppointmentDialog;
    using RaldaTor.Layout;
    using RaldaTor.Pages.Components;
    using RaldaTor.Pages.Components.Waves;
    using RaldaTor.Services.ClientNest.ClientNotificationSubservice;

    /// <summary>
    /// Served at the root route and wrapped in MainLayout.
    /// </summary>
    [Layout(typeof(MainLayout))]
    [Route("/")]
    public class Home : ComponentBase
    {
        /// <summary>
        /// Raw style block that BuildRenderTree inserts once as markup. Its selectors are global
        /// rather than scoped to this component, so they also reach matching elements rendered by
        /// child components. In .client-container the mask gradient is transparent at the left
        /// edge, fully opaque from 20% to 80% of the width, then transparent again at the right
        /// edge, so content fades out at both sides.
        /// </summary>
        private const string PageStyles = @"<style>
    section {
        width: 100%;
        min-height: fit-content;
    }
    #nav-ul {
        display: flex;
        flex-direction: column;
        align-items: center;
        justify-content: center;
        gap: 5px;
        list-style: none;
        color: #fff;
        padding-top: 8px;
    }


    .nav-li {
        color: #fff;
    }

    .nav-a {
        font-size: 16px;
        color: #fff;
    }

    .custom-transition {
        transition: transform 0.2s ease, color 0.2s ease;
    }

        .custom-transition:hover {
            transform: scale(1.1);
            background-color: #FFA631 !important; /* Change this to your desired color */
            color: #fff !important;
        }
    .client-container {
        mask-image: linear-gradient( to right, hsl(0 0% 0% / 0), 
            hsl(0 0% 0% / 1) 20%, 
            hsl(0 0% 0% / 1) 80%, 
            hsl(0 0% 0% / 0) );
        width: inherit;
        height: fit-content;
        background-color:white;
    }
</style>";

        /// <summary>
        /// SVG path markup handed to MudButton's EndIcon, which renders the string as icon content
        /// after the button text; it is raw markup, not a URL or an icon name.
        /// </summary>
        private const string ArrowIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 4l-1.41 1.41L16.17 11H4v2h12.17l-5.58 5.59L12 20l8-8z\"/>";

        [Inject]
        private IJSRuntime JavaScript { get; set; }

        [Inject]
        private IClientNotificationSubservice ClientNotificationSubservice { get; set; }

        /// <summary>
        /// Used only by BookAppointment to open the scheduling dialog.
        /// </summary>
        [Inject]
        private IDialogService dialog { get; set; }

        /// <summary>
        /// Read once in OnInitializedAsync to decide whether to redirect.
        /// </summary>
        [Inject]
        private AuthenticationStateProvider authStateProvider { get; set; }

        /// <summary>
        /// Used both to read the current absolute URI and to perform the dashboard redirect.
        /// </summary>
        [Inject]
        private NavigationManager navigationManager { get; set; }

        /// <summary>
        /// Frames must open and close in balanced pairs. The wrapper div opened at sequence 4 stays
        /// open across the three Build helpers and the two trailing sections, and only the final
        /// CloseElement closes it. Each helper must therefore leave the builder at the same nesting
        /// depth it received.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle sets the document title through its ChildContent fragment; the lambda gets
            // its own builder, so sequence 2 inside it does not clash with the outer numbering.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, "Harborline Advisory Group")));
            builder.CloseComponent();

            // Inserted verbatim without HTML encoding, which is why the style tags inside the
            // constant take effect.
            builder.AddMarkupContent(3, PageStyles);

            // Caps the page at 1800px wide and centers it with auto margins; overflow-x-hidden
            // keeps wider children from causing horizontal scrolling.
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "overflow-x-hidden d-flex flex-column");
            builder.AddAttribute(6, "style", "max-width: 1800px; margin: auto");

            // Call order here is the visual order on the page; each helper opens and closes its
            // own section element.
            BuildHomeSection(builder);
            BuildServicesSection(builder);
            BuildTestimonialSection(builder);

            // The webinar and footer sections share the dark background, and each hosts a single
            // child component with no parameters.
            builder.OpenElement(400, "section");
            builder.AddAttribute(401, "id", "Webinar");
            builder.AddAttribute(402, "style", "background-color: #000013;");
            builder.OpenComponent<Webinar>(403);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(410, "section");
            builder.AddAttribute(411, "id", "Footer");
            builder.AddAttribute(412, "style", "background-color: #000013;");
            builder.OpenComponent<Footer>(413);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Nested RenderFragment lambdas supply MudBlazor ChildContent. Each lambda receives a
        /// separate builder, so every open inside one must be closed within that same lambda. The
        /// section stacks a hero, an intro row (heading, divider, prompt with button) and a
        /// methodology grid.
        /// </summary>
        private void BuildHomeSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(100, "section");
            builder.AddAttribute(101, "id", "Home");
            builder.AddAttribute(102, "class", "px-5 px-sm-13 mt-5 mt-md-12");

            builder.OpenComponent<SuperHero>(103);
            builder.CloseComponent();

            builder.OpenComponent<MudContainer>(104);
            builder.AddAttribute(105, "Class", "pt-16 d-flex flex-md-row flex-column align-center");
            builder.AddAttribute(106, "ChildContent", (RenderFragment)(intro =>
            {
                intro.OpenComponent<MudContainer>(107);
                intro.AddAttribute(108, "Class", "m-0 ");
                intro.AddAttribute(109, "ChildContent", (RenderFragment)(question =>
                {
                    question.OpenComponent<MudText>(110);
                    question.AddAttribute(111, "Class", "title m-0 p-0 fw-bold");
                    question.AddAttribute(112, "Style", "color: #002760;");
                    question.AddAttribute(113, "Typo", Typo.h4);
                    question.AddAttribute(114, "Align", Align.Center);
                    // The data-aos and data-aos-delay values are passed through as plain
                    // attributes for the client side to act on; nothing in this class reads them.
                    question.AddAttribute(115, "data-aos", "fade-right");
                    question.AddAttribute(116, "data-aos-delay", "300");
                    question.AddAttribute(117, "ChildContent", (RenderFragment)(text => text.AddContent(118, "How are we doing, boss?")));
                    question.CloseComponent();
                }));
                intro.CloseComponent();

                intro.OpenElement(119, "div");
                // A 5px by 200px bar shown only from the md breakpoint up, matching the intro
                // container switching from column to row layout at md through flex-md-row.
                intro.AddAttribute(120, "class", "d-none d-md-block");
                intro.AddAttribute(121, "style", "width: 5px; height: 200px;background-color: #101642;");
                intro.AddAttribute(122, "data-aos", "fade-up");
                intro.CloseElement();

                intro.OpenComponent<MudContainer>(123);
                intro.AddAttribute(124, "Class", "mt-8 mt-md-0");
                intro.AddAttribute(125, "data-aos", "fade-left");
                intro.AddAttribute(126, "data-aos-delay", "300");
                intro.AddAttribute(127, "ChildContent", (RenderFragment)(measure =>
                {
                    measure.OpenComponent<MudText>(128);
                    measure.AddAttribute(129, "Style", "color: #002760");
                    measure.AddAttribute(130, "Typo", Typo.subtitle2);
                    measure.AddAttribute(131, "Class", "fw-light");
                    measure.AddAttribute(132, "ChildContent", (RenderFragment)(text => text.AddContent(133,
                        "Answer 16 quick yes/no questions about your business in under 3 minutes to identify key areas for revenue growth, cost reduction, increased productivity, talent retention, and customer attraction.")));
                    measure.CloseComponent();

                    // This page passes the button component no parameters, so its click behavior
                    // lives entirely in that component.
                    measure.OpenComponent<MeasureBusinessBtn>(134);
                    measure.CloseComponent();
                }));
                intro.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<MudGrid>(140);
            builder.AddAttribute(141, "Class", "mt-16 d-flex flex-column flex-sm-row align-center justify-center");
            builder.AddAttribute(142, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(143);
                grid.AddAttribute(144, "xs", 12);
                grid.AddAttribute(145, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(146);
                    item.AddAttribute(147, "Typo", Typo.h4);
                    item.AddAttribute(148, "Style", "color: #002760");
                    item.AddAttribute(149, "Class", "title fw-bolder");
                    item.AddAttribute(150, "data-aos", "fade-up");
                    item.AddAttribute(151, "ChildContent", (RenderFragment)(text => text.AddContent(152, "Our Methodology")));
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // The image inside this cell carries d-none d-sm-block, so it is not displayed
                // below the sm breakpoint, leaving the methodology cell alone on small screens.
                grid.OpenComponent<MudItem>(153);
                grid.AddAttribute(154, "xs", 0);
                grid.AddAttribute(155, "sm", 6);
                grid.AddAttribute(156, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudImage>(157);
                    item.AddAttribute(158, "data-aos", "zoom-in");
                    item.AddAttribute(159, "data-aos-delay", "300");
                    item.AddAttribute(160, "Width", (int?)500);
                    item.AddAttribute(161, "Class", "method-illustration d-none d-sm-block");
                    item.AddAttribute(162, "Src", "./images/landing-page-asset/data-extraction.png");
                    item.CloseComponent();
                }));
                grid.CloseComponent();

                // From sm upward, the two cells take 6 plus 5, that is 11 of 12 columns, and the
                // grid's justify-center keeps the pair centered.
                grid.OpenComponent<MudItem>(163);
                grid.AddAttribute(164, "sm", 5);
                grid.AddAttribute(165, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<Methodology>(166);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The div opened at 204 holds the dark blue band with Services and the call-to-action. It
        /// is closed before ServicesBottomWave, so that wave sits below the colored band rather
        /// than inside it.
        /// </summary>
        private void BuildServicesSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(200, "section");
            builder.AddAttribute(201, "id", "Services");
            builder.AddAttribute(202, "style", "padding-top: 100px;");

            builder.OpenComponent<ServicesWave>(203);
            builder.CloseComponent();

            builder.OpenElement(204, "div");
            builder.AddAttribute(205, "Style", "background-color: #002760;");

            builder.OpenComponent<Services>(206);
            builder.CloseComponent();

            builder.OpenComponent<MudContainer>(207);
            builder.AddAttribute(208, "Class", "mt-14");
            builder.AddAttribute(209, "data-aos", "fade-right");
            builder.AddAttribute(210, "data-aos-delay", "500");
            builder.AddAttribute(211, "ChildContent", (RenderFragment)(callToAction =>
            {
                callToAction.OpenComponent<MudText>(212);
                callToAction.AddAttribute(213, "Typo", Typo.h3);
                callToAction.AddAttribute(214, "Class", "call-to-action fw-bold pb-5");
                callToAction.AddAttribute(215, "Style", "color: #FFA631;");
                callToAction.AddAttribute(216, "ChildContent", (RenderFragment)(text => text.AddContent(217, "Would you like for us to show you how this works for your business?")));
                callToAction.CloseComponent();

                callToAction.OpenComponent<MudButton>(218);
                callToAction.AddAttribute(219, "Variant", Variant.Filled);
                callToAction.AddAttribute(220, "Color", Color.Warning);
                callToAction.AddAttribute(221, "Style", "background-color: #FFA631; color: white; font-size: 26px;");
                callToAction.AddAttribute(222, "Size", Size.Large);
                callToAction.AddAttribute(223, "Class", "get-started-btn");
                // Passing this as the receiver makes Blazor re-render this component after
                // BookAppointment runs; the handler takes no arguments, so the mouse event data is
                // ignored.
                callToAction.AddAttribute(224, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, BookAppointment));
                callToAction.AddAttribute(225, "EndIcon", ArrowIcon);
                callToAction.AddAttribute(226, "ChildContent", (RenderFragment)(text => text.AddContent(227, "Get Started Now")));
                callToAction.CloseComponent();
            }));
            builder.CloseComponent();

            builder.CloseElement();

            builder.OpenComponent<ServicesBottomWave>(228);
            builder.CloseComponent();

            builder.CloseElement();
        }

        /// <summary>
        /// The heading, the grid cell holding Testimonial and the separate div holding ClientBanner
        /// all stay inside one section. Both the grid cell and the div use the client-container
        /// class, so each gets the edge-fading mask from PageStyles.
        /// </summary>
        private void BuildTestimonialSection(RenderTreeBuilder builder)
        {
            builder.OpenElement(300, "section");
            builder.AddAttribute(301, "id", "Testimonial");

            builder.OpenComponent<MudText>(302);
            builder.AddAttribute(303, "Typo", Typo.h4);
            builder.AddAttribute(304, "Align", Align.Center);
            builder.AddAttribute(305, "Class", "title fw-bold");
            builder.AddAttribute(306, "Style", "color: #002760; padding-bottom: 10px;");
            builder.AddAttribute(307, "data-aos", "fade-up");
            builder.AddAttribute(308, "ChildContent", (RenderFragment)(text => text.AddContent(309, "Testimonials")));
            builder.CloseComponent();

            builder.OpenComponent<MudGrid>(310);
            builder.AddAttribute(311, "ChildContent", (RenderFragment)(grid =>
            {
                grid.OpenComponent<MudItem>(312);
                grid.AddAttribute(313, "xs", 12);
                grid.AddAttribute(314, "md", 12);
                grid.AddAttribute(315, "Class", "d-flex justify-center align-center client-container");
                grid.AddAttribute(316, "data-aos", "fade-up");
                grid.AddAttribute(317, "data-aos-delay", "200");
                grid.AddAttribute(318, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<Testimonial>(319);
                    item.CloseComponent();
                }));
                grid.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenElement(320, "div");
            builder.AddAttribute(321, "class", "client-container");
            builder.AddAttribute(322, "data-aos", "fade");
            builder.OpenComponent<ClientBanner>(323);
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Only signed-in users are redirected; for anonymous users the method does nothing and the
        /// landing page stays. The null check on Identity makes a principal without an identity
        /// count as not signed in.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            var authState = await authStateProvider.GetAuthenticationStateAsync();
            var isAuthenticated = authState.User.Identity != null && authState.User.Identity.IsAuthenticated;

            if (isAuthenticated)
            {
                // The URI is absolute, so a root address with nothing after the slash ends with
                // "/" and forces a full browser load of /dashboard. A root address carrying a
                // query or fragment, such as one ending in "/#Services", does not end with "/" and
                // takes the in-app branch instead.
                if (navigationManager.Uri.EndsWith("/", StringComparison.OrdinalIgnoreCase))
                {
                    // Redirect to the dashboard with forceLoad set to true
                    navigationManager.NavigateTo("/dashboard", true);
                }
                else
                {
                    // Client-side navigation without a full reload; with replace false it adds a
                    // history entry instead of replacing the current one.
                    navigationManager.NavigateTo("/dashboard", false, false);
                }
            }
        }

        /// <summary>
        /// Opens ScheduleAppointmentDialog with an empty title and a small max width stretched to
        /// full width, closable by Escape or a close button. The returned dialog reference is
        /// discarded, so this page neither waits for nor reacts to the dialog's result.
        /// </summary>
        private void BookAppointment()
        {
            var options = new DialogOptions { MaxWidth = MaxWidth.Small, FullWidth = true, CloseOnEscapeKey = true, CloseButton = true };
            dialog.Show<ScheduleAppointmentDialog>("", options);
        }
    }
}
