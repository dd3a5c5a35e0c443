using System.Threading;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay
{
	/// <summary>
	/// Hands out sequential variable IDs starting at MinId; IDs are always below the maximum count
	/// given to the constructor.
	/// </summary>
	public sealed class VariableIdManager
	{
		private long _nextVariableId;
		private readonly int _maxCountVariable;
		private int _minId;

		internal int CurrentId => (int)_nextVariableId;

		public int MinId
		{
			get => _minId;
			set
			{
				// MinId can be set only while it is still zero or negative; setting it also
				// restarts numbering at the new value.
				if (_minId > 0)
				{
					throw new System.InvalidOperationException();
				}
				_minId = value;
				_nextVariableId = _minId;
			}
		}

		public VariableIdManager(int maxCountVariable)
		{
			_maxCountVariable = maxCountVariable;
		}

		public uint GetNextVariableIdAsUnsigned()
		{
			// The limit is exclusive: with a maximum of 100, IDs run up to 99 and the next request
			// throws.
			return (uint)GetNextVariableId();
		}

		public int GetNextVariableId()
		{
			// The check and the increment happen as one atomic step, so concurrent callers each
			// receive a distinct ID below the limit.
			long value;
			do
			{
				value = Interlocked.Read(ref _nextVariableId);
				if (value >= _maxCountVariable)
				{
					throw new GeneratorException(Resources.String21);
				}
			}
			while (Interlocked.CompareExchange(ref _nextVariableId, value + 1, value) != value);
			return (int)value;
		}
	}
}
