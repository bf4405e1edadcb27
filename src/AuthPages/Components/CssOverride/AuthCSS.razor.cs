/*
 * Renders one fixed stylesheet into the page as a style element. It gives body text, uppercase
 * subtitles, the rem-pass-text class and dense outlined inputs a common font, size and colour. The
 * component has no parameters or state, and its only output is one markup frame built from a
 * constant string. A style element applies to the whole document, so these rules reach every
 * matching element on the page, not just this component's children, for as long as the component
 * is rendered.
 */
using Microsoft.AspNetCore.Components.Rendering;

namespace RaldaTor.AuthPages.Components.CssOverride
{
    public partial class AuthCSS : Microsoft.AspNetCore.Components.ComponentBase
    {
        /// <summary>
        /// A raw string literal, so the CSS quotes need no escaping. In the body1 rule only
        /// font-family is marked !important, so other stylesheets can still override that rule's
        /// weight, size and colour.
        /// </summary>
        private const string AuthStyle = """
            <style>
                .mud-typography-body1 {
                    font-family: 'Poppins' !important;
                    font-weight: 400;
                    letter-spacing: 0px;
                    font-size: 14px;
                    color: #101642;
                }

                .mud-typography-subtitle2 {
                    font-family: 'Poppins' !important;
                    font-weight: 400 !important;
                    letter-spacing: .6px !important;
                    font-size: 13px !important;
                    color: #A3B2C2 !important;
                    text-transform: uppercase !important;
                }

                .rem-pass-text{
                    font-family: 'Poppins' !important;
                    font-weight: 400 !important;
                    letter-spacing: .2px !important;
                    font-size: 14px !important;
                    color: #101642 !important;
                }

                .mud-input-control > .mud-input-control-input-container > .mud-input-label-outlined.mud-input-label-inputcontrol {
                    font-size: 17px !important;
                    letter-spacing: .3px !important;
                    font-family: 'Poppins' !important;
                }

                .mud-input > textarea.mud-input-root-outlined.mud-input-root-margin-dense,
                .mud-input > input.mud-input-root-outlined.mud-input-root-margin-dense, div.mud-input-slot.mud-input-root-outlined.mud-input-root-margin-dense {
                    color: #7B8087 !important;
                    font-family: 'Poppins' !important;
                    padding-top: 14px !important;
                    padding-bottom: 14px !important;
                    font-size: 14px!important;
                }

                .mud-input.mud-input-outlined .mud-input-outlined-border {
                    border-color: #E1E5E9 !important;
                    border-radius: 10px !important;
                }
            </style>
            """;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMarkupContent inserts the string as raw HTML rather than encoded text, which is
            // why the browser treats the style tags as a stylesheet.
            builder.AddMarkupContent(0, AuthStyle);
        }
    }
}
