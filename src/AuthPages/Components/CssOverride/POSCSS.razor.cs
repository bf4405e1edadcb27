using Microsoft.AspNetCore.Components;

namespace RaldaTor.AuthPages.Components.CssOverride
{
    public partial class POSCSS
    {
    }
}
