/*
 * Holds one log reading: a timestamp, a positional array of values and an optional fixed age. The
 * indexer and Value return null, not an exception, when there are no values or the index is past
 * the end. Age uses the stored age when one was given and otherwise works it out again on each
 * read.
 */
using System;

namespace BelteDex.JamLogic.PythonWorkflows
{
	[Serializable]
	public class LogExtrapolationRow
	{
		private readonly DateTime _timeStamp;
		private readonly object[] _values;
		private readonly TimeSpan? _age;

		/// <summary>
		/// The timestamp is DateTime.MinValue and there is no values array, so Value and every
		/// index read return null.
		/// </summary>
		public LogExtrapolationRow()
		{
			_timeStamp = DateTime.MinValue;
		}

		public LogExtrapolationRow(DateTime timeStamp, object[] values)
		{
			_timeStamp = timeStamp;
			_values = values;
		}

		public LogExtrapolationRow(DateTime timeStamp, object[] values, TimeSpan age)
		{
			_timeStamp = timeStamp;
			_values = values;
			_age = age;
		}

		public DateTime TimeStamp => _timeStamp;

		/// <summary>
		/// Without a stored age, the result is measured against DateTime.UtcNow at the moment of
		/// reading, so it grows between reads.
		/// </summary>
		public TimeSpan Age => _age.HasValue ? _age.Value : DateTime.UtcNow - _timeStamp;

		/// <summary>
		/// For example, with two values, index 1 returns the second value and index 5 returns null.
		/// </summary>
		public object this[int index] => _values == null || index >= _values.Length ? null : _values[index];

		public object Value => _values == null || _values.Length == 0 ? null : _values[0];
	}
}
