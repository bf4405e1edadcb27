/*
 * Renders a photo-capture button: a MudButton drawn as an HTML label, tied by the id time_in_id to
 * a hidden InputFile that accepts images and asks for capture. Clicking the label opens the
 * browser's file or camera picker. The chosen file arrives in HandleChange, which forwards the
 * event to the parent's OnChange. The parent controls isLoadingTimeInOut, which disables the
 * button and replaces title with a spinner and PROCESSING.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using System;
using System.Threading.Tasks;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class TimeInOutSubmit : ComponentBase
    {
        [Parameter] public EventCallback<InputFileChangeEventArgs> OnChange { get; set; } 
        [Parameter] public bool isLoadingTimeInOut { get; set; }

        /// <summary>
        /// Relays the InputFile change event unchanged; when no parent handler is bound, the
        /// selection is dropped without any effect.
        /// </summary>
        async Task HandleChange(InputFileChangeEventArgs e)
        {
            if (OnChange.HasDelegate)
            {
                await OnChange.InvokeAsync(e);
            }
        }

        [Parameter] public string title { get; set; } = string.Empty;
        [Parameter] public string classes { get; set; } = string.Empty;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "pt-2 mt-n1");
            __builder.OpenComponent<MudBlazor.MudButton>(3);
            // Rendering as a label makes the whole button a click target for the input named by
            // for, so the button needs no click handler of its own.
            __builder.AddComponentParameter(4, "HtmlTag", (object)"label");
            __builder.AddComponentParameter(5, "Class", (object)classes);
            __builder.AddComponentParameter(6, "Variant", (object)MudBlazor.Variant.Filled);
            __builder.AddComponentParameter(7, "Disabled", (object)isLoadingTimeInOut);
            __builder.AddComponentParameter(8, "Color", (object)MudBlazor.Color.Info);
            __builder.AddComponentParameter(9, "Size", (object)MudBlazor.Size.Medium);
            __builder.AddComponentParameter(10, "DropShadow", (object)false);
            // Must match the id given to the InputFile below; the label finds its input only
            // through this string, and HTML resolves it to the first element on the page with that
            // id.
            __builder.AddComponentParameter(11, "for", (object)"time_in_id");
            __builder.AddAttribute(12, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                // Example: with isLoadingTimeInOut false and title "TIME IN" the button reads TIME
                // IN; when it is true, title is not shown and a small spinner plus PROCESSING
                // appear instead.
                if (!isLoadingTimeInOut)
                {
                    __builder2.OpenComponent<MudBlazor.MudText>(13);
                    __builder2.AddComponentParameter(14, "style", (object)"font-size: 14px; letter-spacing: .5px;");
                    __builder2.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.AddContent(16, title);

                    }
                    ));
                    __builder2.CloseComponent();
                }
                else
                {
                    __builder2.OpenComponent<MudBlazor.MudProgressCircular>(17);
                    __builder2.AddComponentParameter(18, "Color", (object)(MudBlazor.Color.Primary));
                    __builder2.AddComponentParameter(19, "Size", (object)(MudBlazor.Size.Small));
                    __builder2.AddComponentParameter(20, "Indeterminate", (object)true);
                    __builder2.AddComponentParameter(21, "Class", (object)"mr-2");
                    __builder2.CloseComponent();
                    __builder2.AddMarkupContent(22, "\n            ");
                    __builder2.OpenComponent<MudBlazor.MudText>(23);
                    __builder2.AddComponentParameter(24, "style", (object)"font-size: 14px; letter-spacing: .5px;");
                    __builder2.AddAttribute(25, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) =>
                    {
                        __builder3.AddContent(26, "PROCESSING");

                    }
                    ));
                    __builder2.CloseComponent();
                }
            }
            ));
            __builder.CloseComponent();
            __builder.AddMarkupContent(27, "\n    ");
            __builder.OpenComponent<Microsoft.AspNetCore.Components.Forms.InputFile>(28);
            __builder.AddComponentParameter(29, "id", (object)"time_in_id");
            // Created with this as receiver, so this component re-renders after HandleChange
            // completes.
            __builder.AddComponentParameter(30, "OnChange", (object)Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Forms.InputFileChangeEventArgs>(this, HandleChange));
            __builder.AddComponentParameter(31, "accept", (object)"image/*");
            // accept limits the picker to image types, and capture asks mobile browsers to offer
            // the camera; hidden keeps the native input out of view, which leaves the label as the
            // only visible trigger.
            __builder.AddComponentParameter(32, "capture", (object)true);
            __builder.AddComponentParameter(33, "hidden", (object)true);
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
