/*
 * Asynchronously converts a component from a source file into a destination file.
 */
using System;
using System.Threading.Tasks;

namespace Jalmenex.ExternalInterfaces;
public interface IOldComponentConverter
{
    Task Convert(string sourceFileName, string destinationFileName);
}
