/*
 * Answers whether a file exists through File.Exists, which returns false rather than throwing for
 * null or invalid paths.
 */
using System.IO;
using Jalmenex.Visualization.Infrastructure.Adapters;

namespace Jalmenex.Visualization.Infrastructure.Details.Services
{
    internal sealed class CheckFileExistenceService : ICheckFileExistenceService
    {
        public bool IsFileExist(string filePath)
        {
            return File.Exists(filePath);
        }
    }
}
