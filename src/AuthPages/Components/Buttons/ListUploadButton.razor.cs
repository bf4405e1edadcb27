/*
 * Handles an input-file change. Every file in the selection goes to the parent at once through
 * OnFilesSelected. When exactly one file was picked, it is checked for size and image type, handed
 * on through OnFileDataChanged, read fully into memory and turned into a base64 data URL that
 * serves as the preview and is passed to SetImageUrl. A file that fails a check raises an error
 * through the injected snack bar and stops the flow. Clear resets only the displayed name and
 * size.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using MudBlazor;
using RaldaTor.Utilities;


namespace RaldaTor.AuthPages.Components.Buttons;

public partial class ListUploadButton : ComponentBase
{
    [Parameter]
    public int? Id { get; set; }
    [Inject]
    private ModifiedSnackBar ModifiedSnackBar { get; set; } = default!;

    [Parameter]
    public string ObjectImg { get; set; } = string.Empty;
    [Parameter]

    public Func<string, Task>? SetImageUrl { get; set; }
    [Parameter]
    public IBrowserFile? FileData { get; set; }
    [Parameter]
    public EventCallback<IBrowserFile> OnFileDataChanged { get; set; }
    /// <summary>Every file of one selection, for the forms that keep several (product and delivery photos).</summary>
    [Parameter]
    public EventCallback<IReadOnlyList<IBrowserFile>> OnFilesSelected { get; set; }
    [Parameter]
    public string Title { get; set; } = string.Empty;

    public string? ImgString;

    public string ImageData = string.Empty;
    /// <summary>
    /// 5 × 1024 × 1024 = 5,242,880 bytes. This is also the limit passed to OpenReadStream, which
    /// throws on a longer stream, so the size check below keeps reads within it.
    /// </summary>
    private long maxFileSize = 1024 * 1024 * 5; // 5 MB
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
        // The buffer is sized from the reported file size, and ReadExactlyAsync either fills it
        // completely or throws.
        byte[] buffer = new byte[file.Size];
        await using var stream = file.OpenReadStream(maxFileSize);
        await stream.ReadExactlyAsync(buffer);
        // converts buffer to base 64 string
        return Convert.ToBase64String(buffer);
    }

    private async Task OnInputFileChanged(InputFileChangeEventArgs e)
    {
        // This runs before any check, so the parent also receives a single file that is later
        // rejected below.
        if (e != null)
            await OnFilesSelected.InvokeAsync(e.GetMultipleFiles(e.FileCount));
        // File throws when several files were chosen at once; those reach OnFilesSelected only.
        if (e != null && e.FileCount == 1)
        {
            var file = e.File;

            if (file.Size > maxFileSize)
            {
                ModifiedSnackBar.ShowMessage("The uploaded image is too large.", Severity.Error, null);
                return;
            }
            if (file.ContentType != "image/jpeg" && file.ContentType != "image/png" && file.ContentType != "image/jpg")
            {
                ModifiedSnackBar.ShowMessage("Please upload a valid image.", Severity.Error, null);
                return;
            }
            // The page is notified only of a file that passed the size and type checks.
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
                // Converts to megabytes rounded to two places, for example 2,621,440 bytes /
                // 1,048,576 = 2.5.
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
