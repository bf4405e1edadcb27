/*
 * Lists each offered service as a card in a responsive grid and, while noAppointment is false,
 * adds an appointment card after them. OnInitializedAsync loads the list through the
 * offered-services client, keeping null when the client returns null, then clears loadingProgress.
 * That lets BuildRenderTree swap the skeleton for the heading, the breadcrumbs and the grid that
 * BuildServiceGrid fills.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using RaldaTor.AuthPages.Components.CardContainer;
using RaldaTor.AuthPages.Components.CardContainer.DbCards;
using RaldaTor.AuthPages.Components.Skeleton;
using RaldaTor.Services.ClientRaldaTor;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage
{
    [Route("/services")]
    public class Services : ComponentBase  
    {
        [Inject] private IClientOfferedServicesService _offeredServices { get; set; } = null!;
        [Inject] private NavigationManager navigationManager { get; set; } = null!;

        /// <summary>
        /// Starts true because the first render happens while the fetch is awaited, and that render
        /// must show the skeleton.
        /// </summary>
        private bool loadingProgress = true;
        /// <summary>
        /// Gates both the empty-list message and the appointment card: when false, the card appears
        /// and the message does not.
        /// </summary>
        private bool noAppointment = false;
        public List<GetZALRIVOServiceDTO> offeredServices { get; set; } = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (loadingProgress)
            {
                builder.OpenComponent<TableSkeletonLoading>(0);
                builder.CloseComponent();
                return;
            }

            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "Class", "pa-sm-10 pa-5");

            builder.OpenComponent<MudText>(3);
            builder.AddAttribute(4, "Typo", Typo.h4);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(text => text.AddContent(0, "ZALRIVO SERVICES")));
            builder.CloseComponent();

            builder.OpenComponent<MudBreadcrumbs>(6);
            builder.AddAttribute(7, "Items", _items);
            builder.AddAttribute(8, "Class", "ml-n2");
            builder.CloseComponent();

            builder.OpenComponent<MudGrid>(9);
            builder.AddAttribute(10, "Class", "mt-7 mb-n6");
            builder.AddAttribute(11, "ChildContent", (RenderFragment)BuildServiceGrid);
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void BuildServiceGrid(RenderTreeBuilder builder)
        {
            // The message needs both a null or empty list and noAppointment set to true. With
            // noAppointment false, an empty list shows only the appointment card.
            if ((offeredServices == null || offeredServices.Count <= 0) && noAppointment)
            {
                builder.OpenComponent<MudItem>(0);
                builder.AddAttribute(1, "xs", 12);
                builder.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<MudText>(0);
                    item.AddAttribute(1, "Typo", Typo.subtitle1);
                    item.AddAttribute(2, "Class", "fw-light fst-italic");
                    item.AddAttribute(3, "ChildContent", (RenderFragment)(text => text.AddContent(0, "No service offered yet.")));
                    item.CloseComponent();
                }));
                builder.CloseComponent();
            }
            else if (offeredServices != null)
            {
                // Every iteration reuses the same sequence numbers, as loops in a render tree do.
                // With no key set, cards are matched by position when the list is rendered again.
                foreach (var services in offeredServices)
                {
                    builder.OpenComponent<MudItem>(3);
                    builder.AddAttribute(4, "xs", 12);
                    // On MudBlazor's 12-column grid this gives one card per row on extra-small
                    // screens, two on small and three from large up.
                    builder.AddAttribute(5, "sm", 6);
                    builder.AddAttribute(6, "lg", 4);
                    builder.AddAttribute(7, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<ServicesCard>(0);
                        item.AddAttribute(1, "offeredServices", services);
                        item.CloseComponent();
                    }));
                    builder.CloseComponent();
                }
            }

            // Added after the service cards, so it takes the next free grid cell; with five
            // services it starts the second row on a large screen.
            if (!noAppointment)
            {
                builder.OpenComponent<MudItem>(8);
                builder.AddAttribute(9, "xs", 12);
                builder.AddAttribute(10, "sm", 6);
                builder.AddAttribute(11, "lg", 4);
                builder.AddAttribute(12, "ChildContent", (RenderFragment)(item =>
                {
                    item.OpenComponent<AppointmentCard>(0);
                    item.CloseComponent();
                }));
                builder.CloseComponent();
            }
        }

        protected override async Task OnInitializedAsync()
        {
            loadingProgress = true;
            var services = await _offeredServices.GetAllOfferedServices();
            if (services == null)
            {
                // Keeping null rather than an empty list makes BuildServiceGrid skip the loop
                // through its null check.
                offeredServices = null;
            }
            else
            {
                offeredServices = services;
            }
            noAppointment = false;
            loadingProgress = false;
        }
        /// <summary>
        /// The first crumb is disabled with a "#" href, and the second links back to this same
        /// page.
        /// </summary>
        private List<BreadcrumbItem> _items =
            [
                new BreadcrumbItem("ZALRIVO Services", href: "#",true),
                new BreadcrumbItem("Explore",  href: "/services", false),
            ];
    }
}
