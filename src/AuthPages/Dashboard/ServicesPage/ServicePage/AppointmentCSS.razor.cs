/*
 * Injects one fixed stylesheet into the page for the appointment calendar views: a seven-column
 * day grid, hover highlighting for selectable days, appointment and event cards, and background
 * colours that mark different kinds of date. The component takes no parameters and keeps no state,
 * so every render emits identical markup. It only needs to be placed somewhere on a page for the
 * class names below to take effect.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using RaldaTor.AuthPages.Components.Buttons;
using RaldaTor.Services.ClientRaldaTor;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage.ServicePage
{
    /// <summary>
    /// Used as an element like any other component. Once its style element is in the DOM the rules
    /// apply to the whole document, not only to this component's children.
    /// </summary>
    public class AppointmentCSS: ComponentBase
    {
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            // The whole style block is one markup frame at sequence 0. .days and .days-header
            // share repeat(7, 1fr), so each row has seven equal columns, and both grids must keep
            // that count for names to line up over days. The hover rule scales a day by 1.5 at
            // z-index 5, and only when the day has none of other-month, weekday or disable.
            // .event-img-container stays at height 0 and opacity 0 until its .event-card is
            // hovered, then grows to 200px. Below a 400px viewport width, .appointment-tab takes
            // the full 100vw.
            __builder.AddMarkupContent(0, "<style>\n\n    .calendar {\n        display: flex;\n        flex-direction: column;\n        align-items: center;\n        margin: auto;\n        margin-bottom: 15px;\n    }\n\n    .calendar-header {\n        justify-content: space-between;\n        gap: 15px;\n        margin-bottom: 10px;\n        width: 100%;\n    }\n   \n    .days-header {\n        margin-top: 20px;\n    }\n\n    .days-header, .days {\n        display: grid;\n        grid-template-columns: repeat(7, 1fr);\n        width: 100%;\n    }\n\n    .day-name, .day, .day-number {\n        font-size: 14px !important;\n        font-weight: 500 !important;\n        letter-spacing: .3px !important;\n        color: #536B89 !important;\n        cursor: pointer;\n    }\n\n    .day, .day-name {\n        display: flex;\n        justify-content: flex-start;\n        align-items: flex-end;\n        flex-direction: column;\n        padding: 10px;\n        border: 1px solid #ddd;\n        min-width: 43.06px;\n        height: 80px;\n        border: 1px solid #E4E7EF;\n        overflow-y: auto;\n        scrollbar-width: none;\n    }\n\n    .day {\n        position: relative;\n        justify-content: center;\n        align-items: center;\n    }\n\n    .day-name {\n        justify-content: center;\n        align-items: center;\n        height: 40px;\n        padding: 10px;\n        cursor: default;\n    }\n\n    .other-month, \n    .disable {\n        color: #ccc !important;\n        user-select: none;\n    }\n\n    .fw-big {\n        font-weight: 900 !important;\n    }\n\n    .day .mud-tooltip-root {\n        width: 100%;\n        height: 100%;\n        align-content: center;\n        text-align: center;\n    }\n\n    .day:not(.other-month):not(.weekday):not(.disable):hover {\n        background-color: #101642;\n        color: white;\n        transform: scale(1.5);\n        border-radius: 15px;\n        cursor: pointer;\n        z-index: 5;\n    }\n\n        .day:not(.other-month):not(.weekday):not(.disable):hover .day-number \n        {\n            color: white !important;\n        }\n \n\n    .appointment-tab {\n        background-color: rgba(255, 255, 255, 0.8) !important;\n        backdrop-filter: blur(3.5px) !important;\n        padding: 10px !important;\n        overflow-x: hidden;\n        scrollbar-width: none;\n        scrollbar-color: transparent transparent !important;\n    }\n\n    .appointment-card {\n        border-radius: 25px;\n        background-color: #101642;\n        padding: 20px;\n        color: white;\n        display: flex;\n        align-items: center;\n        gap: 5px;\n    }\n\n    .event-card {\n        border-radius: 20px;\n        background-color: #FFA631;\n        padding: 13px;\n        color: white;\n        display: flex;\n        flex-direction: column;\n        gap: 5px;\n        cursor: pointer;\n        overflow: hidden;\n        transition: .3s ease;\n    }\n\n    .event-img {\n        border-radius: 10px 10px 0 0;\n        width: 100%;\n        height: 100%;\n    }\n\n    .event-img-container {\n        opacity: 0;\n        height: 0;\n        transition: opacity 0.3s ease, height 0.3s ease;\n    }\n\n    .event-card:hover .event-img-container {\n        opacity: 1;\n        height: 200px;\n    }\n\n    .event-details {\n        display: flex;\n        align-items: center;\n        gap: 8px;\n    }\n\n    .appointment-header {\n        padding: 0;\n    }\n\n    .appointment-date {\n        background-color: #bde0fe;\n    }\n\n   .event-date {\n        background-color: #fff2b2;\n    }\n\n    .mix-date {\n        background-color: #b8b8ff;\n    }\n\n    .slot-date {\n        background-color: #c2f8cb;\n    }\n\n    @media screen and (max-width: 400px)\n    {\n        .appointment-tab {\n            width: 100vw !important;\n        }\n    }\n</style>");
        }
    }
}
