/*
 * Handles a single image pick. It first releases any earlier file held by the parent, then checks
 * the new file's size and type. A file that passes goes to the parent through OnFileDataChanged,
 * is read fully into memory and becomes a base64 data URL used as the preview and given to
 * SetImageUrl. A failed check shows an error through the injected snack bar and returns, so when
 * there was a previous pick the parent is left holding no file. Clear resets only the displayed
 * name and size.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.Utilities;

namespace RaldaTor.AuthPages.Components.Buttons;

public partial class SingleUploadButton : ComponentBase
{
    [Parameter, EditorRequired]
    public string ObjectImg { get; set; } = string.Empty;
    [Parameter, EditorRequired]
    public string Title { get; set; } = string.Empty;
    [Parameter, EditorRequired]
    public int? Id { get; set; }
    [Parameter]
    public string? ExistingImageUrl { get; set; }  // For displaying existing images

    [Inject]
    private ModifiedSnackBar ModifiedSnackBar { get; set; } = default!;

    [Parameter]
    public Func<string, Task>? SetImageUrl { get; set; }
    [Parameter]
    public IBrowserFile? FileData { get; set; }
    [Parameter]
    public EventCallback<IBrowserFile> OnFileDataChanged { get; set; }

    /// <summary>
    /// This is non-empty only after a pick has passed the checks and been read. The handler uses it
    /// to decide whether the parent holds a file that must be released.
    /// </summary>
    public string ImageData = string.Empty;
    public string? ImgString;
    private long maxFileSize = 1024 * 1024 * 5;
    private double imgSize;
    private string imgName = "";

    private void Clear()
    {
        imgName = "";
        imgSize = 0;
        StateHasChanged();
    }

    private async Task<string> ConvertImgToString(IBrowserFile file)
    {
        // ReadExactlyAsync fills the whole buffer or throws. OpenReadStream with the 5 MB limit
        // throws on anything larger, which the size check has already ruled out.
        byte[] buffer = new byte[file.Size];
        await using var stream = file.OpenReadStream(maxFileSize);
        await stream.ReadExactlyAsync(buffer);
        // converts buffer to base 64 string
        return Convert.ToBase64String(buffer);
    }

    private async Task OnInputFileChanged(InputFileChangeEventArgs e)
    {
        if (e != null && e.File != null)
        {
            var file = e.File;
            // The browser can no longer read this button's earlier pick once another is made, so
            // the parent lets go of that file; its preview, and the URL SetImageUrl gave, stay.
            if (!string.IsNullOrEmpty(ImageData))
            {
                await OnFileDataChanged.InvokeAsync(null);
            }

            if (file.Size > maxFileSize)
            {
                ModifiedSnackBar.ShowMessage("The uploaded image is too large.", Severity.Error, null);
                return;
            }
            // Only these three MIME strings pass; for example, image/gif or image/webp is rejected
            // with the message below.
            if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
            {
                ModifiedSnackBar.ShowMessage("Please upload a valid image.", Severity.Error, null);
                return;
            }
            // The parent receives the file via OnFileDataChanged only once it passed the checks.
            FileData = e.File;
            if (FileData != null)
            {
                await OnFileDataChanged.InvokeAsync(FileData);
            }
            ImgString = await ConvertImgToString(file);
            if (!string.IsNullOrEmpty(ImgString))
            {
                ImageData = $"data:{file.ContentType};base64,{ImgString}";
                ObjectImg = ImageData;
                imgName = FileData.Name;
                // Converts bytes to megabytes rounded to two places, for example 1,572,864 /
                // 1,048,576 = 1.5.
                imgSize = Math.Round((double)file.Size / (1024 * 1024), 2);
                if (SetImageUrl != null)
                {
                    await SetImageUrl.Invoke(ImageData);
                }
                StateHasChanged();
            }
        }
    }
}
