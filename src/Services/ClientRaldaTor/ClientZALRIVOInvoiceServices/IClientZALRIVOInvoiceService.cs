using RaldaTor.Shared.DTOs.ZALRIVOInvoiceDTO;
using RaldaTor.Shared.DTOs.ZALRIVOServiceDTO;
using RaldaTor.Shared.Response;


namespace RaldaTor.Services.ClientRaldaTor.ClientZALRIVOInvoiceServices
{
    /// <summary>
    /// Interface for ZALRIVOInvoice
    /// </summary>
    public interface IClientZALRIVOInvoiceService
    {
        /// <summary>
        /// A single invoice comes back as GetZALRIVOInvoiceDTO, a different type from the
        /// GetAllZALRIVOInvoiceDTO rows in the lists.
        /// </summary>
        Task<GetZALRIVOInvoiceDTO> GetZALRIVOInvoice(int InvoiceId);
        /// <summary>
        /// Listing and search share the ZALRIVO paging DTO.
        /// </summary>
        Task<PaginatedTableResponse<GetAllZALRIVOInvoiceDTO>> GetAllZALRIVOInvoice(GetZALRIVOPaginatedDTO request);
        Task<PaginatedTableResponse<GetAllZALRIVOInvoiceDTO>> SearchInvoice(GetZALRIVOPaginatedDTO request);
    }
}
