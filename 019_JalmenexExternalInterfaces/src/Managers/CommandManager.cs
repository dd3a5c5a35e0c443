/*
 * Keeps a map from command collections to update delegates, guarded by a lock object for
 * registering, deregistering and removing. ExecuteUpdate passes each registered collection to its
 * delegate so the delegate can refresh those commands. Deregistering removes commands only from
 * collections that allow it, and drops any collection left empty. A separate per-context flag
 * table answers enabled queries by combining the stored flag with the caller's value. Disposal
 * empties both tables.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Nevron.UI.WinForm.Controls;


namespace Managers
{
    /// <summary>
    /// Управляет командами внешнего представления.
    /// </summary>
    public class CommandManager : IDisposable
    {
        public CommandManager()
        {
        }

        /// <summary>
        /// Регистрирует команду.
        /// </summary>
        /// <param name="command">Объект команды.</param>
        /// <param name="method">Метод для обновления состояния команды на основании некоторых условий.</param>
        public void RegisterCommand(NCommand command, UpdateCommandDelegate method)
        {
            // Each call creates a new collection, and keys are compared by reference, so
            // registering the same command twice makes two separate entries.
            AddCollection(new CommandCollection(command), method);
        }

        /// <summary>
        /// Регистрирует коллекцию команд.
        /// </summary>
        /// <param name="commands">Коллекция команд.</param>
        /// <param name="method">Метод для обновления состояния команды на основании некоторых условий.</param>
        public void RegisterCommands(IList<NCommand> commands, UpdateCommandDelegate method)
        {
            AddCollection(new CommandCollection(commands), method);
        }

        /// <summary>
        /// Регистрирует коллекцию команд.
        /// </summary>
        /// <param name="commands">Коллекция команд.</param>
        /// <param name="method">Метод для обновления состояния команды на основании некоторых условий.</param>
        public void AddCollection(CommandCollection commands, UpdateCommandDelegate method)
        {
            Monitor.Enter(lockObject);
            // Assigning through the indexer replaces the delegate of a collection already present
            // instead of combining it; a null method is stored and then skipped by ExecuteUpdate.
            this.commands[commands] = method;
            Monitor.Exit(lockObject);
        }

        /// <summary>
        /// Дерегистрирует команды.
        /// </summary>
        /// <param name="commands">Коллекция объектов команд.</param>
        public void DeregisterCommands(IList<NCommand> commands)
        {
            // Emptied collections are gathered here and removed after the loop, because removing
            // dictionary keys while enumerating Keys throws InvalidOperationException.
            List<CommandCollection> temp = new List<CommandCollection>();

            Monitor.Enter(lockObject);
            foreach (CommandCollection collection in this.commands.Keys)
            {
                // Collections built with canDeregister false are skipped, so their commands stay
                // registered until RemoveCollection or disposal.
                if (collection.CanDeregister)
                {
                    Monitor.Enter(lockObject);
                    foreach (NCommand currentCommand in commands)
                        collection.Remove(currentCommand);
                    Monitor.Exit(lockObject);

                    // Example: a collection holding A and B keeps its entry when only A is
                    // deregistered, but is removed when A and B both are.
                    if (collection.Count < 1)
                        temp.Add(collection);
                }
            }
            Monitor.Exit(lockObject);

            Monitor.Enter(lockObject);
            temp.ForEach((item) => { this.commands.Remove(item); });
            Monitor.Exit(lockObject);
        }

        /// <summary>
        /// Дерегистрирует команду.
        /// </summary>
        /// <param name="command">Объект команды.</param>
        public void DeregisterCommand(NCommand command)
        {
            // Same steps as DeregisterCommands, applied to a single command.
            List<CommandCollection> temp = new List<CommandCollection>();

            Monitor.Enter(lockObject);
            foreach (CommandCollection collection in commands.Keys)
            {
                if (collection.CanDeregister)
                {
                    Monitor.Enter(lockObject);
                    collection.Remove(command);
                    Monitor.Exit(lockObject);

                    if (collection.Count < 1)
                        temp.Add(collection);
                }
            }
            Monitor.Exit(lockObject);

            Monitor.Enter(lockObject);
            temp.ForEach((item) => { commands.Remove(item); });
            Monitor.Exit(lockObject);
        }

        /// <summary>
        /// Удаляет коллекцию команд.
        /// </summary>
        /// <param name="collection">Коллекция объектов команд.</param>
        public void RemoveCollection(CommandCollection collection)
        {
            Monitor.Enter(lockObject);
            // Removes by reference regardless of CanDeregister, so this also drops collections the
            // deregister methods skip.
            commands.Remove(collection);
            Monitor.Exit(lockObject);
        }

        /// <summary>
        /// Обновляет состояния команд.
        /// </summary>
        public void ExecuteUpdate()
        {
            // Each entry's delegate receives its own collection; entries whose delegate is null
            // are passed over.
            foreach (KeyValuePair<CommandCollection, UpdateCommandDelegate> currentCommand in commands)
            {
                UpdateCommandDelegate updateCommand = currentCommand.Value;
                if (updateCommand != null)
                    updateCommand(currentCommand.Key);
            }
        }

        /// <summary>
        /// Runs from Dispose on both the explicit and the finalizer path; afterwards the map is
        /// empty, so ExecuteUpdate invokes nothing.
        /// </summary>
        private void ClearCommandsOfUpdating()
        {
            foreach (CommandCollection collection in commands.Keys)
            {
                Delegate del = commands[collection];
                if (del != null)
                {
                    Array.ForEach(del.GetInvocationList(), (item) =>
                    {
                        del = Delegate.Remove(del, item);
                    });
                }
            }
            commands.Clear();
        }

        public void SetEnabledCommand(NCommandContext context, bool enabled)
        {
            // Overwrites any flag stored earlier for the same context.
            enabledCommands[context] = enabled;
        }

        public bool GetEnabledCommand(NCommandContext context)
        {
            // With no stored flag for the context, this returns true.
            return GetEnabledCommand(context, true);
        }

        /// <summary>
        /// Example: no stored flag returns combined; a stored false returns false; a stored true
        /// with combined false returns false.
        /// </summary>
        public bool GetEnabledCommand(NCommandContext context, bool combined)
        {
            bool result;
            if (!enabledCommands.TryGetValue(context, out result))
                return combined;
            return (result && combined);
        }

        #region События и методы обработки событий.

        /// <summary>
        /// Keys use reference equality because List does not override Equals.
        /// </summary>
        private readonly Dictionary<CommandCollection, UpdateCommandDelegate> commands = new Dictionary<CommandCollection, UpdateCommandDelegate>();

        /// <summary>
        /// Held while the command map is changed in the register, deregister and remove methods.
        /// </summary>
        private readonly object lockObject = new object();

        /// <summary>
        /// A context missing from this table counts as enabled by GetEnabledCommand.
        /// </summary>
        private readonly Dictionary<NCommandContext, bool> enabledCommands = new Dictionary<NCommandContext, bool>();

        #endregion


        #region Освобождение ресурсов.

        /// <summary>
        /// Makes repeated Dispose calls, or a finalizer run after Dispose, return at once.
        /// </summary>
        private bool disposed = false;

        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // The flag table is cleared only on explicit disposal; the command map is cleared on
            // both paths.
            if (disposing)
            {
                enabledCommands.Clear();
            }

            ClearCommandsOfUpdating();

            disposed = true;
        }


        #region IDisposable.

        public void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from running after explicit disposal has already cleared
            // everything.
            GC.SuppressFinalize(this);
        }

        #endregion


        #region Опредедяем деструктор, если f-reachable queue находит данный объект, то вызывается соответственно этот деструктор.

        ~CommandManager()
        {
            // Finalizer path passes false, so the flag table is left as it is.
            Dispose(false);
        }

        #endregion

        #endregion
    }
}
