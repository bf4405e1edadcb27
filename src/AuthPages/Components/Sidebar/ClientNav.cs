/*
 * Renders the sidebar menu for users in the CLIENT role. An AuthorizeView wraps a divider, a
 * Dashboard link and a row of MudNavGroup sections: Business, Services, Invoice, Availed Services
 * and Payments. SidebarLabel headings sit before the Services and Invoice groups. The whole menu
 * lives in the Authorized fragment, so nothing renders for anyone outside that role. The only
 * member is BuildRenderTree, and the component reads nothing from the authentication context
 * beyond the role check that AuthorizeView performs.
 */
using MudBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;

namespace RaldaTor.AuthPages.Components.Sidebar
{
    /// <summary>
    /// Has no fields or parameters, so every render produces the same menu; only the user's roles,
    /// checked by AuthorizeView, decide whether it appears.
    /// </summary>
    public class ClientNav : ComponentBase
    {
        /// <summary>
        /// Each Open/Add call takes a constant sequence number, and the numbers keep rising through
        /// the nested lambdas, from 0 to 68. This lets the renderer match each frame with the same
        /// frame from the previous render when it diffs. New entries need fresh numbers, kept
        /// unique and in source order, so the diff can update frames in place.
        /// </summary>
        protected override void BuildRenderTree (Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // AuthorizeView reads a cascading Task<AuthenticationState>, so an
            // authentication-state cascade must exist above this component. Because only
            // Authorized is supplied, nothing renders while authorization is pending or when it
            // fails.
            __builder.OpenComponent<global::Microsoft.AspNetCore.Components.Authorization.AuthorizeView>(0);
            // Roles takes a comma-separated list; with the single value CLIENT the user must hold
            // that role, while a value such as "CLIENT,ADMIN" would show the menu to members of
            // either.
            __builder.AddComponentParameter(1, "Roles", (object)"CLIENT");
            // The fragment receives the AuthenticationState as context but never reads it;
            // AuthorizeView re-renders when the cascaded state changes, so the menu can appear or
            // disappear without reloading the page.
            __builder.AddAttribute(2, "Authorized", (global::Microsoft.AspNetCore.Components.RenderFragment<global::Microsoft.AspNetCore.Components.Authorization.AuthenticationState>)((context) => (__builder2) => {
                // The menu opens with a divider; its margin classes space it from whatever the
                // sidebar renders before this component.
                __builder2.OpenComponent<global::MudBlazor.MudDivider>(3);
                __builder2.AddComponentParameter(4, "Class", (object)"mt-5 mb-5");
                __builder2.AddComponentParameter(5, "Style", (object)"border-color: #92A9CB");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(6, "\n\n        ");
                __builder2.OpenComponent<global::MudBlazor.MudNavLink>(7);
                __builder2.AddComponentParameter(8, "Href", (object)"/dashboard");
                // NavLinkMatch.All marks Dashboard active only when the path equals /dashboard.
                // The other links keep MudNavLink's default prefix matching, under which a path
                // like /dashboard/settings would also highlight Dashboard.
                __builder2.AddComponentParameter(9, "Match", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch>((global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch)(global::Microsoft.AspNetCore.Components.Routing.NavLinkMatch.All)));
                // Icon takes raw SVG child markup rather than an icon name; TypeCheck only
                // enforces at compile time that the value is a string and returns it unchanged.
                __builder2.AddComponentParameter(10, "Icon", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.1,0,2-0.9,2-2V5C21,3.9,20.1,3,19,3z M19,19h-1.73L19,17.27V19z M19,16 h-0.85l-3,3h-1.62l3-3h-2.12l-3,3H9.8l3-3h-2.12l-3,3H5.84l3-3H6.72L5,17.72V5h14V16z\"/><polygon points=\"10.67,11 12.67,13 17.75,7.91 16.34,6.5 12.67,10.17 10.67,8.17 6.25,12.59 7.66,14\"/></g></g>")));
                __builder2.AddAttribute(11, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddContent(12, "Dashboard");
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(13, "\n        ");
                // A MudNavGroup shows its ChildContent links under a title and icon; Business
                // holds a single link to /business.
                __builder2.OpenComponent<global::MudBlazor.MudNavGroup>(14);
                __builder2.AddComponentParameter(15, "Title", (object)"Business");
                __builder2.AddComponentParameter(16, "Icon", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("<g><rect fill=\"none\" height=\"24\" width=\"24\"/><g><path d=\"M19,3H5C3.9,3,3,3.9,3,5v14c0,1.1,0.9,2,2,2h14c1.1,0,2-0.9,2-2V5C21,3.9,20.1,3,19,3z M19,19H5V5h14V19z\"/><rect height=\"5\" width=\"2\" x=\"7\" y=\"12\"/><rect height=\"10\" width=\"2\" x=\"15\" y=\"7\"/><rect height=\"3\" width=\"2\" x=\"11\" y=\"14\"/><rect height=\"2\" width=\"2\" x=\"11\" y=\"10\"/></g></g>")));
                __builder2.AddAttribute(17, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudNavLink>(18);
                    __builder3.AddComponentParameter(19, "Href", (object)"/business");
                    __builder3.AddAttribute(20, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(21, "Manage");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(22, "\n\n        ");
                // SidebarLabel receives only a Title and is placed between groups, so moving it
                // changes which groups follow that heading.
                __builder2.OpenComponent<global::RaldaTor.AuthPages.Components.Sidebar.SidebarLabel>(23);
                __builder2.AddComponentParameter(24, "Title", (object)"Offered Services");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(25, "\n\n        ");
                __builder2.OpenComponent<global::MudBlazor.MudNavGroup>(26);
                __builder2.AddComponentParameter(27, "Title", (object)"Services");
                __builder2.AddComponentParameter(28, "Icon", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M16.66 4.52l2.83 2.83-2.83 2.83-2.83-2.83 2.83-2.83M9 5v4H5V5h4m10 10v4h-4v-4h4M9 15v4H5v-4h4m7.66-13.31L11 7.34 16.66 13l5.66-5.66-5.66-5.65zM11 3H3v8h8V3zm10 10h-8v8h8v-8zm-10 0H3v8h8v-8z\"/>")));
                __builder2.AddAttribute(29, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudNavLink>(30);
                    __builder3.AddComponentParameter(31, "Href", (object)"/services");
                    __builder3.AddAttribute(32, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(33, "Explore");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(34, " \n\n        ");
                // The BILLINGS heading is followed by three groups, Invoice, Availed Services and
                // Payments, running to the end of the fragment.
                __builder2.OpenComponent<global::RaldaTor.AuthPages.Components.Sidebar.SidebarLabel>(35);
                __builder2.AddComponentParameter(36, "Title", (object)"BILLINGS");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(37, "\n        ");
                __builder2.OpenComponent<global::MudBlazor.MudNavGroup>(38);
                __builder2.AddComponentParameter(39, "Title", (object)"Invoice");
                __builder2.AddComponentParameter(40, "Icon", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M19.5 3.5L18 2l-1.5 1.5L15 2l-1.5 1.5L12 2l-1.5 1.5L9 2 7.5 3.5 6 2 4.5 3.5 3 2v20l1.5-1.5L6 22l1.5-1.5L9 22l1.5-1.5L12 22l1.5-1.5L15 22l1.5-1.5L18 22l1.5-1.5L21 22V2l-1.5 1.5zM19 19.09H5V4.91h14v14.18zM6 15h12v2H6zm0-4h12v2H6zm0-4h12v2H6z\"/>")));
                __builder2.AddAttribute(41, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudNavLink>(42);
                    // Three groups label their only link Manage (Business, Invoice, Payments), so
                    // the group title is what tells these entries apart.
                    __builder3.AddComponentParameter(43, "Href", (object)"/invoice-table");
                    __builder3.AddAttribute(44, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(45, "Manage");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(46, "\n\n        ");
                // Availed Services is the only group with two links, each with its own sequence
                // numbers inside the same ChildContent.
                __builder2.OpenComponent<global::MudBlazor.MudNavGroup>(47);
                __builder2.AddComponentParameter(48, "Title", (object)"Availed Services");
                __builder2.AddComponentParameter(49, "Icon", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("<g><rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M18 6h-2c0-2.21-1.79-4-4-4S8 3.79 8 6H6c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h12c1.1 0 2-.9 2-2V8c0-1.1-.9-2-2-2zm-6-2c1.1 0 2 .9 2 2h-4c0-1.1.9-2 2-2zm6 16H6V8h2v2c0 .55.45 1 1 1s1-.45 1-1V8h4v2c0 .55.45 1 1 1s1-.45 1-1V8h2v12z\"/></g>")));
                __builder2.AddAttribute(50, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudNavLink>(51);
                    __builder3.AddComponentParameter(52, "Href", (object)"/service-table");
                    __builder3.AddAttribute(53, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(54, "Services Table");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(55, "\n            ");
                    __builder3.OpenComponent<global::MudBlazor.MudNavLink>(56);
                    __builder3.AddComponentParameter(57, "Href", (object)"/appointment-table");
                    __builder3.AddAttribute(58, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(59, "Appointment Table");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(60, "\n\n        ");
                __builder2.OpenComponent<global::MudBlazor.MudNavGroup>(61);
                __builder2.AddComponentParameter(62, "Title", (object)"Payments");
                __builder2.AddComponentParameter(63, "Icon", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.String>((global::System.String)("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 4H4c-1.11 0-1.99.89-1.99 2L2 18c0 1.11.89 2 2 2h16c1.11 0 2-.89 2-2V6c0-1.11-.89-2-2-2zm0 14H4v-6h16v6zm0-10H4V6h16v2z\"/>")));
                __builder2.AddAttribute(64, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<global::MudBlazor.MudNavLink>(65);
                    __builder3.AddComponentParameter(66, "Href", (object)"/zalrivo-payment");
                    __builder3.AddAttribute(67, "ChildContent", (global::Microsoft.AspNetCore.Components.RenderFragment)((__builder4) => {
                        __builder4.AddContent(68, "Manage");
                    }
                    ));
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            // Each OpenComponent is paired with a CloseComponent in reverse order of opening. This
            // last close ends the AuthorizeView, and a missing or extra close would leave the
            // frame tree unbalanced.
            __builder.CloseComponent();
        }
    }
}
