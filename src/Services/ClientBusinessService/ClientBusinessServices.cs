/*
 * Client-side service that calls the business API over HttpClient, remembers the chosen business
 * in browser local storage, and maps business data between Get DTOs, Create DTOs and company model
 * classes. The fetch methods turn JSON responses into DTOs, while the create and update methods
 * send DTOs as JSON and read back the server's reply. The local-storage methods share a set of
 * fixed string keys that other code must read by the same names. The converters are pure mappings
 * with no shared state, but they handle null input differently: some return null, some return an
 * empty result, and some assume non-null input.
 */
using Blazored.LocalStorage;
using RaldaTor.Shared.DTOs.BizDTO;
using RaldaTor.Shared.Models.Company;
using System.Net.Http.Json;
using System.Text.Json;

namespace RaldaTor.Services.ClientBusinessService
{
    public class ClientBusinessServices : IClientBusinessServices
    {
        /// <summary>
        /// Every request below uses a relative path, so this injected client must have a
        /// BaseAddress set or HttpClient rejects the request.
        /// </summary>
        private readonly HttpClient _httpClient;
        private readonly ILocalStorageService _localStorageService;

        public ClientBusinessServices(HttpClient httpClient, ILocalStorageService localStorageService)
        {
            _httpClient = httpClient;
            _localStorageService = localStorageService;
        }

        public async Task<List<GetBizDTO>> GetAllBiz()
        {

            // GetFromJsonAsync throws HttpRequestException on a non-success status, so an error
            // never reaches the null check. Null comes back only when the body is the JSON literal
            // null.
            var businesses = await _httpClient.GetFromJsonAsync<List<GetBizDTO>>("api/business/get-all-business");
            
            if(businesses == null)
            {
                return null;
            }
            return businesses;
        }

        public async Task<GetBizDTO> GetBiz(int BizId)
        {
            // The id goes straight into the route, so BizId 7 requests
            // api/business/get-business/7. A missing business surfaces as an exception for a
            // non-success status, not as null.
            var business = await _httpClient.GetFromJsonAsync<GetBizDTO>($"api/business/get-business/{BizId}");

            if (business == null)
            {
                return null;
            }

            return business;
        }

        public async Task<GetBizForBinding> GetBizForBinding(int BizId)
        {
            // Same request pattern as GetBiz, but against a different route and returning the
            // GetBizForBinding shape.
            var business = await _httpClient.GetFromJsonAsync<GetBizForBinding>($"api/business/get-biz-for-binding/{BizId}");

            if (business == null)
            {
                return null;
            }

            return business;
        }

        public async Task<GetBizDTO> CreateBiz(RegisterBizDTO bizDTO)
        {
            var response = await _httpClient.PostAsJsonAsync("api/business/add-business", bizDTO);
            // The body is read only after a success status, so an error response whose body is
            // not a GetBizDTO returns null instead of throwing.
            if (response.IsSuccessStatusCode)
            {
                var business = await response.Content.ReadFromJsonAsync<GetBizDTO>();
                return business;
            }else
            {
                return null;
            }

        }

        public async Task<int> UpdateBizDetails(int bizId, UpdateBizProfileDTO bizDTO)
        {
            var response = await _httpClient.PutAsJsonAsync($"api/business/update-biz/{bizId}", bizDTO);
            // The int is read without checking the status code, so the result is whatever number
            // the server writes in the body. A body that is not a JSON number makes
            // ReadFromJsonAsync throw.
            var result = await response.Content.ReadFromJsonAsync<int>();

            return result;
        }


        public async Task AddBizLocal(GetBizDTO biz)
        {
            // The business name, image and id are stored as raw strings under the keys
            // SelectedBiz, BizImg and BizId, which readers elsewhere must use verbatim.
            await _localStorageService.SetItemAsStringAsync("SelectedBiz", biz.BusinessName);
            // A null CompanyImage is stored as an empty string.
            await _localStorageService.SetItemAsStringAsync("BizImg", biz.CompanyImage == null ? "" : biz.CompanyImage);
            // The id is stored as its decimal text, so 42 becomes "42" and must be parsed back to
            // an int when read.
            await _localStorageService.SetItemAsStringAsync("BizId", biz.Id.ToString());
            
        }
        /// <summary>
        /// Only SelectedBiz and BizId are removed. The BizImg key written by AddBizLocal stays in
        /// storage.
        /// </summary>
        public async Task RemoveBizLocal()
        {
            await _localStorageService.RemoveItemAsync("SelectedBiz");
            await _localStorageService.RemoveItemAsync("BizId");
        }

        
        /// <summary>
        /// A null list gives null, but an empty list gives an empty list. For example,
        /// [{Name="Ana", ImgUrl=null}, {Name=""}, null] yields one member, Ana, with ImgUrl "". Id
        /// is copied as is.
        /// </summary>
        public List<CreateTeamMemberDTO> ConvertCreateMember(List<GetTeamMemberDTO> member)
        {
            if (member == null)
            {
                return null;
            }
            return member
                .Where(m => m != null && !string.IsNullOrEmpty(m.Name)) // Ensure member is valid and has a name
                .Select(m => new CreateTeamMemberDTO
                {
                    Id = m.Id,
                    Name = m.Name ?? string.Empty,        // Avoid null, assign default empty string
                    ImgUrl = m.ImgUrl ?? string.Empty,    // Avoid null, assign default empty string
                    MemberProfile = m.MemberProfile ?? string.Empty // Avoid null, assign default empty string
                })
                .ToList();
        }

        /// <summary>
        /// Nothing is filtered here, so every element must be non-null. A null Id becomes 0, so new
        /// and unsaved members all map to Id 0.
        /// </summary>
        public List<GetTeamMemberDTO> ConvertGetMember(List<CreateTeamMemberDTO> member)
        {
            if (member == null)
            {
                return null;
            }
            return member.Select(m => new GetTeamMemberDTO
            {
                Id = m.Id ?? 0,
                Name = m.Name,
                ImgUrl = m.ImgUrl,
                MemberProfile = m.MemberProfile
            }).ToList();
        }

        /// <summary>
        /// This follows the same filtering rules as ConvertCreateMember, keyed on Title: null
        /// entries and entries with a null or empty title are dropped, and the remaining null
        /// strings become empty.
        /// </summary>
        public List<CreateCompanyAwardsDTO> ConvertCreateAward(List<GetAwardsDTO> award)
        {
            if (award == null)
            {
                return null;
            }
            return award
                .Where(a => a != null && !string.IsNullOrEmpty(a.Title)) // Ensure valid awards
                .Select(a => new CreateCompanyAwardsDTO
                {
                    Id = a.Id,
                    Title = a.Title ?? string.Empty,           // Avoid null values
                    AwardPhoto = a.AwardPhoto ?? string.Empty, // Avoid null values
                    Details = a.Details ?? string.Empty        // Avoid null values
                })
                .ToList();
        }
        /// <summary>
        /// A null Id becomes 0. As with ConvertGetMember, no filter runs first, so elements must be
        /// non-null.
        /// </summary>
        public List<GetAwardsDTO> ConvertGetAward(List<CreateCompanyAwardsDTO> award)
        {
            if (award == null)
            {
                return null;
            }
            return award.Select(a => new GetAwardsDTO
            {
                Id = a.Id ?? 0,
                Title = a.Title,
                AwardPhoto = a.AwardPhoto,
                Details = a.Details
            }).ToList();
        }

        /// <summary>
        /// Unlike the member and award converters, an empty input list also returns null. A caller
        /// that passes [] gets null back, not an empty list. Rates is copied without a null
        /// substitute.
        /// </summary>
        public List<CreateCompanyProductOrServiceDTO> ConvertCreateProduct(List<GetProductOrServiceDTO> product)
        {
            if (product == null || product.Count == 0)
            {
                return null;
            }

            return product
                .Where(p => p != null && !string.IsNullOrEmpty(p.ProductOrServiceName)) // Ensure valid products
                .Select(p => new CreateCompanyProductOrServiceDTO
                {
                    Id = p.Id,
                    ProductOrServiceName = p.ProductOrServiceName ?? string.Empty, // Avoid null values
                    ImgUrl = p.ImgUrl ?? string.Empty,   // Avoid null values
                    Description = p.Description ?? string.Empty, // Avoid null values
                    Rates = p.Rates
                })
                .ToList();
        }

        /// <summary>
        /// Entries with an empty product name are dropped in this direction too, so such an entry
        /// never survives a round trip. Null Ids become 0.
        /// </summary>
        public List<GetProductOrServiceDTO> ConvertGetProduct(List<CreateCompanyProductOrServiceDTO> product)
        {
            if (product == null)
            {
                return null;
            }
            return product
            .Where(p => p != null && !string.IsNullOrEmpty(p.ProductOrServiceName)) // Ensure valid products
            .Select(p => new GetProductOrServiceDTO
            {
                Id = p.Id ?? 0,
                ProductOrServiceName = p.ProductOrServiceName,
                ImgUrl = p.ImgUrl,
                Description = p.Description,
                Rates = p.Rates
            })
            .ToList();
        }

        /// <summary>
        /// There is no null check, so product must be non-null; iterating a null list throws
        /// NullReferenceException. An empty list gives an empty list, and each null Id becomes 0.
        /// </summary>
        public List<CompanyProductOrServices> ConvertProductToModel(List<CreateCompanyProductOrServiceDTO> product)
        {
            List<CompanyProductOrServices> cProduct = new List<CompanyProductOrServices>();

            foreach (var p in product)
            {

                cProduct.Add(new CompanyProductOrServices
                {
                    Id = p.Id ?? 0,
                    ProductOrServiceName = p.ProductOrServiceName,
                    ImgUrl = p.ImgUrl,
                    Description = p.Description,
                    Rates = p.Rates
                });

            }
            return cProduct;
        }
        /// <summary>
        /// Same contract as ConvertProductToModel: award must be non-null, no entries are filtered,
        /// and a null Id becomes 0.
        /// </summary>
        public List<CompanyAwards> ConvertAwardToModel(List<CreateCompanyAwardsDTO> award)
        {
            List<CompanyAwards> cAward = new List<CompanyAwards>();

            foreach (var p in award)
            {

                cAward.Add(new CompanyAwards
                {
                    Id = p.Id ?? 0,
                    Title = p.Title,
                    AwardPhoto = p.AwardPhoto,
                    Details = p.Details,                    
                });

            }
            return cAward;
        }

        /// <summary>
        /// Same contract as the other ToModel converters: member must be non-null, every element is
        /// mapped, and a null Id becomes 0.
        /// </summary>
        public List<TeamMember> ConvertMemberToModel(List<CreateTeamMemberDTO> member)
        {
            List<TeamMember> cMember = new List<TeamMember>();

            foreach (var p in member)
            {

                cMember.Add(new TeamMember
                {
                    Id = p.Id ?? 0,
                    Name = p.Name,
                    ImgUrl = p.ImgUrl,
                    MemberProfile = p.MemberProfile,


                });

            }
            return cMember;
        }

        /// <summary>
        /// A null input returns an empty list, not null, so callers can bind the result directly.
        /// Entries are copied one-to-one without filtering.
        /// </summary>
        public List<CreateCompanyBranchDTO> ConvertGetBranchToCreate(List<GetBranchesDTO> branch)
        {
            if (branch == null)
            {
                return new();
            }
            return branch
                .Select(b => new CreateCompanyBranchDTO
                {
                    Id = b.Id,
                    BranchName = b.BranchName,
                    BranchAddress = b.BranchAddress,
                    BranchPhoto = b.BranchPhoto,
                })
                .ToList();
        }

        /// <summary>
        /// A null input returns a default-constructed DTO rather than null. RenewalTerm on the
        /// source feeds TermOfRenewal on the target.
        /// </summary>
        public CreateFranchiseDevelopmentDTO ConvertGetFranchiseToCreate(GetFranchiseDevDTO franchise)
        {
            if (franchise == null)
            {
                return new();
            }

            return new CreateFranchiseDevelopmentDTO
            {
                Id = franchise.Id,
                TermOfFranchise = franchise.TermOfFranchise,
                FranchiseFee = franchise.FranchiseFee,
                ReservationFee = franchise.ReservationFee,
                DownPayment = franchise.DownPayment,
                FranchiseInclusions = franchise.FranchiseInclusions,
                RenewalFee = franchise.RenewalFee,
                TermOfRenewal = franchise.RenewalTerm,
                RoyaltyFee = franchise.RoyaltyFee,

            };
        }

        /// <summary>
        /// A null input returns a default DTO. AnualGrossRevenue on the source maps to
        /// AnnualGrossRevenue on the target, and the other fields copy by the same name.
        /// </summary>
        public CreateFinancialDTO ConvertGetFinancialsToCreate(GetFinancialDTO financial)
        {
            if (financial == null)
            {
                return new();
            }

            return new CreateFinancialDTO
            {
                Id = financial.Id,
                InitialCapital = financial.InitialCapital,
                MonthlyGrossSales = financial.MonthlyGrossSales,
                MonthlyCostOfGoods = financial.MonthlyCostOfGoods,
                MonthlyBusinessExpense = financial.MonthlyBusinessExpense,
                MonthlyNetIncome = financial.MonthlyNetIncome,
                AnnualGrossRevenue = financial.AnualGrossRevenue,
                AnnualNetProfit = financial.AnnualNetProfit
            };
        }

        /// <summary>
        /// A null input returns a default DTO. BusinessPermits maps to BizPermit, and the manpower
        /// list goes through ConvertManpowerToCreate, so a null list becomes an empty one.
        /// </summary>
        public CreateBizOperationDTO ConvertGetBizOptToCreate(GetBizOptDTO bizOpt)
        {
            if (bizOpt == null)
            {
                return new();
            }

            return new CreateBizOperationDTO
            {
                Id = bizOpt.Id,
                ProductMenu = bizOpt.ProductMenu,
                OrganizationalChart = bizOpt.OrganizationalChart,
                BizPermit = bizOpt.BusinessPermits,
                InventoryProcess = bizOpt.InventoryProcess,
                PricingStrategy = bizOpt.PricingStrategy,
                Promotion = bizOpt.Promotion,
                SalesStrategy = bizOpt.SalesStrategy,
                Manpowers = ConvertManpowerToCreate(bizOpt.Manpowers),
            };
        }

        /// <summary>
        /// A null input returns an empty list. Each row's fields, including MontlySalary and
        /// AnnualAnd13thMonth, are copied unchanged.
        /// </summary>
        public List<CreateManpowerDTO> ConvertManpowerToCreate(List<GetManpowerDTO> manpower)
        {
            if (manpower == null)
            {
                return new();
            }
            return manpower
                .Select(mp => new CreateManpowerDTO
                {
                    Id = mp.Id,
                    Position = mp.Position,
                    MontlySalary = mp.MontlySalary,
                    NumberOfEmployees = mp.NumberOfEmployees,
                    AnnualAnd13thMonth = mp.AnnualAnd13thMonth,
                })
                .ToList();
        }
    }
}
