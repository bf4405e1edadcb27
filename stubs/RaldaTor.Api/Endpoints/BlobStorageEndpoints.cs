// Stand-in for the back-end's blob storage: uploaded files are kept in memory and served back at
// the URL the upload returns.
using System.Collections.Concurrent;

namespace RaldaTor.Api;

public record StoredFile(byte[] Content, string ContentType);

public static class BlobStorageEndpoints
{
    public static void MapBlobStorageEndpoints(this WebApplication app)
    {
        var blobs = app.MapGroup("api/BlobStorage");

        // upload-avatar, upload-company-img, ... answer the file's URL as text; the *-carousel
        // uploads take several files and answer their URLs as a JSON list.
        blobs.MapPost("{kind}", async (string kind, HttpRequest request, StubData data) =>
        {
            var form = await request.ReadFormAsync();
            if (form.Files.Count == 0)
                return Results.BadRequest("No file.");
            var urls = new List<string>();
            foreach (var file in form.Files)
            {
                using var stream = new MemoryStream();
                await file.CopyToAsync(stream);
                var id = Guid.NewGuid().ToString("N");
                data.Files[id] = new StoredFile(stream.ToArray(), file.ContentType ?? "application/octet-stream");
                urls.Add($"/api/BlobStorage/files/{id}/{Uri.EscapeDataString(Path.GetFileName(file.FileName))}");
            }
            return kind.EndsWith("-carousel") ? Results.Ok(urls) : Results.Text(urls[0]);
        }).DisableAntiforgery();

        blobs.MapGet("files/{id}/{name}", (string id, string name, StubData data)
            => data.Files.TryGetValue(id, out var file) ? Results.File(file.Content, file.ContentType) : Results.NotFound());
    }
}

public partial class StubData
{
    public ConcurrentDictionary<string, StoredFile> Files { get; } = new();
}
