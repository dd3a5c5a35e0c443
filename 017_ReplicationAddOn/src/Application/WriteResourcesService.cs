/*
 * Packs device metadata, frame data and optional extra files into a .resources file on a
 * background task, then runs a compiler over that file. Both public write methods check their
 * arguments and hand off to WriteUserProgramAsync. The shared ResourceData supplies the fixed
 * metadata entries, and CommunicationWithCommands supplies the commands that are serialized last.
 * A failed write is reported once through the error stream, skips compilation and makes the
 * returned task yield false. BuildProject is a separate step that resets the command communication
 * and hands a BuildProjectCommand to the command processor.
 */
using Expressions;
using ProgramRelayFbd.Messages.Commands;
using ReplicationAddOn.Domain;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Threading.Tasks;
using ReplicationAddOn.Properties;

namespace ReplicationAddOn.Application
{
    /// <summary>
    /// Служба сеанса записи сервисов.
    /// </summary>
    public sealed class WriteResourcesService : IWriteResourcesService
    {
        /// <summary>
        /// Source of the communication commands serialized into every written resource file;
        /// BuildProject resets it.
        /// </summary>
        private readonly CommunicationWithCommands _commandCommunication;

        private readonly ResourceData _resourceData;

        private readonly CommandProcessor.ICommandProcessor _logicCommandProcessor;

        /// <summary>
        /// Prefix placed before the base exception message when the resource write faults, so the
        /// logged line reads ": error " followed by that message.
        /// </summary>
        internal const string ErrorTemplate = ": error ";
        internal const string WarningTemplate = ": warning ";

        internal WriteResourcesService(CommunicationWithCommands commandCommunication,
            ResourceData resourceData,
            CommandProcessor.ICommandProcessor logicCommandProcessor)
        {
            // All three dependencies are required; a null one fails construction with
            // ArgumentNullException.
            _commandCommunication = commandCommunication ?? throw new ArgumentNullException(nameof(commandCommunication));
            _resourceData = resourceData ?? throw new ArgumentNullException(nameof(resourceData));
            _logicCommandProcessor = logicCommandProcessor ?? throw new ArgumentNullException(nameof(logicCommandProcessor));
        }

        /// <summary>
        /// Прогрузить сборку проекта.
        /// </summary>
        public void BuildProject()
        {
            // Reset runs before the build command is handled, and the processor's result is then
            // checked with ThrowIfCommandExecutedWithException.
            _commandCommunication.Reset();
            _logicCommandProcessor
                .Handle(new BuildProjectCommand())
                .ThrowIfCommandExecutedWithException();
        }

        /// <summary>
        /// Записать ресурсы мастера вместе с дополнительными файлами.
        /// </summary>
        /// <param name="frameStream">Потоки фреймов.</param>
        /// <param name="additionalFiles">Дополнительные файлы.</param>
        /// <param name="fileResources">Файл ресурсов.</param>
        /// <param name="compiler">Сборщик компиляции.</param>
        /// <param name="resourcesSerializer">Сериализатор ресурсов.</param>
        /// <param name="errorStreamOut">Поток вывода ошибок.</param>
        public Task<bool> WriteUserProgramWithAdditionalFiles(
            byte[] frameStream,
            IEnumerable<AdditionalFile> additionalFiles,
            string fileResources,
            IUtiliteCompiler compiler,
            IResourcesSerializer resourcesSerializer,
            IMessageStreamOut errorStreamOut)
        {
            // These checks throw synchronously, before any task starts; compiler and
            // resourcesSerializer are used unchecked inside the tasks.
            if (frameStream == null) throw new ArgumentNullException("frameStream");
            if (errorStreamOut == null) throw new ArgumentNullException("errorStreamOut");

            return WriteUserProgramAsync(frameStream, fileResources, errorStreamOut, compiler, resourcesSerializer, additionalFiles);
        }

        /// <summary>
        /// Записать программу пользователя во временное хранилище.
        /// </summary>
        /// <param name="frameStream">Потоки фреймов.</param>
        /// <param name="fileResources">Файл ресурсов для мастера.</param>
        /// <param name="compiler">Сборщик компиляции.</param>
        /// <param name="resourcesSerializer">Сериализатор ресурсов.</param>
        /// <param name="errorStreamOut">Поток вывода ошибок.</param>
        public Task<bool> WriteUserProgram(
            byte[] frameStream,
            string fileResources,
            IUtiliteCompiler compiler,
            IResourcesSerializer resourcesSerializer,
            IMessageStreamOut errorStreamOut)
        {
            if (frameStream == null) throw new ArgumentNullException(nameof(frameStream));
            if (errorStreamOut == null) throw new ArgumentNullException(nameof(errorStreamOut));

            // Same path as WriteUserProgramWithAdditionalFiles but with an empty additional-file
            // sequence, so only the fixed entries and the communication commands are written.
            return WriteUserProgramAsync(frameStream, fileResources, errorStreamOut, compiler, resourcesSerializer, Enumerable.Empty<AdditionalFile>());
        }

        private Task<bool> WriteUserProgramAsync(
            byte[] frameStream,
            string fileResources,
            IMessageStreamOut errorStreamOut,
            IUtiliteCompiler compiler,
            IResourcesSerializer resourcesSerializer,
            IEnumerable<AdditionalFile> additionalFiles)
        {
            // Writing runs on the default thread-pool scheduler with no cancellation; any
            // exception thrown inside, including one from a null or bad fileResources path, faults
            // this task instead of reaching the caller.
            var task = Task.Factory.StartNew(() =>
            {
                // ResourceWriter generates the file when it is disposed, so the file is complete
                // on disk only once this using block ends, which happens before either
                // continuation runs.
                using (var resWriter = new ResourceWriter(fileResources))
                {
                    resWriter.AddResource("LoaderDeviceVersion", _resourceData.LoaderDeviceVersion);

                    resWriter.AddResource("LoaderVersion", _resourceData.LoaderVersion);

                    resWriter.AddResource("FirmwareVersion", _resourceData.FirmwareVersion);

                    resWriter.AddResource("FirmwareAddress", _resourceData.FirmwareAddress);

                    resWriter.AddResource("DeviceName", _resourceData.DeviceName);

                    resWriter.AddResource("DevTagValue", _resourceData.DevValue);

                    resWriter.AddResource("ContainersVersion", _resourceData.DeviceContainersVersion);

                    // AlgorithmDescription is optional: when no stream is returned, that key is
                    // simply absent from the file.
                    Stream stream = _resourceData.GetAlgorithmDescription();

                    if (stream != null)
                    {
                        resWriter.AddResource("AlgorithmDescription", GetBytes(stream));
                    }

                    resWriter.AddResource("CodePage", _resourceData.CodePage);

                    resWriter.AddResource("IsScpProtocolSupported", _resourceData.IsScpProtocolSupported);

                    resWriter.AddResource("FirmwareStream", _resourceData.FirmwareData);

                    // The frames and both serializer calls come last, and the serializers write
                    // into the same writer, so their entries must not reuse the keys above because
                    // ResourceWriter rejects a duplicate resource name.
                    resWriter.AddResource("FramesStream", frameStream);

                    resourcesSerializer.SerializeAdditionalFiles(additionalFiles,
                        resWriter);
                    resourcesSerializer.SerializeCommunicationCommands(_commandCommunication.GetCommands(),
                        resWriter);

                    return true;
                }
            }, CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Default);

            // Fault-only continuation on the caller's synchronization context: it flattens the
            // AggregateException and writes the innermost message after ErrorTemplate to
            // errorStreamOut.
            task.ContinueWith(t =>
            {
                if (!t.IsFaulted) return;

                errorStreamOut
                    .WriteMessage(ErrorTemplate +
                      t.Exception?.Flatten()
                        .GetBaseException().Message);
            }, CancellationToken.None,
                TaskContinuationOptions.OnlyOnFaulted,
                TaskScheduler.FromCurrentSynchronizationContext());

            // The returned task maps a fault to false without compiling; otherwise it runs
            // compiler.Compile with the same error stream and yields true, so an exception from
            // Compile faults the returned task.
            return task.ContinueWith(t =>
                {
                    if (t.IsFaulted) return false;

                    compiler.Compile(errorStreamOut);
                    return true;
                },
                TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Reads Stream.Length bytes through a BinaryReader, which disposes the stream when done;
        /// the stream must be able to report its Length.
        /// </summary>
        private static byte[] GetBytes(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));

            using (var binaryReaderStream = new BinaryReader(stream))
            {
                var buffer = binaryReaderStream.ReadBytes((int)stream.Length);
                // A short read happens, for example, when the stream is not at its start: a
                // 100-byte stream positioned at 40 yields 60 bytes, and because 60 < 100 it
                // throws.
                if (buffer.Length < stream.Length)
                {
                    throw new InvalidOperationException(Resources.String3);
                }
                return buffer;
            }
        }
    }
}
