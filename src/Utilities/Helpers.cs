/*
 * Static helpers that format money, clock times and elapsed time. They also check an object for
 * blank string properties and call JavaScript to turn a page element into a PDF.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Globalization;
using System.Reflection;

namespace RaldaTor.Utilities;

public class Helpers
{
    public static string FormatToPhilippinePeso(float price)
    {
        CultureInfo philippineCulture = new CultureInfo("en-PH");
        return price.ToString("C", philippineCulture);
    }

    public static string GetTime(DateTime dateTime)
    {
        // The hh and tt pattern gives a 12-hour clock with an AM/PM marker taken from the current
        // culture, so 13:05 shows as 01:05 PM.
        return dateTime.ToString("hh:mm tt");
    }

    public static string FormatTime(TimeSpan time)
    {
        // A span of 24 hours or more rolls into a later day, so 25:30 displays as 01:30 AM.
        DateTime dateTime = DateTime.Today.Add(time);
        return dateTime.ToString("hh:mm tt");
    }

    public static bool HasEmptyProperties<T>(T obj, params string[] excludedProp)
    {
        // Only public string properties of the compile-time type T are checked. Null and empty
        // strings count as empty, but whitespace does not, and the first empty property ends the
        // check.
        var props = typeof(T).GetProperties()
                        .Where(p => !excludedProp.Contains(p.Name))
                        .Where(p => p.PropertyType == typeof(string))
                        .ToList();

        foreach (var prop in props)
        {
            var value = prop.GetValue(obj) as string;
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }
        }

        return false;
    }


    public static async Task GeneratePdf(IJSRuntime _jsRuntime, string fileName = "zalrivo", string id = "content-to-pdf")
    {
        var pdfData = new
        {
            scale = 1,
            filename = fileName,
            image = new { type = "jpeg", quality = 0.98 },
            margin = new { top = 2 },
            jsPDF = new { unit = "pt", format = "letter", orientation = "portrait" }
        };

        await _jsRuntime.InvokeVoidAsync("html2pdfInterop.generatePdf", id, pdfData);
    }
    public static string GetTimeElapsed(DateTime? dateCreated)
    {

        // The current Manila time is compared with dateCreated, so dateCreated is expected in
        // Manila local time. A future date gives a negative span and so "just now", and 90 minutes
        // gives "1 hours ago".
        TimeZoneInfo phTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Asia/Manila");
        DateTime phTime = TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, phTimeZone);

        if (dateCreated==null)
            return string.Empty;
       
        TimeSpan timeSpan = phTime - dateCreated ?? TimeSpan.Zero;

        if (timeSpan.TotalSeconds < 1)
            return "just now";

        if (timeSpan.TotalMinutes < 1)
            return $"{timeSpan.Seconds} seconds ago";

        if (timeSpan.TotalHours < 1)
            return $"{timeSpan.Minutes} minutes ago";

        if (timeSpan.TotalDays < 1)
            return $"{timeSpan.Hours} hours ago";

        return $"{timeSpan.Days} days ago";
    }

    public static DateTime PHTime()
    {
        TimeZoneInfo phTimeZone = TimeZoneInfo.FindSystemTimeZoneById("Asia/Manila");
       return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, phTimeZone);
    }
}
