#region Header
/**
 * Lexer.cs
 *   JSON lexer implementation based on a finite state machine.
 **/
#endregion




namespace LitJson
{
    /// <summary>
    /// Values are implicit, so reordering these changes their numbers.
    /// </summary>
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
