/*
 * Packs device data, the frame stream and the serialized command list into a .resources file, then
 * has the injected compiler build the utility. Programming writes every entry through one
 * ResourceWriter. Any exception while writing is reported to the error stream and yields false.
 * The writer is closed whenever it was created. The compiler runs only after that close, using the
 * same error stream as its log.
 */
using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ReplicationAddOn.Interfaces;

namespace ReplicationAddOn
{
    public sealed class ResourceWriteController : IProgrammingController
    {
        private readonly string _fileResources;
        private readonly IUtiliteCompiler _compiler;
        private readonly CommunicationWithCommands _commandCommunication;
        private readonly IResourceData _resourceData;

        /// <summary>
        /// Every dependency is checked up front; an empty resource path counts as missing, just
        /// like a null one.
        /// </summary>
        internal ResourceWriteController(string fileResources, IUtiliteCompiler compiler, CommunicationWithCommands commandCommunication, IResourceData resourceData)
        {
            if (commandCommunication == null)
            {
                throw new ArgumentNullException("commandCommunication");
            }
            if (compiler == null)
            {
                throw new ArgumentNullException("compiler");
            }
            if (String.IsNullOrEmpty(fileResources))
            {
                throw new ArgumentNullException("fileResources");
            }
            if (resourceData == null)
            {
                throw new ArgumentNullException("resourceData");
            }
            _fileResources = fileResources;
            _compiler = compiler;
            _commandCommunication = commandCommunication;
            _resourceData = resourceData;
        }

        public bool Programming(Stream frameStream, IConfigurationLoader configurationLoader, IMessageStreamOut errorStreamOut)
        {
            if (frameStream == null)
            {
                throw new ArgumentNullException("frameStream");
            }
            if (errorStreamOut == null)
            {
                throw new ArgumentNullException("errorStreamOut");
            }

            ResourceWriter resourceWriter = null;
            
            try
            {
                resourceWriter = new ResourceWriter(_fileResources);
                resourceWriter.AddResource("LoaderDeviceVersion", _resourceData.GetLoaderDeviceVersion());
                resourceWriter.AddResource("LoaderVersion", _resourceData.GetLoaderVersion());
                
                resourceWriter.AddResource("FirmwareVersion", _resourceData.FirmwareVersion);
                resourceWriter.AddResource("DeviceName", _resourceData.DeviceName);
                resourceWriter.AddResource("DevTagValue", _resourceData.GetDevValue());
                
                var streamAd = _resourceData.GetAlgorithmDescription();
                if (streamAd != null)
                {
                    // Disposing the reader also disposes the stream from GetAlgorithmDescription;
                    // the stream is read whole by its Length, and a null stream simply leaves the
                    // AlgorithmDescription entry out.
                    using (var algorthimDescriptionData = new BinaryReader(streamAd))
                    {
                        var algorithmDescriptionArray = algorthimDescriptionData.ReadBytes((int)algorthimDescriptionData.BaseStream.Length);
                        resourceWriter.AddResource("AlgorithmDescription", algorithmDescriptionArray);
                    }
                }

                // Rewinding needs a seekable stream and makes the read start at the beginning
                // wherever the caller left the position.
                frameStream.Position = 0;

                // The reader closes frameStream when disposed, so the caller cannot reuse it after
                // this call.
                using (var frameBinaryReader = new BinaryReader(frameStream))
                {
                    var framesStreamData = frameBinaryReader.ReadBytes((int)frameStream.Length);

                    // ReadBytes returns fewer bytes when the stream ends early, e.g. 90 of a
                    // reported 100; such a short read is treated as an error.
                    if (framesStreamData.Length < frameStream.Length)
                    {
                        throw new InvalidOperationException(Properties.Resources.String3);
                    }

                    resourceWriter.AddResource("FramesStream", framesStreamData);
                }

                // Runs before the commands are read below, so the serialized Parameters are taken
                // after the project configuration has been loaded through the command
                // communication.
                _resourceData.LoadProjectConfiguration(_commandCommunication, configurationLoader);

                var binaryFormatter = new BinaryFormatter();

                using (var parametersStream = new MemoryStream())
                {
                    // The commands are copied into a List and binary-serialized; a command that
                    // cannot be serialized throws here, lands in the catch and makes the method
                    // return false.
                    binaryFormatter.Serialize(parametersStream, _commandCommunication.GetCommands().ToList());
                    resourceWriter.AddResource("Parameters", parametersStream.ToArray());
                }
            }
            catch (Exception ex)
            {
                if (errorStreamOut.IsPrompt)
                {
                    // Only the innermost exception's message is shown, and nothing is written when
                    // the stream is not a prompt; false is returned either way.
                    errorStreamOut.WriteMessage(": error " + ex.GetBaseException().Message);
                }
                return false;
            }
            finally
            {
                if (resourceWriter != null)
                {
                    resourceWriter.Close();
                }
            }

             // Exceptions from Compile are not caught here, and true is returned whatever the
             // build outcome, since Compile reports success only through its event.
             _compiler.Compile(errorStreamOut);
             return true;
        }
    }
}
