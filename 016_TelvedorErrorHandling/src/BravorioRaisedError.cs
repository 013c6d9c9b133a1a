/*
 * Describes one raising of an error: its code, an optional exception, a warning flag, and a log
 * description with its arguments. Each object also gets a new Guid and the local time when it is
 * created.
 */
using System;
using Newtonsoft.Json;

namespace Telvedor.ErrorHandling;

[Serializable]
public class BravorioRaisedError
{
    public BravorioErrorCode BravorioErrorCode { get; set; } = null!;

    /// <summary>
    /// Marked to be skipped by [Serializable] serialization, Newtonsoft and System.Text.Json alike.
    /// </summary>
    [NonSerialized] private Exception? _exception;

    [JsonIgnore]
    [System.Text.Json.Serialization.JsonIgnore]
    public Exception? Exception
    {
        get => _exception;
        set => _exception = value;
    }

    public Guid Id { get; } = Guid.NewGuid();
    public bool IsWarning { get; set; }
    public string CustomDescription { get; set; } = string.Empty;
    public object[] DescriptionObjects { get; set; } = System.Array.Empty<object>();
    public DateTime ErrorTime { get; set; } = DateTime.Now;
}
