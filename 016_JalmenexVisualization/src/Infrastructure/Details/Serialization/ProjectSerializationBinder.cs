using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization;

/// <summary>
/// The types that the binary formatter may make while it reads the program's files (the project, its screens and its
/// module data): the program's own and the diagram library's, arrays and generic collections of them, and the framework's
/// plain values that those files hold. Any other type named in the data stops the reading before an object of it is made.
/// </summary>
public sealed class ProjectSerializationBinder : SerializationBinder
{
    private static readonly HashSet<Assembly> OwnAssemblies = new()
    {
        typeof(ProjectSerializationBinder).Assembly, typeof(Nevron.Diagram.NDrawingDocument).Assembly, typeof(Nevron.GraphicsCore.NPointF).Assembly
    };

    /// <summary>
    /// A dictionary's data names its key comparer, the framework's default one.
    /// </summary>
    private static readonly HashSet<Type> FrameworkTypes = new()
    {
        typeof(Guid), typeof(DateTime), typeof(TimeSpan), typeof(decimal), typeof(Nullable<>), typeof(List<>), typeof(Dictionary<,>),
        typeof(KeyValuePair<,>), EqualityComparer<Guid>.Default.GetType().GetGenericTypeDefinition(), typeof(Color), typeof(Bitmap)
    };

    public override Type BindToType(string assemblyName, string typeName)
    {
        var type = Type.GetType(typeName + ", " + assemblyName);
        if (type is null || !IsAllowed(type))
            throw new SerializationException(typeName + ", " + assemblyName);
        return type;
    }

    private static bool IsAllowed(Type type)
        => type.IsArray ? IsAllowed(type.GetElementType())
            : type.IsConstructedGenericType ? IsAllowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed)
            : type.IsPrimitive || type.IsEnum || type == typeof(string) || OwnAssemblies.Contains(type.Assembly) || FrameworkTypes.Contains(type);
}
