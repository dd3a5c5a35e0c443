/*
 * Supplies an ISurrogateSelector for .NET runtime serialization of variables.
 */
using System.Runtime.Serialization;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface ISerializeComponent
{
    ISurrogateSelector CreateVariableSurrogateSelector();
}
