namespace ReplicationAddOn.Annotations
{
    /// <summary>
    /// Specifies the condition type.
    /// </summary>
    public enum AssertionConditionType
    {
        /// <summary>
        /// Signifies that the condition is true
        /// </summary>
        IS_TRUE = 0,

        /// <summary>
        /// Signifies that the condition is false
        /// </summary>
        IS_FALSE = 1,

        /// <summary>
        /// Signifies that the condition is null
        /// </summary>
        IS_NULL = 2,

        /// <summary>
        /// Signifies that the condition is not null
        /// </summary>
        IS_NOT_NULL = 3
    }
}
