using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Jalmenex.Tests")]
