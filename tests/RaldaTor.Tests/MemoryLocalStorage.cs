/*
 * Keeps browser local storage in a dictionary of key to text. Typed setters store JSON and string
 * setters store the text as given. Typed reads parse JSON and fall back to raw text only for
 * strings. Nothing outlives the instance, so each ClientContext starts with empty storage.
 */
using Blazored.LocalStorage;
using System.Text.Json;

namespace RaldaTor.Tests;

/// <summary>The browser's local storage for tests: values kept as the text the browser would keep.</summary>
public class MemoryLocalStorage : ILocalStorageService
{
    private readonly Dictionary<string, string> items = new();

    public event EventHandler<ChangingEventArgs>? Changing;
    public event EventHandler<ChangedEventArgs>? Changed;

    public ValueTask ClearAsync(CancellationToken cancellationToken = default) { items.Clear(); return default; }
    public ValueTask<bool> ContainKeyAsync(string key, CancellationToken cancellationToken = default) => new(items.ContainsKey(key));
    public ValueTask<string?> GetItemAsStringAsync(string key, CancellationToken cancellationToken = default) => new(items.GetValueOrDefault(key));
    /// <summary>
    /// An index past the end yields null rather than throwing.
    /// </summary>
    public ValueTask<string?> KeyAsync(int index, CancellationToken cancellationToken = default) => new(items.Keys.ElementAtOrDefault(index));
    public ValueTask<IEnumerable<string>> KeysAsync(CancellationToken cancellationToken = default) => new(items.Keys.ToList());
    public ValueTask<int> LengthAsync(CancellationToken cancellationToken = default) => new(items.Count);
    public ValueTask RemoveItemAsync(string key, CancellationToken cancellationToken = default) { items.Remove(key); return default; }
    public ValueTask RemoveItemsAsync(IEnumerable<string> keys, CancellationToken cancellationToken = default) { foreach (var key in keys) items.Remove(key); return default; }
    public ValueTask SetItemAsStringAsync(string key, string data, CancellationToken cancellationToken = default) { items[key] = data; return default; }
    /// <summary>
    /// A string set this way is kept as JSON, so abc is stored quoted as "abc" and reads back
    /// unchanged through GetItemAsync.
    /// </summary>
    public ValueTask SetItemAsync<T>(string key, T data, CancellationToken cancellationToken = default) { items[key] = JsonSerializer.Serialize(data); return default; }

    /// <summary>Like Blazored: JSON when it parses, else the raw text for a string.</summary>
    public ValueTask<T?> GetItemAsync<T>(string key, CancellationToken cancellationToken = default)
    {
        // A missing key returns default: null for reference types, 0 for int.
        if (!items.TryGetValue(key, out var value)) return new(default(T));
        // Text stored raw, such as abc, is not valid JSON, so the read fails and a string request
        // returns abc as is; for any other type the JsonException propagates.
        try { return new(JsonSerializer.Deserialize<T>(value)); }
        catch (JsonException) when (typeof(T) == typeof(string)) { return new((T)(object)value); }
    }
}
