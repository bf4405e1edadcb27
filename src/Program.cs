using Microsoft.AspNetCore.Components.WebAssembly.Hosting;

namespace RaldaTor;

public class Program
{
    public static async Task Main(string[] args)
    {
        var builder = WebAssemblyHostBuilder.CreateDefault(args);
        await builder.Build().RunAsync();
    }
}
