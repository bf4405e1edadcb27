/*
 * Renders the calendar's stylesheet into the page as a style element built from one constant
 * string, with no parameters or state. The rules lay the days out in a seven-column grid of 50px
 * cells and colour each cell by the state classes it carries. The code that builds the calendar
 * markup therefore controls how a day looks only through which of these class names it adds. A
 * style element applies to the whole document, so the rules reach every matching element while
 * this component is rendered.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace RaldaTor.AuthPages.Components.CssOverride
{
    public partial class CalendarCSS : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// Hover shading applies only to a calendar-day that carries none of disable, weekday,
        /// other-month, available or available-slot. Days with available or available-slot use
        /// their own hover colours further down instead. Text is greyed on any calendar-day lacking
        /// all of available, available-slot, paid-appointment and weekday, so a plain day shows
        /// grey until one of those classes is added. Below a 450px viewport the media query comes
        /// last with equal specificity, so it replaces the calendar's fit-content width with 100%.
        /// </summary>
        private const string CalendarStyle = """
            <style>
                .calendar {
                    width: fit-content; /* Adjust as needed */
                    padding: 10px;
                    font-family: Arial, sans-serif;
                    border-radius: 15px;
                    border: 1px solid #f8f9fa;
                }

                .calendar-header {
                    display: flex;
                    justify-content: space-between;
                    align-items: center;
                    margin-bottom: 10px;
                }

                .calendar-body {
                    display: grid;
                    grid-template-columns: repeat(7, 1fr); /* 7 columns for days of the week */
                    gap: 5px;
                    width: fit-content;
                    height: fit-content;
                }

                .calendar-day {
                    width: 50px;
                    height: 50px;
                    text-align: center;
                    display: flex;
                    align-items: center;
                    justify-content: center;
                    transition: .2s ease;
                    border-radius: 8px;
                    overflow: hidden;
                    cursor: pointer;
                }

                    .calendar-day:not(.disable):not(.weekday):not(.other-month):not(.available):not(.available-slot):hover {
                        background-color: #b7b9c6;
                    }

                    .calendar-day:not(.available):not(.available-slot):not(.paid-appointment):not(.weekday),
                    .other-month,
                    .disable {
                        color: #ccc;
                    }


                .today {
                    background-color: #101642;
                    color: white;
                    display: flex;
                    align-items: center;
                    justify-content: center;
                    width: inherit;
                    height: inherit;
                }

                .calendar-week {
                    display: flex;
                }

                .calendar-day-header {
                    display: flex;
                }

                .fw-big {
                    font-weight: 900;
                }

                .available-slot {
                    background-color: #ffccd5;
                    color: #ff4d6d;
                    transition: .2s ease;
                }

                    .available-slot:hover {
                        background-color: #ff686b;
                        color: #FFFFFF;
                    }

                .available,
                .selectedDate {
                    background-color: #a5ffd6;
                    color: #1acaad;
                    transition: .2s ease;
                }

                    .available:hover,
                    .selectedDate:hover {
                        background-color: #84dcc6;
                        color: #FFFFFF;
                    }

                    @media screen and (max-width: 450px)
                    {
                        .calendar {
                            width: 100%;
                        }
                    }
            </style>
            """;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The markup is inserted unencoded, so the browser parses the style tags rather than
            // showing them as text.
            builder.AddMarkupContent(0, CalendarStyle);
        }
    }
}
