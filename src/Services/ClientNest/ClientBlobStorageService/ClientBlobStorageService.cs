/*
 * Uploads files picked in the browser to the server's api/BlobStorage routes, with one method per
 * kind of image or document, and hands back what the server replies. Each single-file method wraps
 * the file in a fresh multipart form, posts it, and returns the reply body as text, or an empty
 * string when the status is not a success. The three carousel methods instead post a multipart
 * form the caller has built and read back a JSON list of strings. Only the company image upload
 * touches shared state: on success it also saves the reply in browser local storage under BizImg.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Http.Json;

namespace RaldaTor.Services.ClientNest.ClientBlobStorageService
{
    public class ClientBlobStorageService : IClientBlobStorageService
    {
        private readonly HttpClient _http;
        /// <summary>
        /// Used only by UploadCompanyImage, to keep the reply from the last successful company
        /// image upload.
        /// </summary>
        private readonly ILocalStorageService LocalStorageService;
        public ClientBlobStorageService(HttpClient http, ILocalStorageService localStorageService)
        {
            _http = http;
            LocalStorageService = localStorageService;
        }

        /// <summary>
        /// Returns the server's reply body unchanged as text, with no JSON decoding. An empty
        /// string means a non-success status, while network errors and oversized files surface as
        /// exceptions instead.
        /// </summary>
        public async Task<string> UploadAvatar(IBrowserFile payload)
        {
            // 5 * 1024 * 1024 = 5,242,880 bytes is the largest file OpenReadStream lets through; a
            // bigger file makes it throw rather than being cut short. The same cap is repeated in
            // every single-file upload below.
            var maxFileSize = 1024 * 1024 * 5;
            // Disposing the multipart form at the end of the method also disposes the file part
            // added to it, so the browser stream stays open until the post has completed.
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            // Passes on the browser-reported MIME type so the server sees the same content type
            // the picked file had.
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            // The part name and the original file name go into the part's Content-Disposition
            // header. The server route has to read the file from this part name, and every
            // single-file upload here uses the same one.
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-avatar", content);
           
            // A successful reply with an empty body also comes back as an empty string, the same
            // value as a failure.
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same upload flow as UploadAvatar, posted to upload-company-img, with one extra step on
        /// success.
        /// </summary>
        public async Task<string> UploadCompanyImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-company-img", content);
            
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();

                // Stored before returning and only on success, so a failed upload leaves any
                // earlier value under BizImg in place.
                await LocalStorageService.SetItemAsStringAsync("BizImg", data);
                return data;
            }

            return string.Empty;
        }

        /// <summary>
        /// Same flow as UploadAvatar against upload-product-img: the reply text on success, an
        /// empty string otherwise.
        /// </summary>
        public async Task<string> UploadProductImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var response = await _http.PostAsync("api/BlobStorage/upload-product-img", content);
            
            if (response.IsSuccessStatusCode)
            {
                var data = await response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Award image upload, identical to UploadAvatar apart from the upload-award-img route.
        /// </summary>
        public async Task<string> UploadAwardImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-award-img", content);
            
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Member image upload through the same single-file flow, posted to upload-member-img.
        /// </summary>
        public async Task<string> UploadMemberImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-member-img", content);
            
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Branch image upload through the same single-file flow, posted to upload-branch-img.
        /// </summary>
        public async Task<string> UploadBranchImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-branch-img", content);

            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Permit image upload through the same single-file flow and 5 MB cap, posted to
        /// upload-permit-img.
        /// </summary>
        public async Task<string> UploadPermitImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-permit-img", content);

            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Product menu image upload through the same single-file flow, posted to
        /// upload-product-menu-img.
        /// </summary>
        public async Task<string> UploadProductMenuImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-product-menu-img", content);
            
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Org chart image upload through the same single-file flow, posted to
        /// upload-org-chart-img.
        /// </summary>
        public async Task<string> UploadOrgChartImage(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-org-chart-img", content);
            
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Posts the caller's multipart form as is, so the caller sets the file count, part names
        /// and size limits. The form is not disposed here, so the caller keeps ownership of it.
        /// </summary>
        public async Task<List<string>> UploadPaymentCarousel(MultipartFormDataContent payload)
        {
           var _response = await _http.PostAsync("api/BlobStorage/upload-payment-carousel", payload);
            // Starts as an empty list so that a failed status or a JSON null body both return an
            // empty list instead of null. A success body that is not a JSON array of strings makes
            // ReadFromJsonAsync throw.
            List<string> data = new List<string>();

            if(_response.IsSuccessStatusCode)
            {
                var res = await _response.Content.ReadFromJsonAsync<List<string>>();
                if(res is not null)
                {
                    data = res;
                }
            }
            return data;
        }

        /// <summary>
        /// Expense file upload through the same single-file flow and 5 MB cap, posted to
        /// upload-expense.
        /// </summary>
        public async Task<string> UploadExpense(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-expense", content);
            
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Attendance file upload through the same single-file flow, posted to upload-attendance.
        /// </summary>
        public async Task<string> UploadAttendance(IBrowserFile payload)
        {
            var maxFileSize = 1024 * 1024 * 5;
            using var content = new MultipartFormDataContent();
            var fileContent = new StreamContent(payload.OpenReadStream(maxFileSize));
            fileContent.Headers.ContentType = new MediaTypeHeaderValue(payload.ContentType);
            content.Add(content: fileContent, name: "\"files\"", fileName: payload.Name);

            var _response = await _http.PostAsync("api/BlobStorage/upload-attendance", content);
            
            if (_response.IsSuccessStatusCode)
            {
                var data = await _response.Content.ReadAsStringAsync();
                return data;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same caller-built multipart post and empty-list fallback as UploadPaymentCarousel, sent
        /// to upload-product-carousel.
        /// </summary>
        public async Task<List<string>> UploadProductCarousel(MultipartFormDataContent payload)
        {
            var _response = await _http.PostAsync("api/BlobStorage/upload-product-carousel", payload);
            List<string> data = new List<string>();
            
            if (_response.IsSuccessStatusCode)
            {
                var res = await _response.Content.ReadFromJsonAsync<List<string>>();
                if (res is not null)
                {
                    data = res;
                }
            }
            return data;
        }
        /// <summary>
        /// Same as the other carousel uploads, but sent to upload-delivery-carousel.
        /// </summary>
        public async Task<List<string>> UploadPODeliveryCarousel(MultipartFormDataContent payload)
        {
            var _response = await _http.PostAsync("api/BlobStorage/upload-delivery-carousel", payload);
            List<string> data = new List<string>();

            if (_response.IsSuccessStatusCode)
            {
                var res = await _response.Content.ReadFromJsonAsync<List<string>>();
                if (res is not null)
                {
                    data = res;
                }
            }
            return data;
        }
    }
}
