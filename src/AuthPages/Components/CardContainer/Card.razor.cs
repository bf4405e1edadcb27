/*
 * Holds the parameters of a card: child content to render and an integer Lg.
 */
using Microsoft.AspNetCore.Components;
using System.Text.Json;

namespace RaldaTor.AuthPages.Components.CardContainer
{
    public partial class Card
    {
        [Parameter] public RenderFragment Content { get; set; }
        [Parameter] public int Lg { get; set; }
    }
}
