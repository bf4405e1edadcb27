/*
 * Declares the client upload calls. Each single-upload method takes one browser-selected
 * IBrowserFile and returns one string. The three carousel methods take a ready-made multipart form
 * and return a list of strings.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace RaldaTor.Services.ClientNest.ClientBlobStorageService
{
    public interface IClientBlobStorageService
    {
        Task<string> UploadAvatar(IBrowserFile payload);
        Task<string> UploadCompanyImage(IBrowserFile payload);
        Task<string> UploadProductImage(IBrowserFile payload);
        Task<string> UploadAwardImage(IBrowserFile payload);
        Task<string> UploadMemberImage(IBrowserFile payload);
        Task<string> UploadBranchImage(IBrowserFile payload);
        Task<string> UploadPermitImage(IBrowserFile payload);
        Task<string> UploadProductMenuImage(IBrowserFile payload);
        Task<string> UploadOrgChartImage(IBrowserFile payload);
        /// <summary>
        /// Here the caller builds the MultipartFormDataContent, so the form can hold several parts,
        /// and the result is a list rather than one string.
        /// </summary>
        Task<List<string>> UploadPaymentCarousel(MultipartFormDataContent payload);
        Task<string> UploadExpense(IBrowserFile payload);
        Task<string> UploadAttendance(IBrowserFile payload);
        Task<List<string>> UploadProductCarousel(MultipartFormDataContent payload);
        Task<List<string>> UploadPODeliveryCarousel(MultipartFormDataContent payload);
    }
}
