#region Header
/**
 * JsonMapper.Delegates.cs
 *   JSON to .Net object and object to JSON conversions.
 **/
#endregion




namespace LitJson {
    /// <summary>
    /// The typed delegates are public, while the object-typed forms stay internal to LitJson.
    /// </summary>
    internal delegate object ImporterFunc (object input);
    public delegate TValue ImporterFunc<TJson,TValue>(TJson input);

    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
    internal delegate void ExporterFunc (object obj, JsonWriter writer);

}
