using System;

namespace System.Runtime.CompilerServices
{
    // A C# 8.0 compatible compiler emits attributes to encode nullable
    // reference types that cannot be represented in another way. 
    // When nullable reference type features are imported via IL, 
    // this attribute is used to determine the meaning of nullable 
    // reference type annotations. If the attribute is not present, 
    // then a nullable reference type annotation is interpreted as 
    // being metadata inconsistency (ie, nullable annotation in C# 7.3).
    /// <summary>
    /// DON'T use these attributes in your code!
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field |
        AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter,
        AllowMultiple = false,
        Inherited = false
    )]
    sealed partial class NullableAttribute : Attribute
    {
        /// <summary>
        /// The single-byte form is stored as a one-element array, so readers always see an array.
        /// </summary>
        public NullableAttribute(Byte P)
            =>NullableFlags = new[] { P };

        /// <summary>
        /// The array is stored without copying. It carries one flag per type position.
        /// </summary>
        public NullableAttribute(Byte[] b)
            => NullableFlags = b;
    }


    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method |
        AttributeTargets.Interface | AttributeTargets.Delegate,
        AllowMultiple = false,
        Inherited = false
    )]
    sealed partial class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Default nullability applied to members of the annotated type or method.
        /// </summary>
        public NullableContextAttribute(byte P)
            => Flag = P;
    }
}
