using System;

namespace ReplicationAddOn.Annotations
{
    /// <summary>
    /// Specify what is considered to be used implicitly when marked
    /// with <see cref="ReplicationAddOn.Annotations.MeansImplicitUseAttribute"/> or <see cref="UsedImplicitlyAttribute"/>.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is equal to Itself, which is 1, so a check for Default also matches Itself.
        /// WithMembers is Itself combined with Members, giving 3.
        /// </summary>
        Default = Itself,
        Itself = 1,

        /// <summary>
        /// Members of entity marked with attribute are considered used.
        /// </summary>
        Members = 2,

        /// <summary>
        /// Inherited entities are considered used.
        /// </summary>
        WithInheritors = 4,

        /// <summary>
        /// Entity marked with attribute and all its members considered used.
        /// </summary>
        WithMembers = Itself | Members
    }
}
