/*
 * Tracks progress between a start and an end value. It raises Changed after each caption or
 * position update, passing which of the two moved. Init stores the range and then calls Set, so
 * listeners get a CURRENT event straight away. Increase clamps only at the upper end.
 */
namespace Kernel.dotnet.wrapper
{
	public class ReportProgress
	{
		public enum ChangedEvent
		{
			CURRENT,
			CAPTION
		};

		public delegate void OnReportProgressChanged(ChangedEvent changedEvent);
		public virtual event OnReportProgressChanged Changed;

		private string _caption;
		private double _current;
		private double _start;
		private double _end;

		protected virtual void raise_Changed(ChangedEvent changedEvent)
		{
			OnReportProgressChanged handler = this.Changed;
			if (handler != null)
				handler(changedEvent);
		}

		public double Start() { return _start; }
		public double End() { return _end; }
		public double Current() { return _current; }

		public void Caption(string caption)
		{
			_caption = caption;
			this.raise_Changed(ChangedEvent.CAPTION);
		}

		public string Caption() { return _caption; }

		public void Init(double start, double end)
		{
			_start = start;
			_end = end;
			Set(start);
		}

		public void Set(double val)
		{
			_current = val;
			if (val > _end)
				_current = _end;
			else if (val < _start)
				_current = _start;

			this.raise_Changed(ChangedEvent.CURRENT);
		}

		public void Increase(double val)
		{
			_current += val;
			if (_current > _end)
				_current = _end;
			this.raise_Changed(ChangedEvent.CURRENT);
		}

		public double Percentage()
		{
			// An end of 0 returns 0 instead of dividing; otherwise the result is current * 100 /
			// end, so current 30 with end 60 gives 50.
			if (_end == 0)
				return 0;
			if (_current > _end)
				return 100;
			return _current * 100 / _end;
		}

		/// <summary>
		/// Defaults to a 0 to 100 range starting at 0, so Percentage equals Current until Init is
		/// called.
		/// </summary>
		public ReportProgress()
		{
			_current = 0;
			_start = 0;
			_end = 100;
		}
	};
}
