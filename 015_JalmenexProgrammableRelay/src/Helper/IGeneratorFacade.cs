/*
 * Exposes the target Architecture and builds a Bingo from a stream.
 */
using System.IO;

namespace Jalmenex.ProgrammableRelay.Helper
{
    public interface IGeneratorFacade
    {
        Architecture Architecture { get; }
        
        Bingo CreateBingo(Stream stream);
    }
}
