/*
 * Exposes one optional CssClass parameter on the card skeleton, defaulting to empty.
 */
using Microsoft.AspNetCore.Components;
using System;

namespace RaldaTor.AuthPages.Components.Skeleton
{
    public partial class CardSkeleton
    {
        [Parameter]
        public string? CssClass { get; set;} = String.Empty;
    }
}
