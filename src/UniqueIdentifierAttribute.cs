using System;

/// <summary>
/// Marks a string field that holds an asset's unique ID.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class UniqueIdentifierAttribute : Attribute {
}
