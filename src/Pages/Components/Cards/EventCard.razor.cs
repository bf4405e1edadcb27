/*
 * Renders a card for one event: the event image in one grid column, and the title, a schedule
 * line, the description and a "Join Event" button in the other. Every displayed value comes from
 * the Event parameter. The schedule line shows either a weekly recurrence or a calendar date,
 * depending on the event's recurrence type. Clicking the button passes the event's link to
 * OpenInNewTab, which asks the browser, through JS interop, to open it in a new tab.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using RaldaTor.Shared.DTOs.EventsDTO;

namespace RaldaTor.Pages.Components.Cards
{
    public class EventCard : ComponentBase
    {
        /// <summary>
        /// Source of every value on the card. The render reads its members directly without a null
        /// check, so a parent must set it before the first render.
        /// </summary>
        [Parameter]
        public GetEventsDTO? Event { get; set; }

        /// <summary>
        /// Browser interop handle. It is used only by OpenInNewTab.
        /// </summary>
        [Inject]
        private IJSRuntime JSRuntime { get; set; } = null!;

        #region Functions

        /// <summary>
        /// Invokes the browser's global open function with the "_blank" target, so the URL opens in
        /// a new tab or window. InvokeVoidAsync discards whatever the browser returns; a failed
        /// interop call surfaces as an exception from this await.
        /// </summary>
        private async Task OpenInNewTab(string url)
        {
            await JSRuntime.InvokeVoidAsync("open", url, "_blank");
        }

        #endregion

        /// <summary>
        /// Each sequence number stays constant for its position in the tree so the renderer can
        /// match nodes between renders. The two schedule branches use separate numbers (36–37 and
        /// 38–39), so switching recurrence type replaces the span instead of patching it.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // A global style block written out with every card, so a page with several cards
            // repeats it. Below 958px wide, the photo widens to 100% and drops to 300px high, and
            // the title shrinks to 18px.
            __builder.AddMarkupContent(0, "<style>\n    .event-photo {\n        width: 80%;\n        height: 500px;\n        margin: auto;\n        border-radius: 30px 0 30px 0;\n        transition: transform 0.2s ease-in-out;\n    }\n\n    .event-photo:hover {\n         transform: translate(-5px, -5px); \n    }\n    \n    .event-title {\n        color: #FFFFFF;\n        font-weight: 500;\n    }\n    .event-subtitle, .event-date {\n        font-size: 16px;\n        color: #DDDDDD;\n    }\n    .event-date span {\n        font-weight: 600;\n    }\n    .event-button\n    {\n        background-color: #101642 !important;\n        color: white;\n        border-radius: 20px 0 20px 0;\n        padding: 12px 24px;\n        font-weight: bold;\n        margin-top: 20px;\n        box-shadow: 0.3em 0.3em 0 0 #FFA63a, inset 0.3em 0.3em 0 0 #FFA63a;\n    }\n\n    .event-button:hover {\n            box-shadow: 0 0 0 0 #FFA63a, inset 6em 3.5em 0 0 #FFA63a;\n    }\n     @media (max-width: 958px) {\n        .event-photo {\n            width: 100%;\n            height: 300px;\n        }\n\n        .event-title {\n            font-size: 18px !important;\n        }\n     }\n</style>\n\n");
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "Class", "event-card pa-3 md-pa-2");
            __builder.OpenComponent<MudBlazor.MudGrid>(3);
            __builder.AddComponentParameter(4, "Style", "height: fit-content");
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)((__builder2) => {
                __builder2.OpenComponent<MudBlazor.MudItem>(6);
                // On the 12-column grid the photo spans the full row at small sizes and half the
                // row (6) from medium up.
                __builder2.AddComponentParameter(7, "sm", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                __builder2.AddComponentParameter(8, "md", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(6)));
                __builder2.AddComponentParameter(9, "Class", "d-flex justify-content-center align-content-center title");
                __builder2.AddComponentParameter(10, "data-aos", "fade-up");
                __builder2.AddAttribute(11, "ChildContent", (RenderFragment)((__builder3) => {
                    __builder3.OpenComponent<MudBlazor.MudImage>(12);
                    __builder3.AddComponentParameter(13, "Class", "event-photo");
                    __builder3.AddComponentParameter(14, "ObjectFit", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.ObjectFit>((MudBlazor.ObjectFit.Contain))));
                    // The null-forgiving operator only silences the nullable warning; a null
                    // ImgUrl is still passed through as the source.
                    __builder3.AddComponentParameter(15, "Src", global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Event.ImgUrl)!);
                    __builder3.AddComponentParameter(16, "Alt", "Event Publication material");
                    __builder3.CloseComponent();
                }
                ));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(17, "\n        ");
                __builder2.OpenComponent<MudBlazor.MudItem>(18);
                __builder2.AddComponentParameter(19, "sm", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(12)));
                // From medium up the text column takes 5 columns, so with the photo's 6 the row
                // uses 11 of 12.
                __builder2.AddComponentParameter(20, "md", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(5)));
                __builder2.AddComponentParameter(21, "data-aos", "fade-up");
                // Delays this column's fade-up by 50 relative to the photo column, which has no
                // delay attribute.
                __builder2.AddComponentParameter(22, "data-aos-delay", "50");
                __builder2.AddAttribute(23, "ChildContent", (RenderFragment)((__builder3) => {
                    __builder3.OpenElement(24, "div");
                    __builder3.OpenComponent<MudBlazor.MudText>(25);
                    __builder3.AddComponentParameter(26, "Class", "event-title title");
                    __builder3.AddComponentParameter(27, "Typo", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Typo>((MudBlazor.Typo.h4))));
                    __builder3.AddAttribute(28, "ChildContent", (RenderFragment)((__builder4) => {
                        __builder4.AddContent(29, Event.Title);
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(30, "\n                ");
                    __builder3.OpenElement(31, "div");
                    __builder3.AddAttribute(32, "class", "d-flex align-center gap-5 pt-5");
                    __builder3.OpenComponent<MudBlazor.MudText>(33);
                    __builder3.AddComponentParameter(34, "Class", "event-date");
                    __builder3.AddAttribute(35, "ChildContent", (RenderFragment)((__builder4) => {
                        {
                            // Weekly events show "Every <RecurrenceDay> | <time>". Every other
                            // recurrence type falls to the Date branch below.
                            if (Event.RecurrenceType == RaldaTor.Shared.Enum.EventRecurrenceType.Weekly)
                            {
                                __builder4.OpenElement(36, "span");
                                __builder4.AddContent(37, $"Every {Event.RecurrenceDay} | {RaldaTor.Utilities.Helpers.FormatTime(Event.Time)}");
                                __builder4.CloseElement();
                            }
                            else
                            {
                                __builder4.OpenElement(38, "span");
                                // The "MMMM dd, yyyy" format gives the full month name, a
                                // zero-padded day and a four-digit year. The month name follows
                                // the current culture because no format provider is given.
                                __builder4.AddContent(39, Event.Date.ToString("MMMM dd, yyyy") + " | " + RaldaTor.Utilities.Helpers.FormatTime(Event.Time));
                                __builder4.CloseElement();
                            }
                        }
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(40, "\n                ");
                    __builder3.OpenElement(41, "div");
                    __builder3.AddAttribute(42, "class", "pt-2");
                    __builder3.OpenComponent<MudBlazor.MudHidden>(43);
                    // The description is wrapped in MudHidden at the extra-small breakpoint, so
                    // very narrow screens show only the title, the schedule and the button.
                    __builder3.AddComponentParameter(44, "Breakpoint", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Breakpoint>((MudBlazor.Breakpoint.Xs))));
                    __builder3.AddAttribute(45, "ChildContent", (RenderFragment)((__builder4) => {
                        __builder4.OpenComponent<MudBlazor.MudText>(46);
                        __builder4.AddComponentParameter(47, "Class", "event-subtitle");
                        // pre-wrap keeps the line breaks and runs of spaces in the description
                        // text instead of collapsing them.
                        __builder4.AddComponentParameter(48, "Style", "white-space: pre-wrap");
                        __builder4.AddAttribute(49, "ChildContent", (RenderFragment)((__builder5) => {
                            __builder5.AddContent(50, Event.Description);
                        }
                        ));
                        __builder4.CloseComponent();
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                    __builder3.AddMarkupContent(51, "\n                ");
                    __builder3.OpenComponent<MudBlazor.MudButton>(52);
                    __builder3.AddComponentParameter(53, "Variant", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<MudBlazor.Variant>((MudBlazor.Variant.Filled))));
                    // The lambda reads Event.Link when the button is clicked, not at render time.
                    // Creating the callback with this as receiver makes the component re-render
                    // after the click has been handled.
                    __builder3.AddComponentParameter(54, "OnClick", (global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<MouseEventArgs>>(EventCallback.Factory.Create<MouseEventArgs>(this, () => OpenInNewTab(Event.Link)))));
                    __builder3.AddComponentParameter(55, "Class", "event-button");
                    __builder3.AddAttribute(56, "ChildContent", (RenderFragment)((__builder4) => {
                        __builder4.AddContent(57, "Join Event");
                    }
                    ));
                    __builder3.CloseComponent();
                    __builder3.CloseElement();
                }
                ));
                __builder2.CloseComponent();
            }
            ));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
