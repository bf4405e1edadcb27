/*
 * Renders a large, filled MudButton of submit type whose content switches between a
 * caller-supplied label and a spinner with the text PROCESSING, driven by the isLoading parameter.
 * The parent owns this state: it passes isLoading and the click handler. The button stays disabled
 * while isLoading is true, so the parent must set it back to false to re-enable it. Styling comes
 * in through className, css and icon.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class SubmitButton : ComponentBase
    {
        /// <summary>
        /// Parameterless callback raised on each click; the mouse event details are not passed on.
        /// </summary>
        [Parameter] public EventCallback OnClick { get; set; }
        [Parameter] public bool isLoading { get; set; }
        [Parameter] public string button_name { get; set; } = string.Empty;
        [Parameter] public string css { get; set; } = string.Empty;
        [Parameter] public string className { get; set; } = string.Empty;
        [Parameter] public string icon { get; set; } = string.Empty;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<MudBlazor.MudButton>(0);
            __builder.AddComponentParameter(1, "Class", (object)className);
            // Rendered as a submit button, so inside a form a click also submits the form as well
            // as raising OnClick.
            __builder.AddComponentParameter(2, "ButtonType", (object)MudBlazor.ButtonType.Submit);
            __builder.AddComponentParameter(3, "Variant", (object)MudBlazor.Variant.Filled);
            __builder.AddComponentParameter(4, "Size", (object)MudBlazor.Size.Large);
            __builder.AddComponentParameter(5, "StartIcon", (object)icon);
            // Wraps the parameterless OnClick in the MouseEventArgs callback that MudButton
            // expects; because it is created with this as receiver, this component re-renders once
            // the parent's handler finishes.
            global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> statement__onclick1 =
                EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                {
                    return OnClick.InvokeAsync();
                });
            __builder.AddComponentParameter(6, "OnClick", (object)statement__onclick1);
            __builder.AddComponentParameter(7, "Style", (object)css);
            // Blocks repeat clicks while the parent reports that work is in progress.
            __builder.AddComponentParameter(8, "Disabled", (object)isLoading);
            __builder.AddComponentParameter(9, "DropShadow", (object)false);
            __builder.AddAttribute(10, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                {
                    // Example: with isLoading false and button_name "SIGN IN" the button reads
                    // SIGN IN; with isLoading true, button_name is ignored and a small
                    // indeterminate spinner followed by PROCESSING is shown instead.
                    if (!isLoading)
                    {
                        __builder2.OpenComponent<MudBlazor.MudText>(11);
                        __builder2.AddComponentParameter(12, "style", (object)"font-size: 14px; letter-spacing: .5px;");
                        __builder2.AddAttribute(13, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                        {
                            __builder3.AddContent(14, button_name);

                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    else
                    {
                        __builder2.OpenComponent<MudBlazor.MudProgressCircular>(15);
                        __builder2.AddComponentParameter(16, "Color", (object)(MudBlazor.Color.Primary));
                        __builder2.AddComponentParameter(17, "Size", (object)(MudBlazor.Size.Small));
                        __builder2.AddComponentParameter(18, "Indeterminate", (object)true);
                        __builder2.AddComponentParameter(19, "Class", (object)"mr-2");
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(20, "\n            ");
                        __builder2.OpenComponent<MudBlazor.MudText>(21);
                        __builder2.AddComponentParameter(22, "style", (object)"font-size: 14px; letter-spacing: .5px;");
                        __builder2.AddAttribute(23, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                        {
                            __builder3.AddContent(24, "PROCESSING");

                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
            }
            ));
            __builder.CloseComponent();
        }
    }
}
