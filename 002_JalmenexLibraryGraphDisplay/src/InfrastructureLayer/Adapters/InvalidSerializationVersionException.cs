/*
 * Defines an exception type that adds nothing to Exception but its name and a constructor passing
 * the message straight to the base class.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters
{
    public class InvalidSerializationVersionException : Exception
    {
        public InvalidSerializationVersionException(string message) : base(message)
        {
        }
    }
}
