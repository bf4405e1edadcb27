/*
 * Renders a company profile's products or services section as a hand-built Blazor render tree: an
 * "PRODUCTS" heading, then one row per entry in the profile's ProductOrService list. Each row
 * shows an image, the name, the description and the rate with a peso sign in front. The parent
 * passes the profile through CompanyProfile, and the component only reads it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO.CompanyProfileDTO;

namespace RaldaTor.AuthPages.Dashboard.ServicesPage.CompanyProfile
{
    public class ProductsOrServices : ComponentBase
    {
        [Parameter]
        public GetCProfileDTO? CompanyProfile {  get; set; }
        [Parameter]
        public bool IsEdit { get; set; }

        /// <summary>
        /// The sequence numbers are fixed literals tied to code position, so every loop pass reuses
        /// 7 to 31. With no key set, Blazor matches rows by their position in the list when it
        /// diffs.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "mt-3");

            builder.OpenComponent<MudText>(2);
            builder.AddComponentParameter(3, "Typo", Typo.h4);
            builder.AddComponentParameter(4, "Class", "my-5");
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(title => title.AddContent(6, "PRODUCTS")));
            builder.CloseComponent();

            // CompanyProfile is dereferenced with no check, so a profile must be passed in before
            // the first render. A null list renders only the heading inside the section.
            if (CompanyProfile.ProductOrService != null)
            {
                foreach (CreateCompanyProductOrServiceDTO product in CompanyProfile.ProductOrService)
                {
                    builder.OpenElement(7, "div");
                    builder.AddAttribute(8, "class", "d-flex mb-3 gap-4 mt-8");

                    builder.OpenComponent<MudImage>(9);
                    // A null or empty ImgUrl falls back to the site logo. For example, ImgUrl = ""
                    // renders ./images/sys_imgs/logo.png.
                    builder.AddComponentParameter(10, "Src", string.IsNullOrEmpty(product.ImgUrl) ? "./images/sys_imgs/logo.png" : product.ImgUrl);
                    builder.AddComponentParameter(11, "Width", (int?)200);
                    builder.AddComponentParameter(12, "Height", (int?)200);
                    builder.AddComponentParameter(13, "ObjectFit", ObjectFit.Contain);
                    builder.CloseComponent();
                    // This whitespace text node keeps the same spacing between the image and the
                    // text column that inline markup would produce.
                    builder.AddMarkupContent(14, "\n                 ");

                    builder.OpenElement(15, "div");

                    builder.OpenComponent<MudText>(16);
                    builder.AddComponentParameter(17, "Class", "body-title");
                    builder.AddComponentParameter(18, "Style", "font-size: 18px !important;");
                    builder.AddAttribute(19, "ChildContent", (RenderFragment)(name => name.AddContent(20, product.ProductOrServiceName)));
                    builder.CloseComponent();
                    builder.AddMarkupContent(21, "\n                    ");

                    builder.OpenComponent<MudText>(22);
                    builder.AddComponentParameter(23, "Class", "product-text");
                    builder.AddAttribute(24, "ChildContent", (RenderFragment)(description => description.AddContent(25, product.Description)));
                    builder.CloseComponent();
                    builder.AddMarkupContent(26, "\n                    ");

                    builder.OpenComponent<MudText>(27);
                    builder.AddComponentParameter(28, "Class", "product-rates");
                    builder.AddAttribute(29, "ChildContent", (RenderFragment)(rates =>
                    {
                        // The peso sign goes in as raw markup and Rates as text right after it, so
                        // a rate of 150 displays as ₱150.
                        rates.AddMarkupContent(30, "₱");
                        rates.AddContent(31, product.Rates);
                    }));
                    builder.CloseComponent();

                    // The first close ends the text-column div and the second ends the row div.
                    // These two closes must pair with the two opens in this iteration, or later
                    // rows nest inside earlier ones.
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }

            // Closes the section opened at sequence 0. It runs even when no rows were emitted.
            builder.CloseElement();
        }
    }
}
