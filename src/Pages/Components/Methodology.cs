/*
 * Draws a fixed, non-interactive diagram of four labelled cards joined by arrow images into a
 * loop: Learn → Plan → Implement → Improve → back to Learn. It has no parameters, fields or state,
 * so every render produces the same tree. Nine grid items are emitted in source order and fill
 * three rows because each row's widths add up to the same total. Cards and arrows each carry their
 * own animation, delay and stacking values. These are set so the cards appear first and the arrows
 * then follow the loop in order.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RaldaTor.Pages.Components
{
    /// <summary>
    /// Renders the four-step method as a ring of cards on a MudGrid with 12 columns. There are
    /// three visual rows: Learn and Plan on top, then a row holding only the vertical arrows, then
    /// Improve and Implement. Arrows sit between the cards in each row.
    /// </summary>
    public class Methodology : ComponentBase
    {
        /// <summary>
        /// Each builder call passes a constant sequence number, and these run upward from 0 to 132
        /// across all nested fragments. Blazor matches frames between renders by these numbers. Any
        /// element added later needs its own unused number placed in source order, not a computed
        /// value.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // The grid uses 12 columns. Every row below adds up to 5+2+5 = 12 at xs and 4+3+4 = 11
            // at lg. At lg the spare column is shared out by the grid's justify-center class, so
            // the three rows stay centered over each other.
            __builder.OpenComponent<MudBlazor.MudGrid>(0);
            __builder.AddComponentParameter(1, "Class", "method-card d-flex align-center justify-center");
            // The child content emits items strictly in visual order. Swapping any two items,
            // including the empty spacer, would move a card or arrow to another slot in the loop.
            __builder.AddAttribute(2, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // The Learn card is the top-left corner of the loop. Its width, 5 at xs and 4 at
                // lg, must match the item below it in the arrow row so the up arrow lines up
                // beneath it.
                __builder2.OpenComponent<MudBlazor.MudItem>(3);
                __builder2.AddComponentParameter(4, "xs", (object)5);
                __builder2.AddComponentParameter(5, "lg", (object)4);
                __builder2.AddComponentParameter(6, "Class", (object)"d-flex flex-column px-lg-0 px-12 py-8 align-center justify-center rounded-lg");
                // The four cards get z-index 8, 7, 6 and 5, and the arrow items and images get 4
                // down to 1. Where an arrow overlaps a card during its animation, the card is
                // meant to stay in front.
                __builder2.AddComponentParameter(7, "Style", (object)"background-color: #002760; color: white; z-index: 8;");
                // The Learn card has no delay attribute, so it zooms in first. Plan and Implement
                // follow at 100, then Improve at 200.
                __builder2.AddComponentParameter(8, "data-aos", "zoom-in");
                __builder2.AddAttribute(9, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    // Card icons are 80 wide, slightly smaller than the 85 used for every arrow
                    // image.
                    __builder3.OpenComponent<MudBlazor.MudImage>(10);
                    __builder3.AddComponentParameter(11, "Width", (object)80);
                    __builder3.AddComponentParameter(12, "Class", "method-img");
                    __builder3.AddComponentParameter(13, "Src", "./images/landing-page-asset/learning.png");
                    __builder3.CloseComponent();
                    // The markup content calls between components only add whitespace text. They
                    // do not affect the grid layout.
                    __builder3.AddMarkupContent(14, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(15);
                    __builder3.AddComponentParameter(16, "Typo", (object)MudBlazor.Typo.h6);
                    __builder3.AddComponentParameter(17, "Class", "fw-bold text-white");
                    __builder3.AddAttribute(18, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(19, "Learn");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(20, "\n\n    ");
                // The narrow middle column of the top row, width 2 at xs and 3 at lg, holds the
                // arrow from Learn to Plan.
                __builder2.OpenComponent<MudBlazor.MudItem>(21);
                __builder2.AddComponentParameter(22, "Class", "d-flex flex-column align-center justify-center");
                __builder2.AddComponentParameter(23, "Style", "z-index: 4");
                __builder2.AddComponentParameter(24, "xs", (object)2);
                __builder2.AddComponentParameter(25, "lg", (object)3);
                __builder2.AddAttribute(26, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudImage>(27);
                    __builder3.AddComponentParameter(28, "data-aos", "fade-right");
                    // At a delay of 200 this arrow is the first of the four to appear. The delays
                    // then rise around the loop: right 200, down 600, left 1100, up 1900. The
                    // arrows therefore trace the cycle clockwise once the cards are in place.
                    __builder3.AddComponentParameter(29, "data-aos-delay", "200");
                    __builder3.AddComponentParameter(30, "Width", (object)85);
                    __builder3.AddComponentParameter(31, "Class", "method-arrow");
                    __builder3.AddComponentParameter(32, "Src", "./images/landing-page-asset/right-arrow.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(33, "\n    ");
                // The Plan card is the top-right corner. Its column width must match the down
                // arrow and the Implement card beneath it.
                __builder2.OpenComponent<MudBlazor.MudItem>(34);
                __builder2.AddComponentParameter(35, "xs", (object)5);
                __builder2.AddComponentParameter(36, "lg", (object)4);
                __builder2.AddComponentParameter(37, "Class", (object)"d-flex flex-column px-lg-0 px-12 py-8 align-center justify-center rounded-lg");
                __builder2.AddComponentParameter(38, "Style", (object)"background-color: #002760; color: white; z-index: 7;");
                __builder2.AddComponentParameter(39, "data-aos", "zoom-in");
                __builder2.AddComponentParameter(40, "data-aos-delay", "100");
                __builder2.AddAttribute(41, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudImage>(42);
                    __builder3.AddComponentParameter(43, "Width", (object)80);
                    __builder3.AddComponentParameter(44, "Class", "method-img");
                    __builder3.AddComponentParameter(45, "Src", "./images/landing-page-asset/planning.png");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(46, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(47);
                    __builder3.AddComponentParameter(48, "Typo", (object)MudBlazor.Typo.h6);
                    __builder3.AddComponentParameter(49, "Class", "fw-bold text-white");
                    __builder3.AddAttribute(50, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(51, "Plan");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(52, "\n\n\n    ");
                // The middle row holds only arrows. Its first item sits under Learn and above
                // Improve, and its up arrow closes the loop from Improve back to Learn.
                __builder2.OpenComponent<MudBlazor.MudItem>(53);
                __builder2.AddComponentParameter(54, "xs", (object)5);
                __builder2.AddComponentParameter(55, "lg", (object)4);
                __builder2.AddComponentParameter(56, "Class", (object)"d-flex justify-content-center align-items-center");
                __builder2.AddAttribute(57, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudImage>(58);
                    __builder3.AddComponentParameter(59, "data-aos", "fade-up");
                    __builder3.AddComponentParameter(60, "Style", "z-index: 1");
                    // With a delay of 1900 this is the last element to animate, and it completes
                    // the loop.
                    __builder3.AddComponentParameter(61, "data-aos-delay", "1900");
                    __builder3.AddComponentParameter(62, "Width", (object)85);
                    __builder3.AddComponentParameter(63, "Class", "method-arrow");
                    __builder3.AddComponentParameter(64, "Src", "./images/landing-page-asset/up-arrow.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(65, "\n    ");
                // This empty item has no content but keeps the column widths of the middle row.
                // Without it, the down arrow would slide left into the centre column instead of
                // sitting under Plan.
                __builder2.OpenComponent<MudBlazor.MudItem>(66);
                __builder2.AddComponentParameter(67, "xs", (object)2);
                __builder2.AddComponentParameter(68, "lg", (object)3);
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(69, "\n    ");
                // The down arrow sits under Plan and leads to Implement directly below it. It is
                // the second arrow in the sequence, at a delay of 600.
                __builder2.OpenComponent<MudBlazor.MudItem>(70);
                __builder2.AddComponentParameter(71, "xs", (object)5);
                __builder2.AddComponentParameter(72, "lg", (object)4);
                __builder2.AddComponentParameter(73, "Class", (object)"d-flex justify-content-center align-items-center");
                __builder2.AddAttribute(74, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudImage>(75);
                    __builder3.AddComponentParameter(76, "data-aos", "fade-down");
                    __builder3.AddComponentParameter(77, "data-aos-delay", "600");
                    __builder3.AddComponentParameter(78, "Width", (object)85);
                    __builder3.AddComponentParameter(79, "Class", "method-arrow");
                    __builder3.AddComponentParameter(80, "Style", "z-index: 3");
                    __builder3.AddComponentParameter(81, "Src", "./images/landing-page-asset/down-arrow.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(82, "\n\n    ");
                // Improve is placed bottom-left even though it is the last step. The loop runs
                // clockwise, so after Implement on the right the flow comes back leftwards to
                // Improve and then up to Learn.
                __builder2.OpenComponent<MudBlazor.MudItem>(83);
                __builder2.AddComponentParameter(84, "xs", (object)5);
                __builder2.AddComponentParameter(85, "lg", (object)4);
                __builder2.AddComponentParameter(86, "Class", (object)"d-flex flex-column px-lg-0 px-12 py-8 align-center justify-center rounded-lg");
                __builder2.AddComponentParameter(87, "Style", (object)"background-color: #002760; color: white; z-index: 6;");
                __builder2.AddComponentParameter(88, "data-aos", "zoom-in");
                __builder2.AddComponentParameter(89, "data-aos-delay", "200");
                __builder2.AddAttribute(90, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudImage>(91);
                    __builder3.AddComponentParameter(92, "Width", (object)80);
                    __builder3.AddComponentParameter(93, "Class", "method-img");
                    __builder3.AddComponentParameter(94, "Src", "./images/landing-page-asset/efficacy.png");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(95, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(96);
                    __builder3.AddComponentParameter(97, "Typo", (object)MudBlazor.Typo.h6);
                    __builder3.AddComponentParameter(98, "Class", "fw-bold text-white");
                    __builder3.AddAttribute(99, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(100, "Improve");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(101, "\n\n    ");
                // This arrow item sets its z-index on the grid item itself rather than on the
                // image, as the top-row arrow does. This keeps it below all four cards.
                __builder2.OpenComponent<MudBlazor.MudItem>(102);
                __builder2.AddComponentParameter(103, "xs", (object)2);
                __builder2.AddComponentParameter(104, "lg", (object)3);
                __builder2.AddComponentParameter(105, "Style", (object)"z-index: 2");
                __builder2.AddComponentParameter(106, "Class", (object)"d-flex flex-column align-center justify-center");
                __builder2.AddAttribute(107, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudImage>(108);
                    __builder3.AddComponentParameter(109, "data-aos", "fade-left");
                    // At a delay of 1100 it appears after the down arrow and before the up arrow,
                    // carrying the flow from Implement to Improve.
                    __builder3.AddComponentParameter(110, "data-aos-delay", "1100");
                    __builder3.AddComponentParameter(111, "Width", (object)85);
                    __builder3.AddComponentParameter(112, "Class", "method-arrow");
                    __builder3.AddComponentParameter(113, "Src", "./images/landing-page-asset/left-arrow.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(114, "\n\n    ");
                // The Implement card is the bottom-right corner, under Plan and the down arrow. It
                // has the lowest card z-index, 5.
                __builder2.OpenComponent<MudBlazor.MudItem>(115);
                __builder2.AddComponentParameter(116, "xs", (object)5);
                __builder2.AddComponentParameter(117, "lg", (object)4);
                __builder2.AddComponentParameter(118, "Class", (object)"d-flex flex-column px-lg-0 px-12 py-8 align-center justify-center rounded-lg");
                __builder2.AddComponentParameter(119, "Style", (object)"background-color: #002760; color: white; z-index: 5;");
                __builder2.AddComponentParameter(120, "data-aos", "zoom-in");
                __builder2.AddComponentParameter(121, "data-aos-delay", "100");
                __builder2.AddAttribute(122, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudImage>(123);
                    __builder3.AddComponentParameter(124, "Width", (object)80);
                    __builder3.AddComponentParameter(125, "Class", "method-img");
                    __builder3.AddComponentParameter(126, "Src", "./images/landing-page-asset/implementation.png");
                    __builder3.CloseComponent();
                    __builder3.AddMarkupContent(127, "\n        ");
                    __builder3.OpenComponent<MudBlazor.MudText>(128);
                    __builder3.AddComponentParameter(129, "Typo", (object)MudBlazor.Typo.h6);
                    __builder3.AddComponentParameter(130, "Class", "fw-bold text-white");
                    __builder3.AddAttribute(131, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(132, "Implement");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            // Closing the grid ends the tree. Each OpenComponent above has exactly one matching
            // CloseComponent, and the builder needs that balance.
            __builder.CloseComponent();
        }
    }
}
