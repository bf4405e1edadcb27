/*
 * Renders an Upload Receipt button inside a MudFileUpload, followed by a line showing how many
 * files the last selection held and a button to clear them. When the user picks files,
 * MudFileUpload raises FilesChanged. UploadFiles then copies them into the local files list,
 * passes the same selection to the parent through OnFilesSelected and re-renders. The clear button
 * raises the parent's ClearFile and empties the local list.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components.Forms;

namespace RaldaTor.AuthPages.Components.Buttons
{
    public class UploadReceiptButton : ComponentBase
    {
        [Parameter] public string CSS { get; set; } = string.Empty;
        [Parameter] public EventCallback ClearFile { get; set; }
        [Inject] ISnackbar Snackbar { get; set; }
        [Parameter] public EventCallback<IReadOnlyList<IBrowserFile>> OnFilesSelected { get; set; }

        private List<IBrowserFile> FileDatas = new List<IBrowserFile> { };

        private long maxFileSize = 1024 * 1024 * 5; // 5MB

        /// <summary>
        /// Copy of the most recent selection, read only for the displayed count; it is created once
        /// and never reassigned, only cleared and refilled.
        /// </summary>
        private IList<IBrowserFile> files = new List<IBrowserFile>();

        /// <summary>
        /// Clearing before copying makes the count reflect only the latest selection: picking 2
        /// files and then 3 shows 3, not 5. The parent receives the original selectedFiles list,
        /// not this copy.
        /// </summary>
        async Task UploadFiles(IReadOnlyList<IBrowserFile> selectedFiles)
        {
            files.Clear();
            foreach (var file in selectedFiles)
            {
                files.Add(file);
            }
            await OnFilesSelected.InvokeAsync(selectedFiles);
            StateHasChanged();
        }

        /// <summary>
        /// Raises the parent's ClearFile without waiting for it, then empties the local list; the
        /// re-render that follows the click then shows a count of 0.
        /// </summary>
        void ClearSelectedFile()
        {
            ClearFile.InvokeAsync();
            files.Clear();
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");

            // The check leaves CSS as it is: for example, CSS "mt-4" gives the class "mt-4 d-flex
            // align-center", and an empty CSS gives " d-flex align-center" with a leading space.
            var CSS_ = "".Equals(CSS) ? "" : CSS;
            __builder.AddAttribute(1, "class", CSS_ + " d-flex align-center");

            // With a list as its value type, the upload reports the selection as one list through
            // FilesChanged.
            __builder.OpenComponent<MudBlazor.MudFileUpload<IReadOnlyList<IBrowserFile>>>(2);
            // The button sits in MudFileUpload's ActivatorContent, so clicking it opens the
            // upload's own file picker.
            global::Microsoft.AspNetCore.Components.RenderFragment statement__ButtonTemplate4 = (__builder2) =>
            {
                __builder2.OpenComponent<MudBlazor.MudButton>(5);
                __builder2.AddComponentParameter(7, "Variant", (object)(MudBlazor.Variant.Filled));
                __builder2.AddComponentParameter(8, "Class", (object)("submit-btn"));
                __builder2.AddComponentParameter(9, "StartIcon", (object)("<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M18 17H6v-2h12v2zm0-4H6v-2h12v2zm0-4H6V7h12v2zM3 22l1.5-1.5L6 22l1.5-1.5L9 22l1.5-1.5L12 22l1.5-1.5L15 22l1.5-1.5L18 22l1.5-1.5L21 22V2l-1.5 1.5L18 2l-1.5 1.5L15 2l-1.5 1.5L12 2l-1.5 1.5L9 2 7.5 3.5 6 2 4.5 3.5 3 2v20z\"/>"));
                __builder2.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                    __builder3.AddMarkupContent(12, "\n                Upload Receipt\n            ");
                }
                ));
                __builder2.CloseComponent();
            }
            ;
            __builder.AddComponentParameter(3, "ActivatorContent", (object)statement__ButtonTemplate4);
            // Each selection goes to UploadFiles; because the callback has this as receiver, the
            // component also re-renders when that handler completes.
            global::Microsoft.AspNetCore.Components.EventCallback<IReadOnlyList<IBrowserFile>> statement__FilesChanged4 = EventCallback.Factory.Create<IReadOnlyList<IBrowserFile>>(this, UploadFiles);
            __builder.AddComponentParameter(4, "FilesChanged", (object)statement__FilesChanged4);
            __builder.CloseComponent();
            // files is set at construction and never reassigned, so this check always passes and
            // the count row shows even before any selection, starting at 0.
            if (files != null)
            {
                __builder.OpenComponent<MudBlazor.MudList<string>>(14);
                __builder.AddAttribute(15, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) => {
                    __builder2.OpenComponent<MudBlazor.MudListItem<string>>(16);
                    __builder2.AddAttribute(17, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((__builder3) => {
                        __builder3.AddMarkupContent(18, "\n                Total File: ");
                        __builder3.OpenElement(19, "strong");
                        __builder3.AddContent(20, files.Count);
                        __builder3.CloseElement();
                        __builder3.AddContent(21, " ");
                        __builder3.OpenComponent<MudBlazor.MudIconButton>(22);
                        // The icon button clears the selection through ClearSelectedFile; it is
                        // shown whatever the count, including 0.
                        global::Microsoft.AspNetCore.Components.EventCallback<global::Microsoft.AspNetCore.Components.Web.MouseEventArgs> statement__onclick30 = EventCallback.Factory.Create<MouseEventArgs>(this, ClearSelectedFile);
                        __builder3.AddComponentParameter(23, "Icon", (object)("<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M18.3 5.71c-.39-.39-1.02-.39-1.41 0L12 10.59 7.11 5.7c-.39-.39-1.02-.39-1.41 0-.39.39-.39 1.02 0 1.41L10.59 12 5.7 16.89c-.39.39-.39 1.02 0 1.41.39.39 1.02.39 1.41 0L12 13.41l4.89 4.89c.39.39 1.02.39 1.41 0 .39-.39.39-1.02 0-1.41L13.41 12l4.89-4.89c.38-.38.38-1.02 0-1.4z\"/>"));
                        __builder3.AddComponentParameter(24, "OnClick", (object)statement__onclick30);
                        __builder3.CloseComponent();
                    }
                    ));
                    __builder2.CloseComponent();
                }
                ));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
        }
    }
}
