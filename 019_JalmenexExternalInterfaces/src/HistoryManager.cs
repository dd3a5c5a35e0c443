/*
 * Keeps bounded undo and redo stacks of history commands and gates them on a service status, so
 * only the Started status records, undoes or redoes. Record pushes a command onto the undo stack
 * and clears redo, or adds it to an open group begun by StartTransaction; Commit then pushes a
 * non-empty group that was not rolled back as one entry. Undo and Redo move a command between
 * stacks only when its UnExecute or Execute returns true. While they run, the recorded flag is
 * cleared so the delegate-taking Record and StartTransaction ignore changes the command itself
 * makes.
 */
#region	Using Directives
using System;
using System.Windows.Forms;
using Nevron;
using Nevron.Dom;
#endregion

namespace Jalmenex.ExternalInterfaces
{
	public sealed class HistoryManager : IDisposable, INService, INReferenceProvider
	{
		#region	Fields
		private readonly StackLimit<IHistoryCommand> undoStack =
			new StackLimit<IHistoryCommand>(100);

		private readonly StackLimit<IHistoryCommand> redoStack =
			new StackLimit<IHistoryCommand>(101);

		/// <summary>
		/// False only while Undo or Redo runs a command; checked by Recorded and the delegate
		/// overloads, but not by Record(IHistoryCommand) or StartTransaction(IGroupHistoryCommand).
		/// </summary>
		bool recorded = true;

		private IGroupHistoryCommand	group;

		/// <summary>
		/// Set by Rollback while a group is open; it blocks recording until Commit discards the
		/// group and clears it.
		/// </summary>
		private bool					rollback;


		private bool disposed;
		#endregion

		#region	Properties
		public StackLimit<IHistoryCommand> RedoStack
		{
			get
			{
				return redoStack;
			}
		}

		public StackLimit<IHistoryCommand> UndoStack
		{
			get
			{
				return undoStack;
			}
		}


		public bool Recorded
		{
			get
			{
				return recorded && _status == ServiceStatus.Started;
			}
		}

		public bool StartedGroup
		{
			get
			{
				return group != null;
			}
		}
		#endregion

		#region	Methods
		public void Reset()
		{
			undoStack.Clear();
			redoStack.Clear();
		}

		/// <summary>
		/// Only Paused skips this, so a group opens even when Stopped, and any open group is
		/// replaced without being committed.
		/// </summary>
		public void StartTransaction(IGroupHistoryCommand command)
		{
			if (_status == ServiceStatus.Paused)
			{
				return;
			}
			group = command;
		}

		public void StartTransaction(Func<IGroupHistoryCommand> getCommand)
		{
			if (_status != ServiceStatus.Started || rollback || !recorded ||
				getCommand == null)
			{
				return;
			}
			group = getCommand();
		}
		#endregion

		#region INService
		#region	Implementity
		public void Start()
		{
			_status = ServiceStatus.Started;
		}

		public void Stop()
		{
			_status = ServiceStatus.Stopped;
		}

		void INService.Pause()
		{
			Pause();
		}
		#endregion

		#region	Functionality
		public bool Pause()
		{
			if (_status != ServiceStatus.Paused)
			{
				_status = ServiceStatus.Paused;
				return true;
			}
			return false;
		}
		public void Pause(MethodInvoker method)
		{
			// Restore the prior status only if this call did the pausing, so a caller that was already
			// paused stays paused afterwards.
			ServiceStatus previous = _status;
			bool isNotPaused = Pause();
			method();
			if (isNotPaused)
			{
				_status = previous;
			}
		}
		/// <summary>
		/// Resume and Restart both set Started whatever the prior status was.
		/// </summary>
		public void Resume()
		{
			_status = ServiceStatus.Started;
		}

		public void Restart()
		{
			_status = ServiceStatus.Started;
		}
		#endregion

		#region	Properties
		private string _name;
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		private ServiceStatus _status;
		public ServiceStatus Status
		{
			get
			{
				return _status;
			}
		}
		#endregion
		#endregion

		#region	Methods
		public void Record(IHistoryCommand command)
		{
			if (_status != ServiceStatus.Started || rollback)
			{
				return;
			}
			if (group != null)
			{
				group.AddCommand(command);
			}
			else
			{
				undoStack.Push(command);
				redoStack.Clear();
			}
		}

		/// <summary>
		/// getCommand runs only after every check passes, so no command is built when recording is
		/// off.
		/// </summary>
		public void Record(Func<IHistoryCommand> getCommand)
		{
			if (_status != ServiceStatus.Started || rollback || !recorded ||
				getCommand == null)
			{
				return;
			}
			IHistoryCommand command = getCommand();
			if (group != null)
			{
				group.AddCommand(command);
			}
			else
			{
				undoStack.Push(command);
				redoStack.Clear();
			}
		}

		/// <summary>
		/// Example: StartTransaction, two Record calls, then Commit leaves one undo entry holding
		/// both commands; with no open group this does nothing.
		/// </summary>
		public void Commit()
		{
			if (group != null)
			{
				if (!rollback && group.GetCountCommands() > 0)
				{
					undoStack.Push(group);
					redoStack.Clear();
				}
				group = null;
				rollback = false;
			}
		}

		public void Rollback()
		{
			if (StartedGroup)
			{
				rollback = true;
			}
		}

		public bool CanUndo()
		{
			return undoStack.Count > 0;
		}

		public void Undo()
		{
			if (!CanUndo() || _status != ServiceStatus.Started)
			{
				return;
			}
			recorded = false;
			IHistoryCommand command = undoStack.Pop();

			// The command is already popped, so if UnExecute returns false it drops out of history
			// entirely.
			if (command.UnExecute())
			{
				redoStack.Push(command);
			}
			recorded = true;
		}

		public bool CanRedo()
		{
			return redoStack.Count > 0;
		}

		public void Redo()
		{
			if (!CanRedo() || _status != ServiceStatus.Started)
			{
				return;
			}
			recorded = false;
			IHistoryCommand command = redoStack.Pop();

			if (command.Execute())
			{
				undoStack.Push(command);
			}
			recorded = true;
		}

		/// <summary>
		/// The disposed flag makes repeated Dispose calls clear the stacks once; the status is left
		/// unchanged.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			Reset();
			disposed = true;
		}
		#endregion

		#region	IDisposable Members
		public void Dispose()
		{
			Dispose(true);
		}
		#endregion

		#region INReferenceProvider Members

		public object ProvideReference(Type referenceType)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
