/*
 * Renders a testimonial carousel that switches slides through CSS alone. Hidden radio inputs
 * record the current slide, and label elements check a radio when clicked. Sibling selectors in
 * the trailing stylesheet then position each card and dot from whichever radio is checked. The
 * markup renders one card and one dot, both tied to the third radio, which starts checked, so that
 * card sits centered on top. SelectTestimonial updates the C# selection fields, while the visible
 * card is changed in the browser without a re-render.
 */
using Microsoft.AspNetCore.Components;

namespace RaldaTor.Pages.Components
{
    public class Testimonial : ComponentBase
    {
        /// <summary>
        /// Holds the values 1 to 5, the same numbers used in the radio ids t-1 to t-5.
        /// </summary>
        private int[] testimonials = new int[] { 1, 2, 3, 4, 5 };
        /// <summary>
        /// Holds the value selected had before the latest SelectTestimonial call. It is 0 until the
        /// first call.
        /// </summary>
        private int lastSelected;
        /// <summary>
        /// Starts at 3, the same slide as the radio rendered with the checked attribute.
        /// </summary>
        public int selected = 3;

        /// <summary>
        /// Copies the current value into lastSelected before overwriting it. For example, from
        /// selected 3 a call with 5 leaves lastSelected 3 and selected 5. Any int is accepted, with
        /// no check against the five values.
        /// </summary>
        private void SelectTestimonial(int _selected)
        {
            lastSelected = selected;
            selected = _selected;
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.AddMarkupContent(0, @"<div></div>
<div></div>

");
            // The radios, .testimonials and .dots must all be direct children of this wrapper,
            // with the radios first. The ~ combinator only matches later siblings, so moving the
            // inputs after the cards would stop every state rule from matching.
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "class", "slider");
            // The shared name makes the five radios mutually exclusive. The .slider input rule
            // hides them, so users only interact with the labels.
            __builder.AddMarkupContent(3, @"<input type=""radio"" name=""testimonial"" id=""t-1"">
    <input type=""radio"" name=""testimonial"" id=""t-2"">
    <input type=""radio"" name=""testimonial"" id=""t-3"" checked>
    <input type=""radio"" name=""testimonial"" id=""t-4"">
    <input type=""radio"" name=""testimonial"" id=""t-5"">
    ");
            __builder.OpenElement(4, "div");
            __builder.AddAttribute(5, "class", "testimonials");
            // Clicking a label whose for attribute names a radio checks that radio. This card is
            // therefore tied to slide 3, and its position and stacking come from the t-3 rules.
            __builder.OpenElement(6, "label");
            __builder.AddAttribute(7, "class", "item");
            __builder.AddAttribute(8, "for", "t-3");
            // The CSS rule for item images fixes them at 100 by 100 pixels with object-fit cover
            // and a circular border, whatever the source image's shape.
            __builder.OpenComponent<MudBlazor.MudImage>(9);
            __builder.AddComponentParameter(10, "Src", "./images/orchard-co.png");
            __builder.AddComponentParameter(11, "Width", 100);
            __builder.AddComponentParameter(12, "Class", "testimonial-photo rounded-circle");
            __builder.CloseComponent();
            __builder.AddMarkupContent(13, "\n            ");
            __builder.OpenComponent<MudBlazor.MudText>(14);
            __builder.AddComponentParameter(15, "Typo", MudBlazor.Typo.subtitle1);
            __builder.AddComponentParameter(16, "Class", "testimonial-text fw-normal");
            __builder.AddComponentParameter(17, "Style", "color: #002760;");
            __builder.AddAttribute(18, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                // Raw markup is used so the &quot; entities render as quotation marks. The text
                // box is held to 140px high and scrolls with its scrollbar hidden.
                __builder2.AddMarkupContent(19, "\n                &quot; Actually, sobrang laking tulong talaga ng system na gawa ni ZALRIVO. Kasi talagang dito, na ri-realtime monitor na namin. As a CEO, talagang namomonitor ko na real-time yung mga sales ng mga store ko and at the same time, ng mga franchisees ko. Talaga nga namang super dali at super convenient na hindi na namin kailangang ma-stress at mahirapan sa pagmamano-mano ng mga reports, mga inventories namin pagdating sa business namin. &quot;\n            ");
            }));
            __builder.CloseComponent();
            __builder.AddMarkupContent(20, "\n            ");
            __builder.OpenComponent<MudBlazor.MudContainer>(21);
            __builder.AddComponentParameter(22, "Class", "d-flex flex-column justify-center align-content-center ");
            __builder.AddAttribute(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder2 => {
                __builder2.OpenComponent<MudBlazor.MudRating>(24);
                // Shows a fixed five-star value that the user cannot change, since ReadOnly is
                // set.
                __builder2.AddComponentParameter(25, "SelectedValue", 5);
                __builder2.AddComponentParameter(26, "ReadOnly", true);
                __builder2.AddComponentParameter(27, "Class", "m-auto mb-2");
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(28, "\n                ");
                __builder2.OpenComponent<MudBlazor.MudText>(29);
                __builder2.AddComponentParameter(30, "Typo", MudBlazor.Typo.subtitle1);
                __builder2.AddComponentParameter(31, "Class", "fw-bold");
                __builder2.AddComponentParameter(32, "Style", "color: #002760;");
                __builder2.AddAttribute(33, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => {
                    __builder3.AddMarkupContent(34, "Maria Elena Cruz");
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(35, "\n                ");
                __builder2.OpenComponent<MudBlazor.MudText>(36);
                __builder2.AddComponentParameter(37, "Typo", MudBlazor.Typo.subtitle1);
                __builder2.AddComponentParameter(38, "Class", "fw-light");
                __builder2.AddComponentParameter(39, "Style", "color: #002760;");
                __builder2.AddAttribute(40, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)(__builder3 => {
                    __builder3.AddContent(41, "CEO of Orchard Co");
                }));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
            // Closes the label card, then the .testimonials container, in reverse order of
            // opening.
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.AddMarkupContent(42, "\n    ");
            // Holds a single dot for slide 3. The CSS scales the dot for the checked radio to 2
            // and its immediate neighbours to 1.5.
            __builder.AddMarkupContent(43, "<div class=\"dots\"><label for=\"t-3\"></label></div>");
            // Closes the .slider wrapper, so the stylesheet that follows is not a sibling of the
            // radios and needs none of the ~ rules.
            __builder.CloseElement();
            __builder.AddMarkupContent(44, "\n\n\n\n\n");
            // Cards use a ladder of transforms based on distance d from the checked slide: x is
            // 300d pixels, z is -90d, and rotation is 5+10d degrees, with signs mirrored on the
            // left. For example, slide 5 with t-3 checked is d=2: translate3d(600px,0,-180px)
            // rotateY(-25deg) at z-index 2. The checked card keeps no transform, so the flex
            // centering places it in the middle at z-index 4. Below 450px of screen width the
            // cards shrink to 90%.
            __builder.AddMarkupContent(45, @"<style>
    .slider {
        width: 100%;
    }

        .slider input {
            display: none;
        }

    .testimonials {
        display: flex;
        align-items: center;
        justify-content: center;
        position: relative;
        min-height: 480px;
        perspective: 1000px;
        overflow: hidden;
    }

        .testimonials .item {
            width: 450px;
            padding: 30px 40px;
            border-radius: 15px;
            background-color: white;
            position: absolute;
            box-sizing: border-box;
            text-align: center;
            transition: transform 0.4s;
            box-shadow: 0 0 10px rgba(0,0,0,0.3);
            user-select: none;
            cursor: pointer;
        }

            .testimonials .item img {
                width: 100px;
                height: 100px;
                object-fit: cover;
                border-radius: 50%;
                margin-bottom: 20px;
            }

            .testimonials .item .testimonial-text {
                margin-bottom: 20px;
                height: 140px;
                overflow-y: auto; 
                scrollbar-width: none; 
            }

                .testimonials .item .testimonial-text::-webkit-scrollbar {
                    display: none; 
                }
            .testimonials .item h2 {
                font-size: 14px;
            }

    @media only screen and (max-width: 450px) {
        .testimonials .item {
            width: 90%;
        }
    }

    .dots {
        display: flex;
        justify-content: center;
        align-items: center;
    }

        .dots label {
            height: 5px;
            width: 5px;
            border-radius: 50%;
            cursor: pointer;
            background-color: #413B52;
            margin: 7px;
            transition-duration: 0.2s;
        }

    #t-1:checked ~ .dots label[for=""t-1""],
    #t-2:checked ~ .dots label[for=""t-2""],
    #t-3:checked ~ .dots label[for=""t-3""],
    #t-4:checked ~ .dots label[for=""t-4""],
    #t-5:checked ~ .dots label[for=""t-5""] {
        transform: scale(2);
        background-color: #101642;
    }

    #t-1:checked ~ .dots label[for=""t-2""],
    #t-2:checked ~ .dots label[for=""t-1""],
    #t-2:checked ~ .dots label[for=""t-3""],
    #t-3:checked ~ .dots label[for=""t-2""],
    #t-3:checked ~ .dots label[for=""t-4""],
    #t-4:checked ~ .dots label[for=""t-3""],
    #t-4:checked ~ .dots label[for=""t-5""],
    #t-5:checked ~ .dots label[for=""t-4""] {
        transform: scale(1.5);
    }

    #t-1:checked ~ .testimonials label[for=""t-5""] {
        transform: translate3d(1200px, 0, -360px) rotateY(-45deg);
    }

    #t-1:checked ~ .testimonials label[for=""t-4""],
    #t-2:checked ~ .testimonials label[for=""t-5""] {
        transform: translate3d(900px, 0, -270px) rotateY(-35deg);
        z-index: 1;
    }

    #t-1:checked ~ .testimonials label[for=""t-3""],
    #t-2:checked ~ .testimonials label[for=""t-4""],
    #t-3:checked ~ .testimonials label[for=""t-5""] {
        transform: translate3d(600px, 0, -180px) rotateY(-25deg);
        z-index: 2;
    }

    #t-1:checked ~ .testimonials label[for=""t-2""],
    #t-2:checked ~ .testimonials label[for=""t-3""],
    #t-3:checked ~ .testimonials label[for=""t-4""],
    #t-4:checked ~ .testimonials label[for=""t-5""] {
        transform: translate3d(300px, 0, -90px) rotateY(-15deg);
        z-index: 3;
    }

    #t-2:checked ~ .testimonials label[for=""t-1""],
    #t-3:checked ~ .testimonials label[for=""t-2""],
    #t-4:checked ~ .testimonials label[for=""t-3""],
    #t-5:checked ~ .testimonials label[for=""t-4""] {
        transform: translate3d(-300px, 0, -90px) rotateY(15deg);
        z-index: 3;
    }

    #t-3:checked ~ .testimonials label[for=""t-1""],
    #t-4:checked ~ .testimonials label[for=""t-2""],
    #t-5:checked ~ .testimonials label[for=""t-3""] {
        transform: translate3d(-600px, 0, -180px) rotateY(25deg);
    }

    #t-5:checked ~ .testimonials label[for=""t-2""],
    #t-4:checked ~ .testimonials label[for=""t-1""] {
        transform: translate3d(-900px, 0, -270px) rotateY(35deg);
    }

    #t-5:checked ~ .testimonials label[for=""t-1""] {
        transform: translate3d(-1200px, 0, -360px) rotateY(45deg);
    }

    #t-1:checked ~ .testimonials label[for=""t-1""],
    #t-2:checked ~ .testimonials label[for=""t-2""],
    #t-3:checked ~ .testimonials label[for=""t-3""],
    #t-4:checked ~ .testimonials label[for=""t-4""],
    #t-5:checked ~ .testimonials label[for=""t-4""],
    #t-5:checked ~ .testimonials label[for=""t-5""] {
        z-index: 4;
    }
</style>");
        }
    }
}
