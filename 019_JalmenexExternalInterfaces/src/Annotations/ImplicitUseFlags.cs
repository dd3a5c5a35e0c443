using System;

namespace Jalmenex.ExternalInterfaces.Annotations
{
    /// <summary>
    /// Indicates the kind of the implicit use of a symbol.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default value for the annotation.
        /// Usage is determined from the kind of element a symbol is declared in.
        /// Implicit use is assumed for exported symbols.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Only entity marked with attribute considered used.
        /// </summary>
        Access = 1,

        /// <summary>
        /// Indicates implicit assignment to a member.
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature.
        /// That means ‘any constructor with such signature here’.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// Indicates implicit instantiation of a type.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,

    }

    /// <summary>
    /// Specify what is considered used implicitly when marked with <see cref="ImplicitUseKindFlags"/> or <see cref="ImplicitUseTargetFlags"/>.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default value for the annotation.
        /// Only the marked entity itself is considered used.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Only entity marked with attribute considered used.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Indicates implicit use of all the type members when the type itself is used.
        /// </summary>
        Members = 2,

        /// <summary>
        /// Includes the type and all its members.
        /// </summary>
        WithMembers = Itself | Members

    }
}
