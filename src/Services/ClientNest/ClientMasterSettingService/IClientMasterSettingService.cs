namespace RaldaTor.Services.ClientNest.ClientMasterSettingService
{
    /// <summary>
    /// Injected by AllMasterProduct, which calls none of its members yet.
    /// </summary>
    public interface IClientMasterSettingService
    {
    }

    public class ClientMasterSettingService : IClientMasterSettingService
    {
    }
}
