/*
 * Renders a horizontally scrolling strip of client logos. A style block defines a keyframe
 * animation that slides a flex row left by half its own width. The render tree fills that row with
 * sixteen fixed-size images, emitted twice in a row. Because the second half of the row repeats
 * the first, the strip appears to scroll continuously. The component takes no parameters and holds
 * no state, so every render produces the same tree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;

namespace RaldaTor.Pages.Components {
    /// <summary>
    /// A parameterless component whose whole output is built in BuildRenderTree; it has no fields,
    /// lifecycle overrides or event handlers, so re-rendering it never changes what is shown.
    /// </summary>
    public class ClientBanner : ComponentBase {
        /// <summary>
        /// Builds the tree in one pass: the style markup first, then an outer div wrapping an inner
        /// flex div whose children are the logo images. Each Open call must be matched by its Close
        /// in reverse order. Sequence numbers must stay fixed constants tied to their position in
        /// this code rather than computed at run time, because the renderer compares successive
        /// renders by them.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder) {
            // The style element is written as raw markup and is not scoped to this component, so
            // its rules apply to any element on the page carrying the loop-slider or content
            // class, and the loop keyframes name is page-wide too. The animation runs linearly and
            // endlessly over 20 seconds, from translateX(0) to translateX(-50%); the percentage is
            // of the row's own width, so one cycle moves the row by about one copy of the logo
            // set. Adding logos lengthens the row while the duration stays 20s, so the strip then
            // moves faster.
            __builder.AddMarkupContent(0, "<style>\n    .loop-slider {\n        width: 100vw;\n    }\n    .content {\n        display: flex;\n        width: fit-content;\n        animation-name: loop;\n        animation-timing-function: linear;\n        animation-direction: normal;\n        animation-iteration-count: infinite;\n        animation-duration: 20s;\n        padding: 20px 0;\n    }\n\n\n    @keyframes loop {\n      0% {\n        transform: translateX(0);\n      }\n      100% {\n            transform: translateX(-50%);\n      }\n    }\n\n\n</style>\n\n");
            // Outer box sized to the full viewport width through 100vw; the wider inner row moves
            // inside it.
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "class", "loop-slider");
            // Inner row that carries the animation; fit-content lets it grow to the total width of
            // all images instead of shrinking to the viewport, which is what makes -50% correspond
            // to roughly one full logo set.
            __builder.OpenElement(3, "div");
            // Alongside content from the style block, these utility classes centre the images on
            // both axes and put a uniform gap between neighbours; d-flex repeats the display: flex
            // already set in the style block.
            __builder.AddAttribute(4, "class", "content d-flex align-center justify-center gap-5");
            // Two passes render the same sixteen logos back to back, giving 32 images, so the
            // row's second half repeats its first and the leftward shift by half the width brings
            // the second set into the place the first set started. Both passes reuse the same
            // sequence numbers, which is how the renderer expects repeated content from a loop to
            // appear.
            for (var i = 0; i < 2; i++) {
                // Every logo follows the same pattern: open a MudImage, pass Src, Alt, ObjectFit,
                // Width and Height, then close it; only Src and Alt differ from one logo to the
                // next.
                __builder.OpenComponent<global::MudBlazor.MudImage>(5);
                // Src is a relative path resolved against the page's base address; letter case and
                // file extension vary across the list and are used exactly as written.
                __builder.AddComponentParameter(6, "Src", (object)"./images/Client-logo/client-a.webp");
                __builder.AddComponentParameter(7, "Alt", (object)"client a logo");
                // ScaleDown keeps each logo's aspect ratio and shrinks it to fit its box, but
                // never enlarges an image that is already smaller, so logos of different source
                // sizes stay within the same footprint.
                __builder.AddComponentParameter(8, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                // TypeCheck only pins the value's type to nullable int and returns it unchanged;
                // the value is then boxed to object for AddComponentParameter. A Width of 120
                // gives each logo the same horizontal footprint, so each copy of the set has a
                // predictable width.
                __builder.AddComponentParameter(9, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                // Height matches Width, so every box is square; changing one of them alone changes
                // the shape of all sixteen boxes.
                __builder.AddComponentParameter(10, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                // All five parameters must be added between OpenComponent and CloseComponent; the
                // next image starts a new component frame.
                __builder.CloseComponent();
                // Whitespace text between images; inside a flex container, whitespace-only text is
                // not rendered as an item, so spacing comes only from the gap class.
                __builder.AddMarkupContent(11, "\n            ");
                // Sequence numbers advance by seven per logo: one for the component, five for its
                // parameters and one for the whitespace after it. Logo one spans 5 to 11 and logo
                // two spans 12 to 18. The sixteenth logo opens at 5 + 7 × 15 = 110.
                __builder.OpenComponent<global::MudBlazor.MudImage>(12);
                __builder.AddComponentParameter(13, "Src", (object)"./images/Client-logo/client-b.webp");
                __builder.AddComponentParameter(14, "Alt", (object)"client b logo");
                __builder.AddComponentParameter(15, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(16, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(17, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(18, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(19);
                __builder.AddComponentParameter(20, "Src", (object)"./images/Client-logo/client-c.jpg");
                __builder.AddComponentParameter(21, "Alt", (object)"client c logo");
                __builder.AddComponentParameter(22, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(23, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(24, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(25, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(26);
                __builder.AddComponentParameter(27, "Src", (object)"./images/Client-logo/client-d.webp");
                __builder.AddComponentParameter(28, "Alt", (object)"client d logo");
                __builder.AddComponentParameter(29, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(30, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(31, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(32, "\n            ");
                // The same pattern repeats here; to add or remove a logo, copy or drop a whole
                // block from OpenComponent through its trailing whitespace, then renumber every
                // later sequence so the numbers stay unique and ascending.
                __builder.OpenComponent<global::MudBlazor.MudImage>(33);
                __builder.AddComponentParameter(34, "Src", (object)"./images/Client-logo/client-e.png");
                __builder.AddComponentParameter(35, "Alt", (object)"client e logo");
                __builder.AddComponentParameter(36, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(37, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(38, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(39, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(40);
                __builder.AddComponentParameter(41, "Src", (object)"./images/Client-logo/client-f.webp");
                __builder.AddComponentParameter(42, "Alt", (object)"client f logo");
                __builder.AddComponentParameter(43, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(44, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(45, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(46, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(47);
                __builder.AddComponentParameter(48, "Src", (object)"./images/Client-logo/client-g.webp");
                __builder.AddComponentParameter(49, "Alt", (object)"client g logo");
                __builder.AddComponentParameter(50, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(51, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(52, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(53, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(54);
                __builder.AddComponentParameter(55, "Src", (object)"./images/Client-logo/client-h.png");
                __builder.AddComponentParameter(56, "Alt", (object)"client h logo");
                __builder.AddComponentParameter(57, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(58, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(59, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(60, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(61);
                __builder.AddComponentParameter(62, "Src", (object)"./images/Client-logo/client-i.png");
                __builder.AddComponentParameter(63, "Alt", (object)"client i logo");
                __builder.AddComponentParameter(64, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(65, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(66, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(67, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(68);
                __builder.AddComponentParameter(69, "Src", (object)"./images/Client-logo/client-j.png");
                __builder.AddComponentParameter(70, "Alt", (object)"client j logo");
                __builder.AddComponentParameter(71, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(72, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(73, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(74, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(75);
                __builder.AddComponentParameter(76, "Src", (object)"./images/Client-logo/client-k.webp");
                __builder.AddComponentParameter(77, "Alt", (object)"client-k logo");
                __builder.AddComponentParameter(78, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(79, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(80, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(81, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(82);
                __builder.AddComponentParameter(83, "Src", (object)"./images/Client-logo/client-l.webp");
                __builder.AddComponentParameter(84, "Alt", (object)"client l logo");
                __builder.AddComponentParameter(85, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(86, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(87, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(88, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(89);
                // From here the path segments switch to upper-case letters; where the file system
                // is case-sensitive, each path must match its file name exactly for the image to
                // load.
                __builder.AddComponentParameter(90, "Src", (object)"./images/Client-logo/Client-M.jpg");
                __builder.AddComponentParameter(91, "Alt", (object)"Client M logo");
                __builder.AddComponentParameter(92, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(93, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(94, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(95, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(96);
                __builder.AddComponentParameter(97, "Src", (object)"./images/Client-logo/Client-N.png");
                __builder.AddComponentParameter(98, "Alt", (object)"Client N logo");
                __builder.AddComponentParameter(99, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(100, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(101, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(102, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(103);
                __builder.AddComponentParameter(104, "Src", (object)"./images/Client-logo/Client-O.png");
                __builder.AddComponentParameter(105, "Alt", (object)"Client O logo");
                __builder.AddComponentParameter(106, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(107, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(108, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.CloseComponent();
                __builder.AddMarkupContent(109, "\n            ");
                __builder.OpenComponent<global::MudBlazor.MudImage>(110);
                // This path uses a fully upper-case prefix, unlike the entries above, and is sent
                // as written.
                __builder.AddComponentParameter(111, "Src", (object)"./images/Client-logo/CLIENT-P.png");
                __builder.AddComponentParameter(112, "Alt", (object)"Client P logo");
                __builder.AddComponentParameter(113, "ObjectFit", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::MudBlazor.ObjectFit>((global::MudBlazor.ObjectFit.ScaleDown)));
                __builder.AddComponentParameter(114, "Width", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                __builder.AddComponentParameter(115, "Height", (object)global::Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<global::System.Nullable<int>>((global::System.Nullable<int>)(120)));
                // The last logo has no whitespace after it, so the pass ends here and the next
                // pass's first image follows directly, separated from this one only by the flex
                // gap.
                __builder.CloseComponent();
            }
            // Closes the inner animated row opened at sequence 3.
            __builder.CloseElement();
            // Closes the outer viewport-wide box opened at sequence 1; with this, every opened
            // element is closed.
            __builder.CloseElement();
        }
    }
}
