/*
 * Renders a fixed services section: a full-width animated heading followed by four service cards
 * laid out on a 12-column grid. Each card gets a title, a caption and an icon path as literal
 * parameters, so the content changes only by editing these values. There is no state or input. At
 * md and wider the cards pair up two per row, and below md they stack one per row.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RaldaTor.Pages.Components
{
    /// <summary>
    /// Has no parameters or lifecycle logic; all output comes from the render tree built below.
    /// </summary>
    public class Services : ComponentBase
    {
        /// <summary>
        /// Sequence numbers run 0 to 54 in source order across nested fragments. A new card needs
        /// fresh, increasing numbers so Blazor can match frames between renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Horizontal padding applies from the sm breakpoint up. The justify-center class
            // centres rows whose items do not fill all 12 columns.
            __builder.OpenComponent<MudBlazor.MudGrid>(0);
            __builder.AddComponentParameter(1, "Class", "px-sm-16 d-flex justify-center");
            __builder.AddComponentParameter(2, "Style", "padding: 10px;");
            __builder.AddAttribute(3, "ChildContent", (RenderFragment)((__builder2) =>
            {
                // At width 12 the heading always takes a whole row, so the cards always start on
                // the next row.
                __builder2.OpenComponent<MudBlazor.MudItem>(4);
                __builder2.AddComponentParameter(5, "xs", (object)12);
                __builder2.AddComponentParameter(6, "Class", (object)"d-flex align-center justify-center");
                __builder2.AddComponentParameter(7, "style", "padding-bottom: 32px;");
                __builder2.AddAttribute(8, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<MudBlazor.MudText>(9);
                    __builder3.AddComponentParameter(10, "Typo", (object)MudBlazor.Typo.h4);
                    __builder3.AddComponentParameter(11, "Class", (object)"title fw-bolder text-white");
                    __builder3.AddComponentParameter(12, "data-aos", "fade-up");
                    __builder3.AddAttribute(13, "ChildContent", (RenderFragment)((__builder4) =>
                    {
                        __builder4.AddContent(14, "Our Services");
                    }));
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(15, "\n    ");
                // Each card item is 12 wide at xs and 5 at md. From md up, two items use 10 of 12
                // columns, so the four cards form two centred rows of two.
                __builder2.OpenComponent<MudBlazor.MudItem>(16);
                __builder2.AddComponentParameter(17, "xs", (object)12);
                __builder2.AddComponentParameter(18, "md", (object)5);
                // Stretch alignment on a flex item lets the card inside fill the item's height.
                // Cards whose captions differ in length can then share a row height.
                __builder2.AddComponentParameter(19, "Style", (object)"display: flex; align-items: stretch; justify-items: stretch; padding-bottom: 30px;");
                __builder2.AddAttribute(20, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    // The card receives three literal strings: Title, Caption and Icon, the last
                    // an image path under the landing-page asset folder.
                    __builder3.OpenComponent<RaldaTor.Pages.Components.Cards.ServiceCard>(21);
                    __builder3.AddComponentParameter(22, "Title", (object)"Business Processes and Improvement");
                    __builder3.AddComponentParameter(23, "Caption", (object)"Our Business Processes and Improvement service is designed to optimize and streamline your organization's operations, resulting in enhanced efficiency and productivity. Our goal is to empower your business to operate at its full potential, fostering innovation and driving continuous improvement.");
                    __builder3.AddComponentParameter(24, "Icon", (object)"./images/landing-page-asset/continuous-icon.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(25, "\n    ");
                // The second card shares the layout of the first, so it sits to its right in the
                // first card row from md up.
                __builder2.OpenComponent<MudBlazor.MudItem>(26);
                __builder2.AddComponentParameter(27, "xs", (object)12);
                __builder2.AddComponentParameter(28, "md", (object)5);
                __builder2.AddComponentParameter(29, "Style", (object)"display: flex; align-items: stretch; justify-items: stretch; padding-bottom: 30px;");
                __builder2.AddAttribute(30, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<RaldaTor.Pages.Components.Cards.ServiceCard>(31);
                    __builder3.AddComponentParameter(32, "Title", (object)"Business System Development");
                    __builder3.AddComponentParameter(33, "Caption", (object)"Our Business System Development service focuses on designing, developing, and refining robust business systems to enhance operational effectiveness and support the seamless execution of your company’s strategic goals.");
                    __builder3.AddComponentParameter(34, "Icon", (object)"./images/landing-page-asset/enlargement-icon.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(35, "\n    ");
                // The third card starts the second row at md, since the first two already use 10
                // columns and another 5 would pass 12.
                __builder2.OpenComponent<MudBlazor.MudItem>(36);
                __builder2.AddComponentParameter(37, "xs", (object)12);
                __builder2.AddComponentParameter(38, "md", (object)5);
                __builder2.AddComponentParameter(39, "Style", (object)"display: flex; align-items: stretch; justify-items: stretch; padding-bottom: 30px;");
                __builder2.AddAttribute(40, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<RaldaTor.Pages.Components.Cards.ServiceCard>(41);
                    __builder3.AddComponentParameter(42, "Title", (object)"Business Coaching and Mentoring");
                    __builder3.AddComponentParameter(43, "Caption", (object)"Our Business Coaching and Mentoring service is dedicated to empowering leaders and organizations to reach their full potential by providing personalized guidance, strategic insights, and professional development. Through one-on-one coaching sessions, we work closely with business owners to address their unique challenges and opportunities.");
                    __builder3.AddComponentParameter(44, "Icon", (object)"./images/landing-page-asset/growth-icon.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(45, "\n    ");
                // The fourth card completes the second pair. Adding a fifth would leave it alone
                // and centred on a third row.
                __builder2.OpenComponent<MudBlazor.MudItem>(46);
                __builder2.AddComponentParameter(47, "xs", (object)12);
                __builder2.AddComponentParameter(48, "md", (object)5);
                __builder2.AddComponentParameter(49, "Style", (object)"display: flex; align-items: stretch; justify-items: stretch; padding-bottom: 30px;");
                __builder2.AddAttribute(50, "ChildContent", (RenderFragment)((__builder3) =>
                {
                    __builder3.OpenComponent<RaldaTor.Pages.Components.Cards.ServiceCard>(51);
                    __builder3.AddComponentParameter(52, "Title", (object)"Software Development and Automation");
                    __builder3.AddComponentParameter(53, "Caption", (object)"Our Software Development and Automation service is focused on leveraging cutting-edge technology to optimize business operations, enhance productivity, and drive digital transformation. We specialize in developing tailored software solutions and automating critical business processes to streamline workflows, reduce manual effort, and increase overall efficiency.");
                    __builder3.AddComponentParameter(54, "Icon", (object)"./images/landing-page-asset/mobile-development-icon.png");
                    __builder3.CloseComponent();
                }));
                __builder2.CloseComponent();
            }));
            // Closing the grid balances the first OpenComponent and ends the section's tree.
            __builder.CloseComponent();
        }
    }
}
